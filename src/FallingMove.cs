/*
 * Drives one falling move icon. MoveButtonGeneration spawns the icon and calls ApplySettings
 * straight away, which links icon and button both ways and copies the button's sprite and x
 * position. Start gives the player two seconds. A press calls OnButtonPressed, which cancels that
 * timer; otherwise OnReachingBottom plays the move without scoring it, unless a basket toss is
 * running. Both paths destroy the icon, and outside the tutorial both ask for the next move 1.5
 * seconds later.
 */
using UnityEngine;

public class FallingMove : MonoBehaviour {

    string animationName;
    internal GameObject myMoveButton;
	// Use this for initialization
    
	void Start () {
        Invoke("OnReachingBottom", 2f);
	}
	
    public void ApplySettings(GameObject moveButton, float xPos)
    {
        myMoveButton = moveButton;
        moveButton.GetComponent<MovesButton>().myFallingImage = gameObject;

        animationName = moveButton.GetComponent<MovesButton>().animationName;

        // Parks the icon far out of view until the TweenPosition, which is enabled last, takes
        // over its position.
        transform.localPosition = new Vector3(1000, 1000, 1000);
        transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        GetComponent<UISprite>().spriteName = moveButton.GetComponent<UISprite>().spriteName;
        // Equal from.x and to.x keep the icon in its button's column for the whole fall.
        GetComponent<TweenPosition>().from.x = xPos;
        GetComponent<TweenPosition>().to.x = xPos;

        GetComponent<TweenPosition>().enabled = true;
    }

    void OnReachingBottom()
    {
        if (!PlayerManager.isPerformingBasketToss)
        {
            // Random.Range with ints excludes the upper bound, so 1, 2 or 3 is appended to the
            // clip name.
            AudioManager.Play("CheerSounds/" + myMoveButton.GetComponent<MovesButton>().audioFileName + Random.Range(1, 4).ToString());
            PlayerManager.instance.PlayBackCheerleadersAnimation(animationName);

            if (!Game.isTutorialOn)
            {
                MoveButtonGeneration.instance.bottomLine.gameObject.SetActive(false);
                MoveButtonGeneration.instance.GenerateNextMove(1.5f);
            }
            else
            {
                MoveButtonGeneration.instance.GenerateTutorialMove();
            }
        }

        Destroy(this.gameObject);
    }

    public void OnButtonPressed()
    {
        CancelInvoke("OnReachingBottom");

        MoveButtonGeneration.instance.bottomLine.gameObject.SetActive(false);
        if (!Game.isTutorialOn)
        {
            MoveButtonGeneration.instance.GenerateNextMove(1.5f);
        }
        Destroy(this.gameObject);
    }
}
