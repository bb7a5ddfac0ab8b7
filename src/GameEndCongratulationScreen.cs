/*
 * Popup that scales itself in with a tween and plays its opening sounds on Start, then destroys
 * its own object when its close button is pressed.
 */
using UnityEngine;

public class GameEndCongratulationScreen : MonoBehaviour
{
	private TweenScale tweenScaleComponent;

	private void Start ()
	{
		tweenScaleComponent = gameObject.GetComponent<TweenScale>();
		tweenScaleComponent.PlayForward();

		AudioManager.Play("SFX/popup_woosh", 1f);
		AudioManager.Play("SFX/level_clear", 1f);
	}

	public void CloseButtonClicked ()
	{
		AudioManager.Play("SFX/general_click_2", 1f);
		Destroy(gameObject);
	}

}
