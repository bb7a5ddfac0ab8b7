/*
 * Store popup for unlocking the moves or the whole game. Start fills each price label once: Owned
 * with a disabled button when already bought, otherwise the store's localized price, otherwise Get
 * It!. The purchase buttons log an analytics event and hand the product to InAppController.
 * Closing resumes a paused game; after a finished or running act it returns practice to the map
 * and other stages to the results screen.
 */
using UnityEngine;

public class UnlockMovesPopup : MonoBehaviour {

    public static UnlockMovesPopup instance;
    [SerializeField]
    GameObject unlockMovesButton;
    [SerializeField]
    UILabel movePriceText;
    [SerializeField]
    GameObject getFullVersionButton;
    [SerializeField]
    UILabel fullVersionPriceText;

    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        RefreshScreen();
    }

    void RefreshScreen()
    {
        if (Game.IsMovePurchased())
        {
            movePriceText.text = "Owned";
            unlockMovesButton.GetComponent<UIButton>().enabled = false;
        }
        else
        {
            // A null localizedPriceString shows Get It! instead.
            string unlockMovesPrice = Unibiller.GetPurchasableItemById(InAppController.unlockAllMovesInAppIdentifier).localizedPriceString;
            if (unlockMovesPrice != null)
            {
                movePriceText.text = unlockMovesPrice;
            }
            else
            {
                movePriceText.text = "Get It!";
            }
        }

        if (Game.IsEverythingAvailable())
        {
            fullVersionPriceText.text = "Owned";
            getFullVersionButton.GetComponent<UIButton>().enabled = false;
        }
        else
        {
            string unlockEverythingPrice = Unibiller.GetPurchasableItemById(InAppController.unlockEverythingInAppIdentifier).localizedPriceString;
            if (unlockEverythingPrice != null)
            {
                fullVersionPriceText.text = unlockEverythingPrice;
            }
            else
            {
                fullVersionPriceText.text = "Get It!";
            }
        }

    }

    public void CloseButtonClicked()
    {
        AudioManager.Play("SFX/general_click_2");
        if (PSDKWrapper.Instance)
        {
            PSDKWrapper.LogEvent("GamePlay_Store", false, new string[] { "Clicks", "Close" });
        }
        // timeScale is restored first because MovesButton.ShowMoveIAPPopup set it to zero.
        Time.timeScale = 1f;
        // Pause comes from MovesButton.ShowMoveIAPPopup, so only the popup closes. In any state
        // not listed, such as Start, only timeScale is reset and the popup stays open.
        if (Game.gameState == Game.GameState.Pause)
        {
            Game.gameState = Game.GameState.Playing;
            gameObject.SetActive(false);
        }
        else if (Game.gameState == Game.GameState.Finish || Game.gameState == Game.GameState.Playing)
        {
            gameObject.SetActive(false);
            if (Game.currentStage == Game.StageType.PracticeStudio)
            {
                MainMenuScreen.mainMenuCameraPosition = MainMenuScreen.CameraPosition.Map;
                GamePlayGUI.instance.MainMenuButtonClicked();
            }
            else
                GamePlayScreenHandler.instance.Invoke("ShowFinalResultScreen", 1f);
        }

    }

    public void UnlockAllMovesButtonClicked()
    {
        AudioManager.Play("SFX/general_click_2");
        if (PSDKWrapper.Instance)
        {
            PSDKWrapper.LogEvent("GamePlay_Store", false, new string[] { "Clicks", "Unlock_Moves" });
        }
        // The labels are filled only in Start, and the purchase outcome arrives through
        // InAppController rather than here.
        InAppController.instance.PurchaseProduct(InAppController.unlockAllMovesInAppIdentifier , "IAP Moves Popup");
    }

    public void IAPBtnUnlockEverything()
    {
        AudioManager.Play("SFX/general_click_2");
        if (PSDKWrapper.Instance)
        {
            PSDKWrapper.LogEvent("GamePlay_Store", false, new string[] { "Clicks", "Unlock_Everything" });
        }
        InAppController.instance.PurchaseProduct(InAppController.unlockEverythingInAppIdentifier , "IAP Moves Popup");
    }
}
