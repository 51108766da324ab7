// Stand-in for the Etcetera Android plug-in's native alert: the alert that is showing is kept, and
// the player's tap or cancel comes from the host through EtceteraAndroidManager.
using System;

public static class EtceteraAndroid
{
	// title, message, positive label, negative label; null while no alert is showing.
	public static string[] shownAlert;

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		shownAlert = new string[] { title, message, positiveButton, negativeButton };
	}
}

public static class EtceteraAndroidManager
{
	public static Action<string> alertButtonClickedEvent;
	public static Action alertCancelledEvent;

	/// <summary>
	/// Host call: the player taps the button with this label.
	/// </summary>
	public static void Tap(string label)
	{
		EtceteraAndroid.shownAlert = null;
		if (alertButtonClickedEvent != null)
			alertButtonClickedEvent(label);
	}

	/// <summary>
	/// Host call: the player dismisses the alert.
	/// </summary>
	public static void Cancel()
	{
		EtceteraAndroid.shownAlert = null;
		if (alertCancelledEvent != null)
			alertCancelledEvent();
	}
}
