/*
 * Character selection screen. Start numbers each PlayerItem by its array position, and OnFocus
 * replays the title and tile entry tweens. A selection stores the index in Game.currentPlayerIndex
 * and switches to stage selection after half a second.
 */
using UnityEngine;

public class PlayerSelectScreen : MonoBehaviour 
{
	public static PlayerSelectScreen instance;
	
	#region Components
	
	[SerializeField]
	private PlayerItem[] playerItemScripts;
	
	[SerializeField]
	private TweenPosition titleTweenPosition;
	#endregion
	
	#region MonoBehaviour functions
	
	private void Awake()
	{
		instance = this;
	}
	
	
	private void Start()
	{
		for(int i = 0; i < playerItemScripts.Length; i++)
		{
			playerItemScripts[i].ApplySettings(i);
		}
		OnFocus();
	}
	
	void OnEnable() {
		// OnEnable runs before Start, so this first Refresh sees the items' serialized indices.
		// The subscription keeps lock states current after any purchase until the screen is
		// disabled.
		InAppController.onPurchaseCompleteEvent += Refresh;
		Refresh();
	}
	
	void OnDisable() {
		InAppController.onPurchaseCompleteEvent -= Refresh;
	}
	
	#endregion
	
	#region Public functions
	
	public void OnFocus()
	{
		titleTweenPosition.ResetToBeginning();
		titleTweenPosition.PlayForward();
		
		for(int i = 0; i < playerItemScripts.Length; i++)
		{
			playerItemScripts[i].BringItForward();
		}
	}

	public void OnBackButtonPressed()
	{
		AudioManager.Play("SFX/general_click", 1.0f);
		gameObject.SetActive(false);
		ScreenHandler.instance.ShowMainMenuScreen();
	}

	public void Refresh()
	{
		for(int i = 0; i < playerItemScripts.Length; i++)
		{
			playerItemScripts[i].Refresh();
		}
	}
	
	public void StoreButtonPressed()
	{
		AudioManager.Play("SFX/general_click", 1.0f);
		MainMenuScreen.instance.StoreButtonPressed();
	}

	public void OnPlayerSelected(int index)
	{
		Game.currentPlayerIndex = index;
		// This 0.5 s delay adds to the 0.5 s PlayerItem waits after the tap, so the screen changes
		// about one second after it.
		Invoke("ShowStageSelectionScreen", 0.5f);
	}
	#endregion
	
	#region Private functions
	
	private void ShowStageSelectionScreen()
	{
		gameObject.SetActive(false);
		ScreenHandler.instance.ShowStageSelectionScreen();
	}
	#endregion
}
