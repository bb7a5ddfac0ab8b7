/*
 * Dresses each cheerleader once at start: it picks a hair index by the object's name, applies the
 * current outfit texture, and attaches pom-poms, hand particles and hand trails to both wrists.
 * The shadow is then detached and, each physics step, placed under the body's animated position.
 * It relies on PlayerManager renaming the clones to Main Player, Player 0 and Player 1 before
 * Start runs.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {
	[SerializeField]
	private GameObject[] hairs;
	[SerializeField]
	private Renderer bodyMeshRenderer;
	[SerializeField]
	private Transform bodyControl;
	[SerializeField]
	private Transform shadow;

	[SerializeField]
	private GameObject pomPomPrefab;
	[SerializeField]
	private GameObject handParticlesPrefab;
	[SerializeField]
	private GameObject handTrailPrefab;

	//these will be use to add pomPom, hand trails
	[SerializeField]
	private Transform leftWrist;
	[SerializeField]
	private Transform rightWrist;

	int myPlayerIndex;

	// Use this for initialization
	void Start () {
		SetHairAndDress();
		AddPomPom();
		AddHandParticles();
		AddHandTrail();
		//move the shadow outside
		shadow.transform.parent = null;
	}

	void SetHairAndDress(){
		// Three hair styles are in the pool by default; either purchase key widens it to four,
		// indexes 0 to 3.
		int[] playerIndexes  = { 0,1,2 };

		if(PlayerPrefs.HasKey("Players Purchased") || PlayerPrefs.HasKey("Mystery Purchased")){
			playerIndexes  = new int[4];
			
			for(int i=0;i<4;i++){
				playerIndexes[i] = i;
			}
		}

		if(name == "Main Player"){
			myPlayerIndex = Game.currentPlayerIndex;
		}
		else if(name == "Player 0"){
			int[] excludedIndexes  = { Game.currentPlayerIndex } ;//All these indexes should be unique

			myPlayerIndex = MyUtility.GetRandomNumber(playerIndexes,excludedIndexes);
		}
		else if(name == "Player 1"){
			// Player 1 excludes both the main player's index and the one Player 0 picked, so the
			// three styles differ when Player 0 has already chosen; with a pool of 0 to 2 that
			// leaves a single choice.
			int[] excludedIndexes  = { Game.currentPlayerIndex , PlayerManager.instance.player0.GetComponent<PlayerScript>().myPlayerIndex, } ;//All these indexes should be unique

			myPlayerIndex = MyUtility.GetRandomNumber(playerIndexes, excludedIndexes);
		}

		//set the dress material
		string path = "Outfits/" + Game.currentOutfitIndex.ToString();
		// The hair comes from the per-player index, but every cheerleader loads the same outfit
		// texture from Resources.
		hairs[myPlayerIndex].SetActive(true);
		Texture2D texture = Resources.Load(path) as Texture2D;
		bodyMeshRenderer.material.mainTexture = texture;
	}

	void AddHandTrail(){
		GameObject temp = (GameObject)GameObject.Instantiate(handTrailPrefab, Vector3.zero, Quaternion.identity);
		temp.transform.parent = leftWrist;
		temp.transform.localPosition = Vector3.zero;
		
		temp = (GameObject)GameObject.Instantiate(handTrailPrefab, Vector3.zero, Quaternion.identity);
		temp.transform.parent = rightWrist;
		temp.transform.localPosition = Vector3.zero;
	}

	void AddHandParticles(){
		GameObject temp = (GameObject)GameObject.Instantiate(handParticlesPrefab, Vector3.zero, Quaternion.identity);
		temp.transform.parent = leftWrist;
		temp.transform.localPosition = Vector3.zero;
		
		temp = (GameObject)GameObject.Instantiate(handParticlesPrefab, Vector3.zero, Quaternion.identity);
		temp.transform.parent = rightWrist;
		temp.transform.localPosition = Vector3.zero;
	}

	void AddPomPom(){
		GameObject temp = (GameObject)GameObject.Instantiate(pomPomPrefab, Vector3.zero, Quaternion.identity);
		temp.transform.parent = leftWrist;
		temp.transform.localPosition = new Vector3(0,0,0.05f);
		
		temp = (GameObject)GameObject.Instantiate(pomPomPrefab, Vector3.zero, Quaternion.identity);
		temp.transform.parent = rightWrist;
		temp.transform.localPosition = new Vector3(0,0,0.05f);
	}
	
	//move shadows with the body animation
	void FixedUpdate () {
		// Only x and z follow the body, with z one unit behind; y stays where the shadow was,
		// keeping it on the floor.
		shadow.position = new Vector3(bodyControl.position.x,shadow.position.y,bodyControl.position.z-1);//move it with fixed depth 
	}// end of Update()
}
