// Part of the UnityEngine stand-in (not the engine): sound. There is no sound device; a source
// records what it played (playCount, lastClip) and is "playing" for the clip's length.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
		public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute, loop;
		/// <summary>How many times Play was called, and the clip of the last one.</summary>
		[NonSerialized] public int playCount;
		[NonSerialized] public AudioClip lastClip;
		[NonSerialized] float left;
		[NonSerialized] bool playing;
		internal override void OnAttach() { World.audio.Add(this); }

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playCount++; lastClip = clip;
			playing = clip != null; left = clip == null ? 0f : clip.length;
		}

		internal void Tick(float dt)
		{
			if (destroyed || !gameObject.InScene) return;
			if (!gameObject.activeInHierarchy) { playing = false; return; }
			if (playing && !loop && (left -= dt) <= 0f) playing = false;
		}
	}
}
