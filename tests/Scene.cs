using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the start's scene on a fresh engine and plays it the way a player does: the start's own
/// commands, and a tap on the fire button when the active rocket points at a letter.
/// </summary>
public static class Scene
{
	public static GameLogic Logic { get { return Object.FindObjectOfType<GameLogic> (); } }
	public static string State { get { return Logic.state; } }

	/// <summary>A first launch (no saved progress) with these level words, run to the home screen.</summary>
	public static void Start (params string[] words)
	{
		Start (null, words);
	}

	/// <summary>A launch with saved progress: before sets the prefs on the fresh engine, before the scene wakes.</summary>
	public static void Start (Action before, params string[] words)
	{
		EngineLoop.Reset ();
		Billing.Store.paid = false;
		Debug.quiet = true;
		if (before != null)
			before ();
		SceneBuilder.Build (words);
		EngineLoop.Run (4f);
	}

	/// <summary>Runs the start's commands in turn and returns what they printed.</summary>
	public static string Do (params string[] commands)
	{
		return string.Join ("\n", commands.Select (Commands.Run));
	}

	/// <summary>Closes the privacy popup and taps to play, then waits until the level is in play.</summary>
	public static void Play ()
	{
		Do ("click btnGDPRPlay", "click btnStart");
		Until (() => State == "GamePlayState", 10f);
	}

	/// <summary>Runs frames until the condition holds; false if it did not within the given game time.</summary>
	public static bool Until (Func<bool> condition, float seconds)
	{
		for (int frames = (int)(seconds * 60); frames > 0; frames--) {
			if (condition ())
				return true;
			EngineLoop.Step ();
		}
		return condition ();
	}

	/// <summary>Waits for the active rocket to point at a letter still standing, then fires it.</summary>
	public static bool FireAimed (float seconds = 20f)
	{
		if (!Until (Aimed, seconds))
			return false;
		Do ("click btnFire");
		return true;
	}

	/// <summary>Fires aimed rockets until the level leaves play.</summary>
	public static void ClearLevel ()
	{
		while (State == "GamePlayState" && FireAimed ())
			EngineLoop.Run (0.3f);
	}

	static bool Aimed ()
	{
		var rocket = Logic.activeRocket as Rocket;
		if (rocket == null || rocket.isReleased || !rocket.isInteractionEnabled || rocket.transform.localScale.x < 0.5f)
			return false;
		Vector3 from = rocket.transform.position, direction = -rocket.transform.right;
		foreach (Cluster cluster in Object.FindObjectsOfType<Cluster> ()) {
			if (cluster.isHit || !cluster.GetComponent<Collider2D> ().enabled)
				continue;
			Vector3 to = cluster.transform.position - from;
			float along = to.x * direction.x + to.y * direction.y;
			if (along > 0 && along < 0.6f && Math.Abs (to.x * direction.y - to.y * direction.x) < 0.02f)
				return true;
		}
		return false;
	}

	public static UILabel Label (string name)
	{
		return GameObject.Find (name).GetComponent<UILabel> ();
	}
}
