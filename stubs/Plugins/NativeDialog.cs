// Stand-in for the device's native alert dialog (platform UI, not rebuilt): the dialog stays open
// until the start or a test answers it with one of its button labels, which goes to the caller.
using System;

public static class NativeDialog
{
	public static string title, message;
	public static string[] buttons;
	static Action<string> onButton;

	public static void Show(string dialogTitle, string dialogMessage, string[] dialogButtons, Action<string> onButtonClicked)
	{
		title = dialogTitle; message = dialogMessage; buttons = dialogButtons; onButton = onButtonClicked;
	}

	/// <summary>Closes the open dialog with the button so labelled; false when none is open or no button has it.</summary>
	public static bool Answer(string label)
	{
		if (buttons == null || Array.IndexOf(buttons, label) < 0) return false;
		Action<string> done = onButton;
		buttons = null; onButton = null;
		done(label);
		return true;
	}
}
