using UnityEngine;

/// <summary>
/// Holds the game's effect clips; the scene sets them on one object.
/// </summary>
public class PrefabAudioManager : MonoBehaviour {

	public AudioClip gameSuccess;
	public AudioClip gameFail;
	public AudioClip gameWin;
	public AudioClip rocket;
	public AudioClip explosion;
	public AudioClip click;

	private static PrefabAudioManager _instance;

	/// <summary>
	/// Looked up once in the scene and cached; stays null if no instance exists.
	/// </summary>
	public static PrefabAudioManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(PrefabAudioManager)) as PrefabAudioManager;
			}
			return _instance;
		}
	}
}
