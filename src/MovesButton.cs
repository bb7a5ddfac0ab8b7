/*
 * Handles taps on one move button. Start works out the lock state from purchases and the stage,
 * and it reruns whenever a purchase completes. OnButtonClicked checks the tap through
 * CanPerformMove, which may open the store or turn the target red. It then tells the linked
 * FallingMove, plays the move and scores it by how close the icon is to the target circle.
 * BasketTossButtonClicked is a separate path for the basket toss button, which stays covered until
 * MoveButtonsManager uncovers it.
 */
using UnityEngine;


public class MovesButton : MonoBehaviour
{
    /// <summary>
    /// The value baskettoss keeps the overlay on at Start and lets the mystery purchase unlock this
    /// button.
    /// </summary>
    public string animationName;
    public string audioFileName;
    internal GameObject overlay;
    /// <summary>
    /// Set by FallingMove.ApplySettings; Unity reports it as null once the icon is destroyed.
    /// </summary>
    internal GameObject myFallingImage;

    //Add A Lock Button For Paid Moves
    [SerializeField]
    bool isPaidMove;
    [SerializeField]
    GameObject lockSprite;
    bool isMoveLocked;

    void OnEnable()
    {
        // Subscribing in OnEnable and leaving in OnDisable means only active buttons react to
        // purchases.
        InAppController.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
    }
    void OnDisable()
    {
        InAppController.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
    }
    void HandlePurchaseCompleteEvent()
    {
        // Rerunning Start recomputes the lock now that a purchase may cover this move.
        Start();
    }
    // Use this for initialization
    public void Start()
    {
        lockSprite = transform.Find("Lock").gameObject;
        lockSprite.SetActive(false);
        overlay = transform.FindChild("Black Overlay").gameObject;
        if (animationName != "baskettoss") { overlay.SetActive(false); }
        isMoveLocked = false;
        // Order of these checks: the mystery purchase unlocks only the basket toss, and the moves
        // purchase or the practice stage unlocks every button. Any other paid move is locked.
        if (Game.IsMysteryPurchased() && animationName == "baskettoss")
            return;
        if (Game.IsMovePurchased() || Game.currentStage == Game.StageType.PracticeStudio)
            return;
        if (isPaidMove)
        {
            //Show Lock Button
            lockSprite.SetActive(true);
            overlay.SetActive(true);
            isMoveLocked = true;
        }
    }

    public void BasketTossButtonClicked()
    {
        AudioManager.Play("SFX/tap_dance");
        if (Game.gameState != Game.GameState.Playing)
            return;
        if (isMoveLocked)
        {
            ShowMoveIAPPopup();
            return;
        }
        // An active overlay means the basket toss is not charged yet.
        if (PlayerManager.isPerformingMove || overlay.activeSelf)
            return;
        if (Game.isTutorialOn && Game.currentStage == Game.StageType.PracticeStudio)
        {
            TutorialPractice.instance.OnBasketTossPerformed();
        }

        AudioManager.Play("CheerSounds/"+audioFileName);

        PlayerManager.instance.PlayBasketToss();
        ScoreManager.instance.OnBasketTossPerformed();

        MoveButtonsManager.instance.DisableBasketTossButton();
    }

