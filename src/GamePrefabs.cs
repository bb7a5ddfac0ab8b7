/*
 * Exposes a spark particle prefab, assigned in the scene, through a static instance set in Awake.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour
{
	public static GamePrefabs instance;

	public GameObject oneShotSparkParticle;

	private void Awake ()
	{
		instance = this;
	}
}
