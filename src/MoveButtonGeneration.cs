/*
 * Feeds the stage's move sequence to the player one falling icon at a time. Awake picks the
 * sequence for Game.currentStage, and StartGeneration queues the first move. Each FallingMove,
 * whether pressed or timed out, calls GenerateNextMove again, so the chain runs until the sequence
 * is used up and GenerateMove ends the act through GameController.OnActOver. Every new icon drops
 * over its move button, with the target circle moved under it. Update watches the latest icon and
 * pulses the circle yellow while the icon is close enough to hit.
 */
using UnityEngine;

public class MoveButtonGeneration : MonoBehaviour
{

    public static MoveButtonGeneration instance;

    /// <summary>
    /// Entries are 1-based move button numbers; GenerateMove subtracts one to index moveButtons.
    /// </summary>
    internal int[] currentSequence;
    internal float[] currentStar;
    /// <summary>
    /// Target circle under the active button; ChangeCircleColor does nothing while it is inactive.
    /// </summary>
    public Transform bottomLine;

    [SerializeField]
    GameObject UIRoot;

    [SerializeField]
    GameObject fallingMovePrefab;

    [SerializeField]
    GameObject[] moveButtons;

    int currentSequenceIndex;
    GameObject fallingMove;
    TweenColor color;
    /// <summary>
    /// animate is true while the current icon is in range. didAnimate records whether that entry
    /// started the yellow pulse, so leaving range only resets a color this class changed.
    /// </summary>
    bool animate;
    bool didAnimate;

    void Awake()
    {
        instance = this;

        // PracticeStudio has no case and leaves both arrays null; StartGeneration returns before
        // GenerateMove could read them.
        switch (Game.currentStage)
        {
            case Game.StageType.FreshManTryouts:
                currentSequence = GameVariables.sequence_FreshmanTryouts;
                currentStar = GameVariables.star_FreshmanTryouts;
                break;
            case Game.StageType.FM1:
                currentSequence = GameVariables.sequence_Freshman1;
                currentStar = GameVariables.star_Freshman1;
                break;
            case Game.StageType.FM2:
                currentSequence = GameVariables.sequence_Freshman2;
                currentStar = GameVariables.star_Freshman2;
                break;
            case Game.StageType.FM3:
                currentSequence = GameVariables.sequence_Freshman3;
                currentStar= GameVariables.star_Freshman3;
                break;

            //JV
            case Game.StageType.JVTryouts:
                currentSequence = GameVariables.sequence_JVTryouts;
                currentStar = GameVariables.star_JVTryouts;
                break;
            case Game.StageType.JV1:
                currentSequence = GameVariables.sequence_JV1;
                currentStar = GameVariables.star_JV1;
                break;
            case Game.StageType.JV2:
                currentSequence = GameVariables.sequence_JV2;
                currentStar = GameVariables.star_JV2;
                break;
            case Game.StageType.JV3:
                currentSequence = GameVariables.sequence_JV3;
                currentStar = GameVariables.star_JV3;
                break;

            //Varsity
            case Game.StageType.VarsityTryouts:
                currentSequence = GameVariables.sequence_VTryouts;
                currentStar = GameVariables.star_VTryouts;
                break;
            case Game.StageType.V1:
                currentSequence = GameVariables.sequence_V1;
                currentStar = GameVariables.star_V1;
                break;
            case Game.StageType.V2:
                currentSequence = GameVariables.sequence_V2;
                currentStar = GameVariables.star_V2;
                break;
            case Game.StageType.V3:
                currentSequence = GameVariables.sequence_V3;
                currentStar = GameVariables.star_V3;
                break;

            //Finals
            case Game.StageType.Finals:
                currentSequence = GameVariables.sequence_final;
                currentStar = GameVariables.star_final;
                break;
        }
    }
    // Use this for initialization
    void Start()
    {
        bottomLine.gameObject.SetActive(false);
    }

