/*
 * Opens the game's popups: the final result panel is switched on in place, while the purchase,
 * practice and pause panels are loaded from Resources by name and added under the object tagged
 * Root. Update maps Escape to pausing during play, or else to closing whichever pause or
 * unlock-moves popup is open.
 */
using UnityEngine;

public class GamePlayScreenHandler : MonoBehaviour {
    
    public static GamePlayScreenHandler instance;
    
    [SerializeField]
    private GameObject finalResultPanel;
    
    void Awake () {
        instance = this;
    }
    
    public void ShowFinalResultScreen () {
        finalResultPanel.SetActive (true);

        AudioManager.Play("SFX/popup_woosh", 1f);
    }
    
    public void ShowPurchaseMovesScreen () {
        // Each call adds a new copy, so calling twice stacks two popups.
        GameObject go = (GameObject)Resources.Load ("Panel - IAP Moves Popup");
        go = NGUITools.AddChild (GameObject.FindGameObjectWithTag ("Root"), go);
        go.SetActive (true);

        AudioManager.Play ("SFX/popup_woosh", 1f);
    }

    public void ShowPracticeIAPScreen () {
        GameObject go = (GameObject)Resources.Load ("Panel - IAP Practice Popup");
        go = NGUITools.AddChild (GameObject.FindGameObjectWithTag ("Root"), go);
        go.SetActive (true);

        AudioManager.Play ("SFX/popup_woosh", 1f);
    }
    
    public void ShowPauseScreen () {
        // The state is set to Pause first, so a later Escape closes the pause screen instead of
        // pausing again.
        Game.gameState = Game.GameState.Pause;
        GameObject go = (GameObject)Resources.Load ("Panel - Pause");
        go = NGUITools.AddChild (GameObject.FindGameObjectWithTag ("Root"), go);
        go.SetActive (true);
    }

    void Update () {
        if (Input.GetKeyDown (KeyCode.Escape)) {
            if (Game.gameState == Game.GameState.Playing) {
                ShowPauseScreen ();
            }
            else if (PauseScreenScript.instance) {
                PauseScreenScript.instance.CloseButtonClicked ();
            }
            else if (UnlockMovesPopup.instance) {
                UnlockMovesPopup.instance.CloseButtonClicked ();
            }
        }
    }
}
