/*
 * Shows native Android alerts through Prime31. For two-button alerts it remembers which button
 * label should trigger a named method on a given script. When a click matches actionButtonName,
 * that method is invoked by name after 0.25 s. Any click then clears the stored target. The state
 * is static, so only one pending target exists at a time, and a newer alert replaces it.
 */
using UnityEngine;

public class NativeAlertManager : MonoBehaviour
{
	internal static NativeAlertManager instance;

	internal static string actionButtonName = "none";
	
	internal static string _functionToInvoke = string.Empty;
	
	internal static MonoBehaviour _scriptWithFunction;

	// Runs on each enable, so the handler that OnDisable removes comes back.
	void OnEnable ()
	{
		instance = this;
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
	}

	private void OnDisable()
	{
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
	}

	private void OnAlertButtonClicked(string buttonString)
	{
		// Buttons are matched by their label text, not by their position.
		if (_scriptWithFunction != null && buttonString == actionButtonName )
		{
			_scriptWithFunction.Invoke(_functionToInvoke, 0.25f);
		}

		actionButtonName = "none";
		_scriptWithFunction = null;
		_functionToInvoke = string.Empty;
	}

	internal void ShowAlertWindowWithButtons (string title, string message, string button1, string button2, string actionButton, string funtionToInvoke, MonoBehaviour scriptWithFuntion)
	{
		actionButtonName = actionButton;
		_scriptWithFunction = scriptWithFuntion;
		_functionToInvoke = funtionToInvoke;

		Debug.Log("within Native alert manager" + _scriptWithFunction + "-" + funtionToInvoke);

		Prime31.EtceteraAndroid.showAlert(title, message, button1, button2);
	}

	/// <summary>
	/// The single-button alert leaves any stored action target unchanged.
	/// </summary>
	internal void ShowAlertWindowWithButton(string title, string message, string button1)
	{
		Prime31.EtceteraAndroid.showAlert(title, message, button1);
	}
}
