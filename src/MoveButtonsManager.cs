/*
 * Lays out and tracks the row of move buttons under this object, which needs at least nine
 * children. RePositionMoveButtons spaces children 0 to 3 from child 0's x and children 8 down to 5
 * from child 8's x. It also shrinks those buttons and child 4, the basket toss button, by one
 * shared factor. The basket toss button is disabled under an overlay whose fill shrinks as moves
 * are performed, and is enabled again with a punch animation.
 */
using UnityEngine;

public class MoveButtonsManager : MonoBehaviour {

    public static MoveButtonsManager instance;
    [SerializeField]
    MovesButton basketTossButton;
    [SerializeField]
    GameObject basketTossButtonRay;
    // Use this for initialization

    void Awake(){
        instance = this;
    }
	void Start () {

        RePositionMoveButtons();
        // The short delay lets MovesButton.Start, which looks up the overlay, run before the
        // overlay is used.
        Invoke("DisableBasketTossButton", 0.05f);
	}

    private void RePositionMoveButtons()
    {
        Transform firstMoveButton = transform.GetChild(0).transform;
        float xPos = firstMoveButton.localPosition.x;

        // Worked example: child 0 at x -410 gives a margin of (int)(-410 / 4.1) = -100, so
        // children 0 to 3 land at -410, -310, -210 and -110. With child 8 at 410, children 8 to 5
        // land at 410, 310, 210 and 110.
        int buttonMargin = (int) (xPos/4.1f);

        // The factor makes a button's scaled width equal the margin: width 200 at scale 1 with a
        // margin of 100 gives 0.5.
        float scaleDownFactor = Mathf.Abs(buttonMargin)/(firstMoveButton.localScale.x*firstMoveButton.GetComponent<UISprite>().width);

        for (int i = 0; i < 4; i++)
        {
            Transform moveButton = transform.GetChild(i).transform;
            moveButton.localPosition = new Vector3(xPos - buttonMargin*i, moveButton.localPosition.y, moveButton.localPosition.z);
            moveButton.transform.localScale = moveButton.transform.localScale * scaleDownFactor;
        }


        xPos = transform.GetChild(8).transform.localPosition.x;

        int count = 0;
        for (int i = 8; i > 4; i--)
        {
            Transform moveButton = transform.GetChild(i).transform;
            moveButton.localPosition = new Vector3(xPos + buttonMargin * count, moveButton.localPosition.y, moveButton.localPosition.z);
            moveButton.transform.localScale = moveButton.transform.localScale * scaleDownFactor;
            count++;
        }

        Transform basketTossButton = transform.GetChild(4).transform;
        basketTossButton.transform.localScale = basketTossButton.transform.localScale * scaleDownFactor;
    }

    public void DisableBasketTossButton()
    {
        basketTossButton.overlay.SetActive(true);
        basketTossButtonRay.SetActive(false);
        UpdateBasketTossButton();
    }

    public void EnableBasketTossButton()
    {
        iTween.PunchScale(basketTossButton.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 2f);
        basketTossButton.overlay.SetActive(false);
        basketTossButtonRay.SetActive(true);
    }

    public void UpdateBasketTossButton()
    {
        // With 2 of 5 required moves done, the fill is 1 - 2/5 = 0.6; the float cast keeps the
        // division from being an integer one.
        basketTossButton.overlay.GetComponent<UISprite>().fillAmount = 1 - (float)ScoreManager.instance.noOfMovePerformedAfterBT / GameVariables.movesCountToEnableBasketToss;
    }
}
