using UnityEngine;

/// <summary>
/// Uniform store scene ("Store").
/// </summary>
public class CheerleaderStore : MonoBehaviour
{
	public static CheerleaderStore instance;

	private void Awake ()
	{
		instance = this;
	}

	public void HomeButtonClicked ()
	{
		AudioManager.Play("SFX/general_click", 1f);
		MainMenuScreen.mainMenuCameraPosition = MainMenuScreen.CameraPosition.Map;
		Application.LoadLevel("MainMenu");
	}
}
