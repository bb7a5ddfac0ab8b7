/*
 * Drives one selectable character tile. ApplySettings binds an index and shows the tile, and
 * Refresh derives the lock state from purchases and swaps the lock, star and mystery visuals. A
 * click either opens the store or, after a punch-scale and a half-second delay, hands the index to
 * PlayerSelectScreen.
 */
using UnityEngine;

public class PlayerItem : MonoBehaviour 
{
	#region Data
	
	[SerializeField]
	private bool isMystery;
	
	[SerializeField]
	private bool isLocked;
	
	public int itemIndex;
	
	[SerializeField]
	private GameObject lockImage;
	
	[SerializeField]
	private GameObject playerImage;
	
	[SerializeField]
	private GameObject mysteryImage;
	
	[SerializeField]
	private GameObject starSign;
	
	[SerializeField]
	private TweenScale playerTweenScale;
	#endregion
	
	#region MonoBehaviour functions
	
	#endregion
	
	#region Public functions
	
	public void ApplySettings(int index)
	{
		itemIndex = index;
		name = index.ToString();
		Refresh();
		gameObject.SetActive(true);
	}
	
	public void BringItForward()
	{
		// Zeroing the scale first makes the tween grow the tile from nothing each time the screen
		// regains focus.
		transform.localScale = Vector3.zero;
		playerTweenScale.ResetToBeginning();
		playerTweenScale.PlayForward();
	}

	public void Refresh()
	{
		// Index 0 keeps its serialized lock state. Any higher index locks, then unlocks if all
		// players are bought; index 3 also unlocks when the mystery item is bought.
		if(itemIndex > 0)
		{
			isLocked = true;
		}
		if(itemIndex == 3 && Game.IsMysteryPurchased())
		{
			isLocked = false;
		}
		if(Game.IsPlayersPurchased())
		{
			isLocked = false;
		}
		lockImage.SetActive(isLocked);
		starSign.SetActive(!isLocked);
		if(isMystery)
		{
			mysteryImage.SetActive(isLocked);
			playerImage.SetActive(!isLocked);
		}
	}
	
	#endregion
	
	#region Private functions
	
	public void OnPlayerClicked()
	{
		AudioManager.Play("SFX/select_cheerleader" + itemIndex.ToString(), 1.0f);
		if(isLocked)
		{
			ScreenHandler.instance.ShowStorePopup();
		}
		else
		{	
			iTween.Defaults.easeType = iTween.EaseType.linear;
			iTween.PunchScale(gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
			Invoke("OnPlayerSelected", 0.5f);
		}
	}
	
	private void OnPlayerSelected()
	{
		iTween.Stop(gameObject);
		PlayerSelectScreen.instance.OnPlayerSelected(itemIndex);
	}
	#endregion
}
