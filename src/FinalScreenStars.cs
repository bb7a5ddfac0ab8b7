/*
 * Shows up to three result stars one after another, each popping in from zero scale with its
 * particles and a rising sound.
 */
using UnityEngine;
using System.Collections;

public class FinalScreenStars : MonoBehaviour {

	public static FinalScreenStars instance;
	public GameObject[] starImages;
	public ParticleEmitter[] starParticles;

	/// <summary>
	/// Awake hides the first three star images, so starImages needs at least three entries.
	/// </summary>
	void Awake () {
		instance = this;
		for (int i = 0; i < 3; i++) {
			starImages [i].SetActive (false);
		}
	}

	public IEnumerator AnimateStars (int count) {
		yield return new WaitForSeconds (1f);
		// After one second, a star appears every 0.6 seconds; for a count of 2 the coroutine ends
		// at 2.2 seconds, and count must not exceed either array's length.
		for (int i = 0; i < count; i++) {
			if (i == 0) {
                AudioManager.Play ("SFX/star_fill_up1", 1f);
            }
            if (i == 1) {
                AudioManager.Play ("SFX/star_fill_up2", 1f);
            }
            if (i == 2) {
                AudioManager.Play ("SFX/star_fill_up3", 1f);
            }
            starImages [i].SetActive (true);
			iTween.ScaleFrom (starImages [i], Vector3.zero, .4f);
			starParticles [i].emit = true;
			yield return new WaitForSeconds (.6f);
		}
	}
}
