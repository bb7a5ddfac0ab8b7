using UnityEngine;

/// <summary>
/// Store popup ("Panel - Store") opened over the menus.
/// </summary>
public class StoreScreenScript : MonoBehaviour
{
	public static StoreScreenScript instance;

	private void Awake ()
	{
		instance = this;
	}

	public void OnBackButtonClicked ()
	{
		AudioManager.Play("SFX/general_click", 1f);
		Destroy(gameObject);
	}
}
