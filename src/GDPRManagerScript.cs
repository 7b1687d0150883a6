/*
 * Shows a consent popup on the first launch and lets the player switch two settings, analytics and
 * consent, from panels on the home and score screens. Both settings are stored in PlayerPrefs as 0
 * or 1. setPrivacyButtons reads them and shows the matching On or Off objects on both panels, so
 * every method that opens a panel or flips a setting calls it afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

public class GDPRManagerScript : MonoBehaviour
{


	public bool yes = true;
	public bool no;


	public GameObject GDPRPopup;


	public GameObject PrivacySetting;
	public ScreenHome SH;
	public ScreenScore SC;


	public GameObject On1;
	public GameObject Off1;
	public GameObject On2;
	public GameObject Off2;


	public GameObject PrivacySetting2;

	public GameObject On1Score;
	public GameObject Off1Score;
	public GameObject On2Score;
	public GameObject Off2Score;


	// Use this for initialization
	void Start()
	{

		LocalizeGDPRLabels();


		bool ignoreGDPR = RemoteSettings.GetBool("ignoreGDPR");
		bool isEU = RemoteSettings.GetBool("varIsEuropeanUnion");


		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install takes the second
		// branch. Any stored value other than 0 or 1 matches neither branch and leaves the popup
		// as the scene set it.
		if (PlayerPrefs.GetInt("HaveShownGDPR") == 1) // Already shown, don't show again
		{
			GDPRPopup.SetActive(false);

		}
		else if (PlayerPrefs.GetInt("HaveShownGDPR") == 0)
		{
			GDPRPopup.SetActive(true);


			// This is saved before the player answers, so a restart with the popup still open will
			// not show it again.
			PlayerPrefs.SetInt("HaveShownGDPR", 1);

			// Both settings start on (1) until the player turns them off.
			PlayerPrefs.SetInt("AnalyticsAllowed", 1);
			PlayerPrefs.SetInt("GDPRConsent", 1);
			setPrivacyButtons();

		}
		
	}

	public void openPrivacySettings()
	{
		GDPRPopup.SetActive(false);
		setPrivacyButtons();
		PrivacySetting.SetActive(true);

	}
	/// <summary>
	/// Works like openPrivacySettings but first calls SH.ClickMenu.
	/// </summary>
	public void openPrivacySettingsFromSideMenu()
	{
		SH.ClickMenu();
		GDPRPopup.SetActive(false);
		setPrivacyButtons();
		PrivacySetting.SetActive(true);

	}
	public void closePrivacySettings()
	{
		GDPRPopup.SetActive(false);
		PrivacySetting.SetActive(false);

	}

	public void openPrivacySettingsFromSideMenuScore()
	{
		SC.ClickMenu();
		setPrivacyButtons();
		PrivacySetting2.SetActive(true);

	}
	public void closePrivacySettingsScore()
	{
		PrivacySetting2.SetActive(false);

	}

	public void setAnalyticsAllowed()
	{
		// Flips the setting: 0 becomes 1, and any other value becomes 0.
		if (PlayerPrefs.GetInt("AnalyticsAllowed") == 0)
		{
			PlayerPrefs.SetInt("AnalyticsAllowed", 1);
		}
		else
		{ PlayerPrefs.SetInt("AnalyticsAllowed", 0); }

		setPrivacyButtons();
	}


	public void setGDPRConsent()
	{
		// Flips the setting in the same way, where 0 becomes 1 and anything else becomes 0.
		if (PlayerPrefs.GetInt("GDPRConsent") == 0)
		{
			bool gdprConsent = true; // User has opted-in
			Debug.Log("ConsentButoon pushed");
			PlayerPrefs.SetInt("GDPRConsent", 1);

		}
		else
		{

			bool gdprConsent = false; // User has opted-out
			Debug.Log("ConsentButoon pushed");
			PlayerPrefs.SetInt("GDPRConsent", 0);
		}
		setPrivacyButtons();
	}

	/// <summary>
	/// Each key drives an On/Off pair on both panels, so the home and score panels always match. A
	/// value of 0 shows Off and any other value shows On.
	/// </summary>
	public void setPrivacyButtons()
	{
		if (PlayerPrefs.GetInt("AnalyticsAllowed") == 0)
		{
			On1.SetActive(false);
			Off1.SetActive(true);


			On1Score.SetActive(false);
			Off1Score.SetActive(true);


		}
		else
		{
			On1.SetActive(true);
			Off1.SetActive(false);

			On1Score.SetActive(true);
			Off1Score.SetActive(false);
		}


		if (PlayerPrefs.GetInt("GDPRConsent") == 0)
		{

			On2.SetActive(false);
			Off2.SetActive(true);

			On2Score.SetActive(false);
			Off2Score.SetActive(true);
		}
		else
        {
			On2.SetActive(true);
			Off2.SetActive(false);

			On2Score.SetActive(true);
			Off2Score.SetActive(false);
		}

	}
	public void closePopupAndPlay()
	{
		GDPRPopup.SetActive(false);

	}

	public void readMore()
	{
		// This only turns runInBackground on, and nothing here turns it back off.
		if (!Application.runInBackground)
		{
			Application.runInBackground = true;
		}
	}

	public void LocalizeGDPRLabels()
	{
	}
}
