using UnityEngine;

public class ScoreManager : MonoBehaviour {
	public static ScoreManager instance;
	internal float maxScore;
	internal int currentActScore;
	internal int starsEarned;

	#region private fields
	bool bronzeEffectShown = false;
	bool silverEffectShown = false;
	bool goldEffectShown = false;

	int scoreToGet1Star, scoreToGet2Star, scoreToGet3Star;
	#endregion

	internal int noOfMovePerformedAfterBT;

	//Called before prefab is loaded into memory
	void Awake(){
		instance = this;
	}


	//cin Use this for initialization
	void Start () {
		// Each move is worth up to 100, e.g. 20 moves give maxScore 2000; in Practice Studio
		// maxScore stays 0.
		if(Game.currentStage != Game.StageType.PracticeStudio){
			maxScore = MoveButtonGeneration.instance.currentSequence.Length * 100;
		}
		if (MoveButtonGeneration.instance != null && MoveButtonGeneration.instance.currentStar != null) {
			// currentStar holds fractions of maxScore, e.g. 0.5 of 2000 gives 1000 for one star.
			scoreToGet1Star = (int)(maxScore * MoveButtonGeneration.instance .currentStar [0]);
			scoreToGet2Star = (int)(maxScore * MoveButtonGeneration.instance.currentStar [1]);
			scoreToGet3Star = (int)(maxScore * MoveButtonGeneration.instance.currentStar [2]);
		}
	}// end of Start() 

	public void OnMovePerformed(int moveScore){
		if(Game.gameState == Game.GameState.Finish){
			return;
		}

		/*basket toss button related coding starts*/
		noOfMovePerformedAfterBT++;
		//update basket toss button
		MoveButtonsManager.instance.UpdateBasketTossButton();
		
		if(noOfMovePerformedAfterBT == GameVariables.movesCountToEnableBasketToss){
			//enable basket toss button
			MoveButtonsManager.instance.EnableBasketTossButton();
			noOfMovePerformedAfterBT = 0;
		}
		/*basket toss button related onding ends*/

		//No score for practice studio
		if(Game.currentStage == Game.StageType.PracticeStudio){
			return;
		}

		currentActScore += moveScore;

		//set stars
		if(currentActScore >= scoreToGet1Star && !bronzeEffectShown){
			bronzeEffectShown = true;
			GameScoreBar.instance.ShowStar(1);
			starsEarned = 1;
		}
		if(currentActScore >= scoreToGet2Star && !silverEffectShown){
			silverEffectShown = true;
			GameScoreBar.instance.ShowStar(2);
			starsEarned = 2 ;
		}
		if(currentActScore >= scoreToGet3Star && !goldEffectShown){
			goldEffectShown = true;
			GameScoreBar.instance.ShowStar(3);
			starsEarned = 3;
		}

		//update slider
		GameScoreBar.instance.UpdateSlider();
	}

	/// <summary>
	/// called when basket toss get performed , update the score
	/// </summary>
	public void OnBasketTossPerformed(){
		noOfMovePerformedAfterBT = 0;

		if(Game.currentStage == Game.StageType.PracticeStudio){
			return;
		}

		// A basket toss adds exactly the points missing for the next star, so it always earns one
		// more star; at three stars it adds nothing.
		if(starsEarned == 0){
			OnMovePerformed(scoreToGet1Star - currentActScore);
		}
		else if(starsEarned == 1){
			OnMovePerformed(scoreToGet2Star - currentActScore);
		}
		else {
			OnMovePerformed(Mathf.Max(0, scoreToGet3Star - currentActScore));
		}
		// The toss itself is not one of the moves that charge the next one.
		noOfMovePerformedAfterBT = 0;

		//update basket toss button
		MoveButtonsManager.instance.UpdateBasketTossButton();
	}
}// end of class
