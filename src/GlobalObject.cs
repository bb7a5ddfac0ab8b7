using UnityEngine;

/// <summary>
/// Persistent object, kept across scene loads.
/// </summary>
public class GlobalObject : MonoBehaviour
{
	public static GlobalObject instance;

	public string currentSceneName
	{
		get { return Application.loadedLevelName; }
	}

	private void Awake ()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void MoreGames ()
	{
		PSDKWrapper.Instance.ShowPopup(PSDKWrapper.kMoreAppsKey);
	}
}
