/*
 * Pause screen. Start freezes the game with a zero timeScale, and every button first sets it back
 * to 1, because timeScale is global and would stay zero across a scene load. Restart reloads the
 * current scene, main menu loads MainMenu aimed at the map, and close resumes play and destroys
 * the screen.
 */
using UnityEngine;

public class PauseScreenScript : MonoBehaviour {

    public static PauseScreenScript instance;
    [SerializeField]

    TweenScale pauseTweenScale;

    // Use this for initialization
    void Awake()
    {
        instance = this;
        pauseTweenScale = this.gameObject.GetComponent<TweenScale>();
    }
    void Start()
    {
        Time.timeScale = 0f;
    }

    public void RestartButtonClicked()
    {
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevel);
        AudioManager.Play("SFX/general_click_2");
    }
    public void MainMenuButtonClicked()
    {
        Time.timeScale = 1f;
        MainMenuScreen.mainMenuCameraPosition = MainMenuScreen.CameraPosition.Map;
        GamePlayGUI.instance.ResetRewardedCostumes();
        Application.LoadLevel("MainMenu");
        AudioManager.Play("SFX/general_click_2");
    }
    public void CloseButtonClicked()
    {
        AudioManager.Play("SFX/general_click_2");
        Game.gameState = Game.GameState.Playing;
        Time.timeScale = 1f;
        Destroy(gameObject);
    }
}
