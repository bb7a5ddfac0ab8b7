using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {
	
	/// <summary>
	/// If true, the object is only deactivated once the Particle System is no longer alive; otherwise it is destroyed.
	/// </summary>
	public bool OnlyDeactivate;
	
	void OnEnable () {
		// Runs on every enable, so a deactivated object starts checking again when reactivated.
		StartCoroutine("CheckIfAlive");
	}
	
	IEnumerator CheckIfAlive (){

		while(true){
			yield return new WaitForSeconds(0.5f);
			// true also counts child particle systems.
			if(!GetComponent<ParticleSystem>().IsAlive(true)){
				if (OnlyDeactivate){
					this.gameObject.SetActive(false);
				}else{
					GameObject.Destroy(gameObject);
				}
				break;
			}
		}
	}
}
