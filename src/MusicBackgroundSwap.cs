using UnityEngine;

/// <summary>
/// Background music on the AudioSource of this object, looping: on unless PlayerPrefs MUSIC_SOUND
/// is 1. Swap flips the stored choice and applies it.
/// </summary>
public class MusicBackgroundSwap : MonoBehaviour {

	void Start() {
		Apply();
	}

	public void Swap() {
		PlayerPrefs.SetInt("MUSIC_SOUND", IsOn() ? 1 : 0);
		Apply();
	}

	private static bool IsOn() {
		return PlayerPrefs.GetInt("MUSIC_SOUND", 0) != 1;
	}

	private void Apply() {
		AudioSource music = GetComponent<AudioSource>();
		if (music == null)
			return;
		music.loop = true;
		music.mute = !IsOn();
		if (IsOn() && !music.isPlaying) {
			music.Play();
		}
	}
}
