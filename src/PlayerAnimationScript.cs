using UnityEngine;
using System.Collections;

public class PlayerAnimationScript : MonoBehaviour {
	public static PlayerAnimationScript instance;
	public Animation animationComponent;
	[SerializeField]
	private string[] clipNames;//store the name of animations

	//private
	float defaultAnimationSpeed = 0.8f;//play animation this much speed

	//called just before object gets created
	void Awake(){
		instance = this;
	}

	//called just before object gets created
	void Start () {
		//setup animations
		//Setup idle animation
		animationComponent["idle"].wrapMode = WrapMode.Loop;
		animationComponent["idle"].speed = defaultAnimationSpeed;

		// Starts at 1, so clipNames[0] is left on its default layer and speed; every later clip
		// goes on layer 3 so it plays over idle instead of replacing it.
		for(int i=1;i<clipNames.Length;i++) {
			animationComponent[clipNames[i]].layer = 3;
			animationComponent[clipNames[i]].speed = defaultAnimationSpeed;
		}

		//duration of toss animations is 1.75 seconds, to match it with audio
		animationComponent["toss1"].speed = 0.72f;
		animationComponent["pick"].speed = 0.72f;
		animationComponent["finishedhandraise"].speed = 0.6f;

		//finally, play start idle animation
		StartCoroutine(PlayStartIdleAnimation());
	}

	/// <summary>
	/// The short delay lets the other dancers finish Start before the opening idle plays.
	/// </summary>
	IEnumerator PlayStartIdleAnimation(){
		yield return new WaitForSeconds(0.2f);
		animationComponent.Play("startidle");
	}

	void PlayAnimation(string animationName){
		animationComponent.Play(animationName);
	}
}
