/*
 * Shows level progress as a slider split into three star segments, plus star icons with particles
 * revealed by ShowStar. UpdateSlider reads the current and max score from ScoreManager and the
 * star thresholds, as fractions of max score, from MoveButtonGeneration, and maps each score band
 * onto the slider segment GameVariables gives that star. Start clears the stars, particles and
 * slider.
 */
using UnityEngine;

public class GameScoreBar : MonoBehaviour {

    public static GameScoreBar instance;

    [SerializeField]
    private UIProgressBar scorebar;

    [SerializeField]
    private GameObject star1;

    [SerializeField]
    private GameObject star2;

    [SerializeField]
    private GameObject star3;

    [SerializeField]
    private ParticleEmitter starParticle1;

    [SerializeField]
    private ParticleEmitter starParticle2;

    [SerializeField]
    private ParticleEmitter starParticle3;

    void Awake () {
        instance = this;
    }

    void Start () {
        star1.SetActive (false);
        star2.SetActive (false);
        star3.SetActive (false);

        starParticle1.emit = false;
        starParticle2.emit = false;
        starParticle3.emit = false;

        scorebar.value = 0;
    }

    /// <summary>
    /// A starNumber other than 1 to 3 shows no star but still plays both sounds.
    /// </summary>
    public void ShowStar (int starNumber) {
        if (starNumber == 1) {
            starParticle1.emit = true;
            star1.SetActive (true);
        } else if (starNumber == 2) {
            starParticle2.emit = true;
            star2.SetActive (true);
        } else if (starNumber == 3) {
            starParticle3.emit = true;
            star3.SetActive (true);
        }

        AudioManager.Play ("SFX/star_fill_up1", 1f);
        AudioManager.Play ("SFX/level_clear", 1f);
    }

    public void UpdateSlider () {
        float star1Value;
        float star2Value;
        float star3Value;

        float star1ScoreValue;
        float star2ScoreValue;
        float star3ScoreValue;

        float currentScore = ScoreManager.instance.currentActScore;

        float star1Fraction = MoveButtonGeneration.instance.currentStar [0];
        float star2Fraction = MoveButtonGeneration.instance.currentStar [1];
        float star3Fraction = MoveButtonGeneration.instance.currentStar [2];

        star1ScoreValue = ScoreManager.instance.maxScore * star1Fraction;
        // The fractions are cumulative; subtracting the earlier bands gives each band's own width,
        // so star 3's band is max times the difference of the last two fractions.
        star2ScoreValue = (ScoreManager.instance.maxScore * star2Fraction) - star1ScoreValue;
        star3ScoreValue = (ScoreManager.instance.maxScore * star3Fraction) - star2ScoreValue - star1ScoreValue;

        star1Value = GameVariables.sliderValueToGet1Star;
        // Slider thresholds are cumulative too and are turned into segment widths the same way.
        star2Value = GameVariables.sliderValueToGet2Star - star1Value;
        star3Value = GameVariables.sliderValueToGet3Star - star2Value - star1Value;

        // Each band fills its segment in proportion and passes leftover score on; with max 1000,
        // fractions and slider values 0.3, 0.6 and 1.0, a score of 450 gives 0.3 + 0.15 + 0 =
        // 0.45.
        float progress1 = Mathf.Clamp01 (currentScore / star1ScoreValue) * star1Value;
        currentScore = Mathf.Max (currentScore - star1ScoreValue, 0f);

        float progress2 = Mathf.Clamp01 (currentScore / star2ScoreValue) * star2Value;
        currentScore = Mathf.Max (currentScore - star2ScoreValue, 0f);

        float progress3 = Mathf.Clamp01 (currentScore / star3ScoreValue) * star3Value;
        currentScore = Mathf.Max (currentScore - star3ScoreValue, 0f);

        // Score past the third band is dropped, so the value tops out at sliderValueToGet3Star.
        scorebar.value = progress1 + progress2 + progress3;
    }
}
