/*
 * Shows the stars won per stage. Each child "Stars i" gets sprite "Stars_" plus
 * Game.starsAwarded[i], so 2 stars gives "Stars_2"; starsAwarded needs at least one entry per
 * child.
 */
using UnityEngine;

public class StarsDisplayManager : MonoBehaviour 
{

	#region Data
	
	[SerializeField]
	private Transform starsContainer;
	private UISprite[] stars;
	
	#endregion
	
	#region MonoBehaviour functions
	
	// Use this for initialization
	void Start () 
	{
		int childCount = starsContainer.childCount;
		stars = new UISprite[childCount];
		for(int i = 0; i < childCount; i++)
		{
			stars[i] = starsContainer.FindChild("Stars " + i.ToString()).GetComponent<UISprite>();
			int starNumber = Game.starsAwarded[i];
			stars[i].spriteName = "Stars_" + starNumber.ToString();
			stars[i].MakePixelPerfect();
			stars[i].transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		}
	}
	#endregion

}
