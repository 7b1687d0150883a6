/*
 * Drives one cluster: Awake caches its direct children, Boot resets its flags, shows one child
 * variant and starts a StateMachine in ClusterBootState, and Update ticks that machine each frame.
 * Hit disables the collider, marks the cluster hit and finished, plays an explosion sound and
 * returns the size given to Boot. Three letter offsets and rotations are stored by
 * setLetterPosAndRot or copyLetterValues and applied by changeLetterTransform.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cluster : MonoBehaviour
{
	public bool isFinished = false;
	public bool isHit = true;
	public float delay = 0f;
	public int size;
	public ClusterSpawnPoint.ClusterType type;
	public bool isInitialized = false;

	StateMachine statemachine;
	Transform[] children;
	public ClusterDot[] sprites;

	float letter1xoff = 0;
	float letter2xoff = 0;
	float letter3xoff = 0;
	float letter1yoff = 0;
	float letter2yoff = 0;
	float letter3yoff = 0;
	float letter1rot = 0;
	float letter2rot = 0;
	float letter3rot = 0;

	void Awake()
	{
		List<Transform> temporaryList = new List<Transform>();

		// Enumerating the transform yields only direct children; the array keeps them reachable
		// after UpdateDraw deactivates some.
		foreach (Transform child in transform) 
			temporaryList.Add (child);

		children = temporaryList.ToArray ();
	}

	public void Boot(float pDelay, ClusterSpawnPoint.ClusterType cType, int pSize, int pDepth)
	{
		isFinished = false;
		isHit = false;
		isInitialized = false;

		delay = pDelay;
		type = cType;
		size = pSize;

		transform.localScale = Vector3.one;

		// UpdateDraw runs before the state machine exists so sprites is filled before any state
		// shows or hides dots; isInitialized stays false, which holds ClusterBootState's timer.
		UpdateDraw ();

		statemachine = new StateMachine ();
		statemachine.ChangeState (new ClusterBootState (this));
	}

	public void Update()
	{
		// statemachine is null until Boot, so an unbooted cluster does nothing per frame.
		if (statemachine != null)
			statemachine.Update ();
	}

	public int Hit()
	{
		GetComponent<Collider2D> ().enabled = false;
		isHit = true;
		isFinished = true;
		SoundEffectPlayer.Instance.PlayWithCooldownRandomSource(0.03f, PrefabAudioManager.Instance.explosion, SoundEffectChannels.Explosion);
		return size;
	}

	public void setLetterPosAndRot(int letterNum, float xOff, float yOff, float rot)
	{
		if (letterNum == 0)
		{
			letter1xoff = xOff; letter1yoff = yOff; letter1rot = rot;
		}
		else if (letterNum == 1)
		{
			letter2xoff = xOff; letter2yoff = yOff; letter2rot = rot;
		}
		else if (letterNum == 2)
		{
			letter3xoff = xOff; letter3yoff = yOff; letter3rot = rot;
		}
	}

	public void copyLetterValues(ClusterSpawnPoint cspawn)
	{
		//since clusterSpawnPoints use local positions, we need to factor scale in when transfering to the cluster
		letter1xoff = cspawn.letter1Xoff * cspawn.transform.localScale.x; letter1yoff = cspawn.letter1Yoff * cspawn.transform.localScale.x; letter1rot = cspawn.letter1rot;
		letter2xoff = cspawn.letter2Xoff * cspawn.transform.localScale.x; letter2yoff = cspawn.letter2Yoff * cspawn.transform.localScale.x; letter2rot = cspawn.letter2rot;
		letter3xoff = cspawn.letter3Xoff * cspawn.transform.localScale.x; letter3yoff = cspawn.letter3Yoff * cspawn.transform.localScale.x; letter3rot = cspawn.letter3rot;
	}

	public void changeLetterTransform()
	{
		// The default GetComponentsInChildren skips inactive objects, so only labels under the
		// active variant are found, and only the first three are moved.
		UILabel[] letters = transform.GetComponentsInChildren<UILabel>();
		for (int i = 0; i < letters.Length; i++)
		{
			if (i == 0)
			{
				// Set replaces every component, so the label sits exactly at the stored offset
				// with z 0; rotation keeps the cluster's local angles and adds the letter rotation
				// to z, e.g. 30 plus 15 gives 45.
				Vector3 pos = transform.localPosition;
				pos.Set(letter1xoff, letter1yoff, 0);
				Vector3 rot = transform.localEulerAngles;
				rot.Set(rot.x, rot.y, rot.z + letter1rot);
				letters[i].transform.localPosition = pos;
				letters[i].transform.localEulerAngles = rot;
			}
			if (i == 1)
			{
				Vector3 pos = transform.localPosition;
				pos.Set(letter2xoff, letter2yoff, 0);
				Vector3 rot = transform.localEulerAngles;
				rot.Set(rot.x, rot.y, rot.z + letter2rot);
				letters[i].transform.localPosition = pos;
				letters[i].transform.localEulerAngles = rot;
			}
			if (i == 2)
			{
				Vector3 pos = transform.localPosition;
				pos.Set(letter3xoff, letter3yoff, 0);
				Vector3 rot = transform.localEulerAngles;
				rot.Set(rot.x, rot.y, rot.z + letter3rot);
				letters[i].transform.localPosition = pos;
				letters[i].transform.localEulerAngles = rot;
			}
		}
	}

	void UpdateDraw()
	{
		// The random pick is overwritten at once, so random is always 1.
		int random = Random.Range (1, transform.childCount + 1);
		random = 1;

		//we don't want 3 letter combos to have any more variation than 1
		if (type == ClusterSpawnPoint.ClusterType.TextCluster || type == ClusterSpawnPoint.ClusterType.TextCluster90Degree || 
			type == ClusterSpawnPoint.ClusterType.TextCluster2Letters || type == ClusterSpawnPoint.ClusterType.TextCluster3Letters)
		{
			random = 1;

			foreach (Transform child in children) 
			{
				string name = child.name;
				// Substring keeps the leading space, which int.Parse accepts, so a child named
				// "Dots 2" gives 2; a name with no space throws.
				int index = int.Parse (name.Substring (name.LastIndexOf (" ")));

				if (index == random)
				{
					// If several child names end in the same number, the last one processed sets
					// sprites.
					child.gameObject.SetActive(true);
					sprites = child.gameObject.GetComponentsInChildren<ClusterDot>();
				}
				else
				{
					child.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			foreach (Transform child in children) 
			{
				string name = child.name;
				int index = int.Parse (name.Substring (name.LastIndexOf (" ")));

				if (index == random)
				{
					child.gameObject.SetActive(true);
					sprites = child.gameObject.GetComponentsInChildren<ClusterDot>();
				}
				else
				{
					child.gameObject.SetActive(false);
				}
			}
		}
	}
}
