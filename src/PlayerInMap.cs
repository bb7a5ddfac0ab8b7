using UnityEngine;

public class PlayerInMap : MonoBehaviour 
{
	#region Data
	
	[SerializeField]
	private GameObject[] hairs;	
	
	[SerializeField]
	private Animation animationComponent;
	
	[SerializeField]
	private Renderer bodyMeshRenderer;
	
	#endregion
	#region MonoBehaviour functions
	
	/// <summary>
	/// The idle loop is set up here; OnEnable also runs before Start, so the outfit and first
	/// animation are applied twice on the first enable.
	/// </summary>
	void Start () 
	{
		animationComponent["idle"].wrapMode = WrapMode.Loop;
		animationComponent["idle"].speed = 0.8f;
		SetHairAndDress();
		PlayAnimation();
	}
	#endregion
	#region Private functions
	
	private void SetHairAndDress()
	{
		for(int i = 0; i  < hairs.Length; i++)
		{
			hairs[i].SetActive(false);
		}
		string textureName = "Outfits/" + Game.currentOutfitIndex.ToString();
		Texture2D textureToLoad = Resources.Load(textureName) as Texture2D;
		bodyMeshRenderer.material.mainTexture = textureToLoad;
		// currentPlayerIndex has to be a valid index into hairs; only that one hair object stays
		// visible.
		hairs[Game.currentPlayerIndex].SetActive(true);
	}
	
	private void PlayAnimation()
	{
		animationComponent.Play("fightfight");
		// Idle is queued once the cheer clip's length has passed, so the cheer plays once and then
		// idles.
		Invoke("PlayIdleAnimation", animationComponent["fightfight"].clip.length);
	}
	
	private void PlayIdleAnimation()
	{
		animationComponent.PlayQueued("idle");
	}
	
	// OnEnable is called when script comes into existance in heirarchy
	// With this script, unity needs some time before it can play animation of characters
	// , hence played on this function
	void OnEnable()
	{
		SetHairAndDress();
		PlayAnimation();
	}
	#endregion
}
