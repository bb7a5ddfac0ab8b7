/*
 * Routes the Android back key, which Unity reports as Escape, to the topmost screen. Open popups
 * and stores are checked first, then the active panels. On the main menu it shows a native quit
 * confirmation instead.
 */
using UnityEngine;

public class AndroidBackPressHandler : MonoBehaviour {

	public static MonoBehaviour scriptWithEscapeHandled;
	
	void Start () {
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(RatePopupScript.instance){
				RatePopupScript.instance.LaterButtonClicked ();
			}
			else if(StoreScreenScript.instance){
				StoreScreenScript.instance.OnBackButtonClicked ();
			}
			else if(CheerleaderStore.instance){
				CheerleaderStore.instance.HomeButtonClicked ();
			}
			else if(ScreenHandler.instance.characterSelectPanel.activeSelf){
				PlayerSelectScreen.instance.OnBackButtonPressed ();
			}
			else if(ScreenHandler.instance.stageSelectScreen.activeSelf){
				StageSelectScreen.instance.OnBackButtonPressed ();
			}
			else if(ScreenHandler.instance.mainMenuPanel.activeSelf){
				Debug.Log("Escaping...");
				// Yes calls back QuitGame on this component by name, so that method's name must
				// match.
				NativeAlertManager.instance.ShowAlertWindowWithButtons ("Quit Game", "Are you sure ?", "No", "Yes", "Yes", "QuitGame", this);
			}
		}
	}

	public void QuitGame(){
		Application.Quit();
		print("Quit game");
	}
}