    void Update()
    {
        // Unity's null check also treats a destroyed icon as null, so tracking stops once
        // FallingMove destroys itself.
        if (fallingMove != null && fallingMove.transform != null)
        {
            float yDistDown = Mathf.Abs(bottomLine.transform.localPosition.y - fallingMove.transform.localPosition.y);
            if (yDistDown <= GameVariables.maxDistanceToConsiderForMove)
            {
                if (!animate)
                {
                    animate = true;
                    didAnimate = false;
                    TweenColor c = bottomLine.gameObject.GetComponentInChildren<TweenColor>();
                    // A red target, set by a missed tap, is left red instead of turning yellow.
                    if (c.to != Color.red)
                    {
                        didAnimate = true;
                        ChangeCircleColor(Color.yellow, 0.25f);
                    }
                }
            }
            else
            {
                if (animate)
                {
                    animate = false;
                    if (didAnimate)
                    {
                        // Snaps back to the tween's from color with zero duration.
                        ChangeCircleColor(bottomLine.GetComponentInChildren<TweenColor>().from, 0f);
                    }
                    didAnimate = false;
                }
            }
        }
    }



    public void StartGeneration()
    {
        if (Game.currentStage == Game.StageType.PracticeStudio)
            return;

        GenerateNextMove(0.5f);
    }

    public void GenerateNextMove(float delay)
    {
        if (Game.gameState != Game.GameState.Playing && !Game.isTutorialOn)
            return;

        // Cancelling first keeps at most one GenerateMove pending, so a new request replaces the
        // earlier delay instead of dropping a second icon.
        CancelInvoke("GenerateMove");
        Invoke("GenerateMove", delay);
    }

    void GenerateMove()
    {
        if (currentSequenceIndex >= currentSequence.Length)
        {
            bottomLine.gameObject.SetActive(false);
            GameController.instance.OnActOver();
            return;
        }

        // The post-increment consumes the entry even in the tutorial. For a sequence value of 3,
        // step is 2 and moveButtons[2] is used.
        int step = currentSequence[currentSequenceIndex++] - 1;
        if (Game.isTutorialOn == true)
        {
            // In the tutorial every move drops on moveButtons[4].
            step = 4;
            
        }

        // Activated before ChangeCircleColor below, which returns early while the circle is
        // inactive.
        bottomLine.gameObject.SetActive(true);

        GameObject movePrefab = NGUITools.AddChild(UIRoot, fallingMovePrefab);

        movePrefab.GetComponent<FallingMove>().ApplySettings(moveButtons[step], moveButtons[step].transform.localPosition.x);
        bottomLine.localPosition = new Vector3(moveButtons[step].transform.localPosition.x, bottomLine.localPosition.y, bottomLine.localPosition.z);
        ChangeCircleColor(Color.white);
        fallingMove = movePrefab;
    }

    public void GenerateTutorialMove()
    {
        bottomLine.gameObject.SetActive(true);
        GameObject movePrefab = NGUITools.AddChild(UIRoot, fallingMovePrefab);
        movePrefab.GetComponent<FallingMove>().ApplySettings(moveButtons[4], moveButtons[4].transform.localPosition.x);
        bottomLine.localPosition = new Vector3(moveButtons[4].transform.localPosition.x, bottomLine.localPosition.y, bottomLine.localPosition.z);
        instance.bottomLine.gameObject.SetActive(true);
        ChangeCircleColor(Color.white);
        fallingMove = movePrefab;
    }

    public void StopGeneration()
    {
        CancelInvoke("GenerateMove");
    }

    public void OnAnimationPlayedHittingButton(string animationName)
    {
        CancelInvoke("OnReachingBottom");
    }

    /// <summary>
    /// Zero duration plays the tween once to the new color. A positive duration switches to
    /// PingPong, so yellow over 0.25 seconds keeps swinging back and forth until the color is set
    /// again.
    /// </summary>
    public void ChangeCircleColor(Color color, float duration = 0f)
    {
        if (!bottomLine.transform.gameObject.activeSelf)
            return;
        TweenColor c = bottomLine.gameObject.GetComponentInChildren<TweenColor>();
        Debug.Log("Current color = " + color);
        c.to = color;
        c.duration = duration;
        c.style = UITweener.Style.Once;
       

        if (duration > 0)
        {
            c.to = color;
            c.duration = duration;
            c.style = UITweener.Style.PingPong;
        }
        c.Play();
        

    }
}
