using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns TV-remote keys into actions and sends OnTVTrigger(action) to every active screen: Return,
/// keypad Enter or joystick button 0 (the remote's select) is Tap, Space is Touch, Menu is Menu, and
/// the arrow keys are the d-pad. The back key (Escape) is AndroidBack's.
/// </summary>
public class TVInput : MonoBehaviour {

	public enum TVInputActions {
		Tap,
		Touch,
		Menu,
		dPadUp,
		dPadDown,
		dPadLeft,
		dPadRight
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.JoystickButton0)) {
			Trigger(TVInputActions.Tap);
		}
		if (Input.GetKeyDown(KeyCode.Space)) {
			Trigger(TVInputActions.Touch);
		}
		if (Input.GetKeyDown(KeyCode.Menu)) {
			Trigger(TVInputActions.Menu);
		}
		if (Input.GetKeyDown(KeyCode.UpArrow)) {
			Trigger(TVInputActions.dPadUp);
		}
		if (Input.GetKeyDown(KeyCode.DownArrow)) {
			Trigger(TVInputActions.dPadDown);
		}
		if (Input.GetKeyDown(KeyCode.LeftArrow)) {
			Trigger(TVInputActions.dPadLeft);
		}
		if (Input.GetKeyDown(KeyCode.RightArrow)) {
			Trigger(TVInputActions.dPadRight);
		}
	}

	/// <summary>
	/// The screens are gathered before any is told, so a screen that one handler shows does not
	/// take the same key press.
	/// </summary>
	private void Trigger(TVInputActions action) {
		List<MonoBehaviour> screens = new List<MonoBehaviour>();
		foreach (MonoBehaviour behaviour in FindObjectsOfType(typeof(MonoBehaviour)) as MonoBehaviour[]) {
			if (behaviour is IScreens && behaviour.gameObject.activeInHierarchy) {
				screens.Add(behaviour);
			}
		}
		foreach (MonoBehaviour screen in screens) {
			screen.SendMessage("OnTVTrigger", action, SendMessageOptions.DontRequireReceiver);
		}
	}
}
