// This class stores all the game variables
public class GameVariables
{
	public static int practiceStudioCoolDownTime = 28800;

	public static int gamePlayDurationPracticeStudio = 30;
	public static int gamePlayDurationDefault = 3000;

	public static int[] sequence_temp = new int[]{
		3, 3
	};
	/// <summary>
	/// Each stage array holds ten values. The freshman sequences use only 3 to 6, while the JV,
	/// varsity and final sequences range from 1 to 8.
	/// </summary>
	public static int[] sequence_FreshmanTryouts = new int[]{
		3, 5, 4, 6, 4, 3, 6, 5, 3, 4
	};
	public static int[] sequence_Freshman1 = new int[]{
		4, 3, 5, 6, 3, 4, 6, 4, 5, 3
	};
	public static int[] sequence_Freshman2 = new int[]{
		3, 6, 5, 3, 4, 6, 4, 5, 3, 6
	};
	public static int[] sequence_Freshman3 = new int[]{
		3, 5, 4, 6, 4, 3, 6, 5, 3, 4
	};
	public static int[] sequence_JVTryouts = new int[]{
		6, 5, 2, 4, 6, 3, 8, 4, 3, 5
	};
	public static int[] sequence_JV1 = new int[]{
		4, 7, 5, 2, 6, 4, 5, 1, 3, 8
	};
	public static int[] sequence_JV2 = new int[]{
		2, 4, 1, 5, 7, 3, 8, 4, 2, 6
	};
	public static int[] sequence_JV3 = new int[]{
		4, 2, 5, 1, 8, 3, 2, 7, 6, 5
	};
	public static int[] sequence_VTryouts = new int[]{
		1, 5, 6, 2, 8, 4, 3, 7, 6, 1
	};
	public static int[] sequence_V1 = new int[]{
		5, 2, 1, 6, 8, 7, 3, 5, 4, 1
	};
	public static int[] sequence_V2 = new int[]{
		8, 7, 1, 2, 6, 3, 5, 4, 8, 5
	};
	public static int[] sequence_V3 = new int[]{
		1, 2, 3, 6, 4, 8, 2, 7, 5, 3
	};
	public static int[] sequence_final = new int[]{
		7, 3, 8, 3, 2, 5, 4, 6, 7, 2
	};
	/// <summary>
	/// The tutorial uses the same value, 5, for all ten entries.
	/// </summary>
	public static int[] sequence_tutorial = new int[]{
		5, 5, 5, 5, 5, 5, 5, 5, 5, 5
	};

	/// <summary>
	/// Each star array holds three values in ascending order, one for each star level.
	/// </summary>
	public static float[] star_temp = new float[]{
		0.1f, 0.2f, 1f
	};
	/// <summary>
	/// Later stages raise all three values. Freshman stages use 0.1/0.2/0.4, and the final stage
	/// uses 0.6/0.8/1.
	/// </summary>
	public static float[] star_FreshmanTryouts = new float[]{
		0.1f, 0.2f, 0.4f
	};
	public static float[] star_Freshman1 = new float[]{
		0.1f, 0.2f, 0.4f
	};
	public static float[] star_Freshman2 = new float[]{
		0.1f, 0.2f, 0.4f
	};
	public static float[] star_Freshman3 = new float[]{
		0.1f, 0.2f, 0.4f
	};
	public static float[] star_JVTryouts = new float[]{
		0.2f, 0.35f, 0.55f
	};
	public static float[] star_JV1 = new float[]{
		0.35f, 0.5f, 0.75f
	};
	public static float[] star_JV2 = new float[]{
		0.5f, 0.75f, 0.9f
	};
	public static float[] star_JV3 = new float[]{
		0.6f, 0.8f, 0.95f
	};
	public static float[] star_VTryouts = new float[]{
		0.5f, 0.8f, 0.96f
	};
	public static float[] star_V1 = new float[]{
		0.6f, 0.8f, 0.97f
	};
	public static float[] star_V2 = new float[]{
		0.6f, 0.8f, 0.98f
	};
	public static float[] star_V3 = new float[]{
		0.6f, 0.8f, 0.99f
	};
	public static float[] star_final = new float[]{
		0.6f, 0.8f, 1f
	};
	public static float[] star_tutorial = new float[]{
		0.2f, 0.5f, 1f
	};

	/// <summary>
	/// Three ascending slider values, with the top one at 1.
	/// </summary>
	public static float sliderValueToGet1Star = 0.38f;
	public static float sliderValueToGet2Star = 0.7f;
	public static float sliderValueToGet3Star = 1f;

	public static int movesCountToEnableBasketToss = 4;

	public static float maxDistanceToConsiderForMove = 80f;
	/// <summary>
	/// The perfect-move distance of 20 lies inside the 80 limit for a move to count at all.
	/// </summary>
	public static float maxDistanceForPerfectMove = 20f;

	/// <summary>
	/// The message pools differ in size (4, 2, 2 and 3 entries), so an index into one must stay
	/// within that array's own length.
	/// </summary>
	public static string[] zeroStarMsgs = new string[] {
		"You should try again!",
		"Almost there!",
		"Keep trying!",
		"Not quite, try again!"
	};
	public static string[] oneStarMsgs = new string[] {
		"Pretty good!",
		"You made it!"
	};
	public static string[] twoStarMsgs = new string[] {
		"That was a great routine!",
		"Good Job. Almost got 3 stars!"
	};
	public static string[] threeStarMsgs = new string[] {
		"Amazing Routine!",
		"The crowd loves you!",
		"Wonderful Performance!"
	};
}
