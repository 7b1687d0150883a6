// Part of the UnityEngine stand-in (not the engine): sound. There is no sound device; a source
// records what it played (playCount, lastClip) and is "playing" for the clip's length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
		public AudioClip() { }
		public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute, loop;
		/// <summary>How many times Play or PlayOneShot was called, and the clip of the last one.</summary>
		[NonSerialized] public int playCount;
		[NonSerialized] public AudioClip lastClip;
		[NonSerialized] float mainLeft;
		[NonSerialized] bool mainPlaying;
		[NonSerialized] readonly List<float> shots = new List<float>();
		internal override void OnAttach() { World.audio.Add(this); }

		public bool isPlaying { get { return mainPlaying || shots.Count > 0; } }

		public void Play()
		{
			playCount++; lastClip = clip;
			mainPlaying = clip != null; mainLeft = clip == null ? 0f : clip.length;
		}
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			playCount++; lastClip = c;
			if (c != null) shots.Add(c.length);
		}
		public void Stop() { mainPlaying = false; shots.Clear(); }

		internal void Tick(float dt)
		{
			if (destroyed || !gameObject.InScene) return;
			if (!gameObject.activeInHierarchy) { mainPlaying = false; shots.Clear(); return; }
			if (mainPlaying && !loop && (mainLeft -= dt) <= 0f) mainPlaying = false;
			for (int i = shots.Count - 1; i >= 0; i--) if ((shots[i] -= dt) <= 0f) shots.RemoveAt(i);
		}
	}
}
