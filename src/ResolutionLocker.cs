using UnityEngine;

/// <summary>
/// Keeps the game in its fixed portrait layout: portrait orientation, and the camera (the one on
/// this object, else the main camera) drawn with the screen's aspect.
/// </summary>
public class ResolutionLocker : MonoBehaviour {

	void Start() {
		Refresh();
	}

	public void Refresh() {
		Screen.orientation = ScreenOrientation.Portrait;

		Camera cam = GetComponent<Camera>();
		if (cam == null) {
			cam = Camera.main;
		}
		if (cam != null) {
			cam.aspect = (float)Screen.width / Screen.height;
		}
	}
}
