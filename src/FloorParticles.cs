/*
 * Makes three floor particle effects in three colors. The scene instance takes colors[0], and two
 * clones parented here at the local origin take colors[1] and colors[2], so colors needs at least
 * three entries. Each tint is also applied to the particle system under the first child.
 */
using UnityEngine;

public class FloorParticles : MonoBehaviour {

    [SerializeField]
    GameObject floorParticle;
    [SerializeField]
    Color[] colors;

	// Use this for initialization
	void Start () {

        floorParticle.GetComponent<ParticleSystem>().startColor = colors[0];
        floorParticle.transform.GetChild(0).GetComponentInChildren<ParticleSystem>().startColor = colors[0];
        for (int i = 1; i < 3; i++)
        {
            GameObject particleSystem = (GameObject)Instantiate(floorParticle, Vector3.zero, Quaternion.identity);
            particleSystem.transform.parent = transform;
            particleSystem.transform.localPosition = Vector3.zero;
         
            particleSystem.GetComponent<ParticleSystem>().startColor = colors[i];
            particleSystem.transform.GetChild(0).GetComponentInChildren<ParticleSystem>().startColor = colors[i];
        }
	}
}
