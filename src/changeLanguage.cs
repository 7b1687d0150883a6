/*
 * Stores the language under the LANGUAGE PlayerPrefs key and makes it I2 Localization's current
 * language.
 */
using UnityEngine;
using I2.Loc;

public class ChangeLanguage
{
	public static void setLangauge(string lang)
	{
		PlayerPrefs.SetString ("LANGUAGE", lang);
		LocalizationManager.CurrentLanguage = lang;
		Debug.Log ("change langeuage " + lang);
	}
}
