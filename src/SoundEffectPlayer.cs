using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays short effects on per-channel AudioSources, each on a child object of its own made on first
/// use. A channel skips a play that comes within its cooldown of its last play, and nothing plays
/// while effects are switched off (PlayerPrefs MUSIC_EFFECTS: 0 = on).
/// </summary>
public class SoundEffectPlayer : MonoBehaviour {

	private static SoundEffectPlayer _instance;

	/// <summary>
	/// Looked up once in the scene and cached; made on an object of its own if the scene has none.
	/// </summary>
	public static SoundEffectPlayer Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(SoundEffectPlayer)) as SoundEffectPlayer;
			}
			if (_instance == null) {
				_instance = new GameObject("SoundEffectPlayer").AddComponent<SoundEffectPlayer>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Sources a channel picks from in PlayWithCooldownRandomSource.
	/// </summary>
	public const int randomSourceCount = 4;

	private Dictionary<SoundEffectChannels, List<AudioSource>> _sources = new Dictionary<SoundEffectChannels, List<AudioSource>>();
	private Dictionary<SoundEffectChannels, float> _lastPlayed = new Dictionary<SoundEffectChannels, float>();

	public void PlayWithCooldown(float cooldown, AudioClip clip, SoundEffectChannels channel, float volume = 1f) {
		Play(cooldown, clip, channel, volume, 1);
	}

	/// <summary>
	/// As PlayWithCooldown, on one of several sources of the channel picked at random, so a new
	/// play need not cut off the one before.
	/// </summary>
	public void PlayWithCooldownRandomSource(float cooldown, AudioClip clip, SoundEffectChannels channel, float volume = 1f) {
		Play(cooldown, clip, channel, volume, randomSourceCount);
	}

	public void SetChannelsMuted(bool muted) {
		foreach (List<AudioSource> list in _sources.Values) {
			foreach (AudioSource source in list) {
				source.mute = muted;
			}
		}
	}

	private static bool EffectsOn() {
		return PlayerPrefs.GetInt("MUSIC_EFFECTS", 0) == 0;
	}

	private void Play(float cooldown, AudioClip clip, SoundEffectChannels channel, float volume, int sourceCount) {
		if (clip == null || !EffectsOn())
			return;

		float last;
		if (_lastPlayed.TryGetValue(channel, out last) && Time.time - last < cooldown)
			return;
		_lastPlayed[channel] = Time.time;

		List<AudioSource> list = Sources(channel, sourceCount);
		AudioSource source = sourceCount > 1 ? list[Random.Range(0, sourceCount)] : list[0];
		source.clip = clip;
		source.volume = volume;
		source.Play();
	}

	/// <summary>
	/// The channel's sources, made on first use (at least count of them).
	/// </summary>
	private List<AudioSource> Sources(SoundEffectChannels channel, int count) {
		List<AudioSource> list;
		if (!_sources.TryGetValue(channel, out list)) {
			list = new List<AudioSource>();
			_sources[channel] = list;
		}
		while (list.Count < count) {
			GameObject holder = new GameObject(channel + " " + list.Count);
			holder.transform.parent = transform;
			AudioSource source = holder.AddComponent<AudioSource>();
			source.mute = !EffectsOn();
			list.Add(source);
		}
		return list;
	}
}
