/*
 * Runs one gameplay scene. Awake registers the static instance, loads saved settings, and picks
 * the stage backdrop and looping music from Game.currentStage; Start then sets the state to Start.
 * Other scripts move the state to Playing through StartGame and to Finish through OnActOver, which
 * starts the ending animations. The two OnCheerFinish methods decide which screen follows a
 * routine. SaveGameSettings records progress by unlocking the next stage and keeping the best star
 * count.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController instance;

    [SerializeField]
    Renderer stageRenderer;

    void Awake()
    {
        instance = this;
        Game.LoadGameSettings();
        SetFrameBackground();
        LoadMusic();
        print(Game.currentLevelIndex);
    }
    void Start()
    {
        Game.gameState = Game.GameState.Start;

        if (Game.currentStage == Game.StageType.PracticeStudio)
        {
            if (PlayerPrefs.HasKey("Freshman Tryouts Tutorial Played"))
            {
                // Mathf.Max never lowers progress; the saved tutorial flag only guarantees that at
                // least two stages are unlocked.
                Game.noOfStagesUnlocked = Mathf.Max(Game.noOfStagesUnlocked, 2);
            }
            
            Game.SaveGameSettings();
        }
    }

    void LoadMusic()
    {
        string musicPath = string.Empty;
        // A stage missing from this switch keeps the empty path, which is still passed to Loop at
        // volume 0.3.
        switch (Game.currentStage)
        {
            case Game.StageType.PracticeStudio:
                musicPath = "Musics/hands-electro-house";
                break;

            //Freshman
            case Game.StageType.FreshManTryouts:
                musicPath = "Musics/hands-electro-house";
                break;
            case Game.StageType.FM1:
                musicPath = "Musics/disco_night";
                break;
            case Game.StageType.FM2:
                musicPath = "Musics/edm_party";
                break;
            case Game.StageType.FM3:
                musicPath = "Musics/catch_the_fox";
                break;

            // JV
            case Game.StageType.JVTryouts:
                musicPath ="Musics/hands-electro-house";
                break;
            case Game.StageType.JV1:
                musicPath = "Musics/disco_night";
                break;
            case Game.StageType.JV2:
                musicPath = "Musics/edm_party";
                break;
            case Game.StageType.JV3:
                musicPath = "Musics/catch_the_fox";
                break;

            // Varsity
            case Game.StageType.VarsityTryouts:
                musicPath = "Musics/hands-electro-house";
                break;
            case Game.StageType.V1:
                musicPath = "Musics/disco_night";
                break;
            case Game.StageType.V2:
                musicPath = "Musics/edm_party";
                break;
            case Game.StageType.V3:
                musicPath = "Musics/hands-electro-house";
                break;


            case Game.StageType.Finals:
                musicPath = "Musics/catch_the_fox";
                break;
        }
        AudioManager.Loop(musicPath, 0.3f);
    }

    void SetFrameBackground()
    {
        // The texture is found by the stage enum's name, so stage FM1 loads StageTextures/FM1. The
        // as cast yields null if the asset is not a Texture2D.
        Texture2D tex = Resources.Load("StageTextures/" + Game.currentStage.ToString()) as Texture2D;
        stageRenderer.material.mainTexture = tex;
    }

    public void StartGame()
    {
        Game.gameState = Game.GameState.Playing;
    }

    public void OnActOver()
    {
        Game.gameState = Game.GameState.Finish;

        // The coroutine runs on this controller, so it stops if this object is disabled or
        // destroyed.
        StartCoroutine(PlayerManager.instance.ShowEndingAnimations());
    }

    public void OnCheerFinishPracticeStudio()
    {
        // Progress is saved before the tutorial and store checks, so it is kept whichever screen
        // follows.
        SaveGameSettings();
        
        if (!TutorialStageSelectScreen.IsTutorialFinished() && TutorialStageSelectScreen.GetCurrentTutorial() == TutorialStageSelectScreen.TutorialStep.StudioUnlocked)
        {
            TutorialStageSelectScreen.SetCurrentTutorial(TutorialStageSelectScreen.TutorialStep.StudioClosed);
        }

        if (Game.IsMovePurchased())
        {
            MainMenuScreen.mainMenuCameraPosition = MainMenuScreen.CameraPosition.Map;
            GamePlayGUI.instance.MainMenuButtonClicked();
        }
        else
        {
            GamePlayScreenHandler.instance.ShowPracticeIAPScreen();
        }
    }

    public void OnCheerFinishCompetition()
    {
        if (!TutorialStageSelectScreen.IsTutorialFinished())
        {
            //was getting 0 star earned after aceing all moves
            if (ScoreManager.instance.starsEarned <= 0)
            {
                // A tutorial run always counts at least one star, so it saves progress and never
                // reaches the booing branch.
                ScoreManager.instance.starsEarned = 1;
            }

            if (TutorialStageSelectScreen.GetCurrentTutorial() == TutorialStageSelectScreen.TutorialStep.TryOuts)
            {
                TutorialStageSelectScreen.SetCurrentTutorial(TutorialStageSelectScreen.TutorialStep.NewUniform);
            }
        }

        print("Star Earned " + ScoreManager.instance.starsEarned);
        if (ScoreManager.instance.starsEarned == 0)
        {
            AudioManager.Play("SFX/Kids Booing");
        }
        else
        {
            SaveGameSettings();
            AudioManager.Play("SFX/Crowd Applause and Cheer 1");
            // Checked after the save. With 6 stages unlocked, (6 - 3) % 3 is 0 and a satisfaction
            // point is added; with 5 it is 2 and the rate popup shows.
            if ((Game.noOfStagesUnlocked - 3) % 3 == 0)
            {
                RateItHandler.AddSatisfactionPoints(1);
            }
            else
            {
                RateItHandler.ShowRateItPopup();
            }
        }

        // Invoke by method name delays the next screen by one second. Fewer than three stars
        // without the moves purchase sends the player to the store first.
        if (ScoreManager.instance.starsEarned < 3 && !Game.IsMovePurchased())
        {
            GamePlayScreenHandler.instance.Invoke("ShowPurchaseMovesScreen", 1f);
        }
        else
        {
            GamePlayScreenHandler.instance.Invoke("ShowFinalResultScreen", 1f);
        }
    }

    void SaveGameSettings()
    {

        print(Game.currentLevelIndex);

        // Clearing the newest unlocked stage, at index noOfStagesUnlocked - 1, is what opens a new
        // one, so the map is told to play the unlock effect.
        if (Game.currentLevelIndex == Game.noOfStagesUnlocked - 1)
        {
            StageSelectScreen.showNewLevelUnlockEffect = true;
        }
        if (Game.currentLevelIndex == Game.totalNumberOfStages - 1)
        {
            MainMenuScreen.shouldShowCongratulationPopup = true;
        }
        // Worked example: clearing index 2 with 3 stages unlocked gives max(3, 4) = 4, and
        // replaying index 0 later leaves it at 4. starsAwarded likewise keeps the higher of the
        // old and new stars.
        Game.noOfStagesUnlocked = Mathf.Max(Game.noOfStagesUnlocked, Game.currentLevelIndex + 2);
        Game.starsAwarded[Game.currentLevelIndex] = Mathf.Max(Game.starsAwarded[Game.currentLevelIndex], ScoreManager.instance.starsEarned);

        Game.SaveGameSettings();
    }

}
