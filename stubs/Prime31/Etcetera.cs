// Stand-in for Prime31's native alert dialog on Android: an alert is printed and stays open until the
// host presses one of its buttons, which closes it and raises alertButtonClickedEvent with that text.
using System;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		static string[] openButtons;

		public static void showAlert(string title, string message, string positiveButton)
		{
			Show(title, message, positiveButton);
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			Show(title, message, positiveButton, negativeButton);
		}

		static void Show(string title, string message, params string[] buttons)
		{
			openButtons = buttons;
			Engine.Print("[alert] " + title + ": " + message + " [" + string.Join("] [", buttons) + "]");
		}

		/// <summary>The open alert's buttons, or null when none is open.</summary>
		public static string[] OpenAlert { get { return openButtons; } }

		/// <summary>The host's press on a button of the open alert.</summary>
		public static bool PressButton(string button)
		{
			if (openButtons == null || Array.IndexOf(openButtons, button) < 0) return false;
			openButtons = null;
			EtceteraAndroidManager.RaiseAlertButtonClicked(button);
			return true;
		}
	}

	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;

		internal static void RaiseAlertButtonClicked(string button)
		{
			if (alertButtonClickedEvent != null) alertButtonClickedEvent(button);
		}
	}
}
