using UnityEngine;

/// <summary>
/// Sits on a screen's object; raises OnTrigger when the back key (Escape) goes down. Screens
/// subscribe while they are shown.
/// </summary>
public class AndroidBack : MonoBehaviour {

	public delegate void triggered();
	public event triggered OnTrigger;

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape) && OnTrigger != null) {
			OnTrigger();
		}
	}
}