    void EnableButton()
    {
        GetComponent<BoxCollider>().enabled = true;
    }
    public void OnButtonClicked()
    {
        AudioManager.Play("SFX/tap_dance");
        // Infinity when there is no icon makes every distance test below fail.
        float yDistDown = Mathf.Infinity;
        if (myFallingImage != null)
        {
            yDistDown = Mathf.Abs(MoveButtonGeneration.instance.bottomLine.transform.localPosition.y - myFallingImage.transform.localPosition.y);
            
        }

        if (!CanPerformMove())
        {
            // In a scored stage outside the tutorial, a bad tap disables the collider for two
            // seconds.
            if (Game.currentStage != Game.StageType.PracticeStudio && !Game.isTutorialOn)
            {
                AudioManager.Play("SFX/dance_wrong_tap-01");
                GetComponent<BoxCollider>().enabled = false;
                Invoke("EnableButton", 2f);
                return;
            }
            // In the tutorial a miss only locks the button if the icon is too far away; a tap on a
            // near icon before play starts goes on to the code below, other failures stop here.
            if (Game.isTutorialOn && yDistDown > GameVariables.maxDistanceToConsiderForMove)
            {
                MoveButtonGeneration.instance.ChangeCircleColor (Color.red, 0f);
                AudioManager.Play("SFX/dance_wrong_tap-01");
                GetComponent<BoxCollider>().enabled = false;
                Invoke("EnableButton", 2f);
                return;
            }
            // Any other failure passes only in the tutorial, while the state is still Start and no
            // move is playing.
            if (!Game.isTutorialOn || Game.gameState != Game.GameState.Start || PlayerManager.isPerformingMove)
                return;
        }

        if (Game.currentStage != Game.StageType.PracticeStudio)
        {
            if (myFallingImage == null)
                return;
            // Cancels the icon's bottom timer, queues the next move and destroys the icon.
            myFallingImage.GetComponent<FallingMove>().OnButtonPressed();
        }

        AudioManager.Play("CheerSounds/" + audioFileName + Random.Range (1, 4).ToString());

        PlayerManager.instance.OnCheerMoveButtonClicked(animationName);

        MoveButtonGeneration.instance.OnAnimationPlayedHittingButton(animationName);

        if (Game.currentStage == Game.StageType.PracticeStudio)
        {
            ScoreManager.instance.OnMovePerformed(0);
        }
        else
        {
            // to chek the collison b/t the button and the falling move

            if (yDistDown < GameVariables.maxDistanceForPerfectMove)
            {
                if (!Game.isTutorialOn)
                    ScoreManager.instance.OnMovePerformed(100);

                // Random.Range with ints excludes 4, so the three cases cover every result.
                switch (Random.Range(1, 4))
                {
                    case 1:
                        AudioManager.Play("SFX/nice-01");
                        break;
                    case 2:
                        AudioManager.Play("SFX/woohoo-01");
                        break;
                    case 3:
                        AudioManager.Play("SFX/hooray");
                        break;
                }
                // OnButtonPressed destroyed the icon, but Destroy takes effect at the end of the
                // frame, so its position is still readable here.
                StartCoroutine(GamePlayGUI.instance.ShowPerfectShotParticles(myFallingImage.transform.localPosition));
                
                if (Game.isTutorialOn)
                {
                    TutorialPractice.instance.OnMovePerformed();
                }

                AudioManager.Play("SFX/success_hit");
                
            }
            else
            {
                StartCoroutine(GamePlayGUI.instance.ShowGoodShotParticles(myFallingImage.transform.localPosition));
               
                if (!Game.isTutorialOn)
                    ScoreManager.instance.OnMovePerformed(50);
                
                if (Game.isTutorialOn)
                {
                    TutorialPractice.instance.OnMovePerformed();
                }

                AudioManager.Play("SFX/success_hit");
                
            }
        }
    }

    /// <summary>
    /// Order matters: a locked move opens the store before any distance test, practice passes
    /// without an icon, and only an icon that is too far away turns the circle red.
    /// </summary>
    bool CanPerformMove()
    {
        if (Game.gameState != Game.GameState.Playing)
            return false;
        if (isMoveLocked)
        {
            ShowMoveIAPPopup();
            return false;
        }
        if (PlayerManager.isPerformingMove)
            return false;
        if (Game.currentStage == Game.StageType.PracticeStudio)
            return true;
        if (myFallingImage == null)
            return false;
        float yDist = Mathf.Abs(MoveButtonGeneration.instance.bottomLine.transform.localPosition.y - myFallingImage.transform.localPosition.y);
        if (yDist > GameVariables.maxDistanceToConsiderForMove)
        {
            MoveButtonGeneration.instance.ChangeCircleColor(Color.red, 0f);
            return false;
        }
        return true;
    }

    void ShowMoveIAPPopup()
    {
        // The Pause state and a zero timeScale hold the game until
        // UnlockMovesPopup.CloseButtonClicked restores both.
        Game.gameState = Game.GameState.Pause;
        Time.timeScale = 0f;
        GamePlayScreenHandler.instance.ShowPurchaseMovesScreen();
    }
}
