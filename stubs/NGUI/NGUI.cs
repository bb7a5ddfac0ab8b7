// Stand-in for the NGUI user-interface kit: widgets, buttons, panels, event delegates and NGUITools,
// with the members the game's scripts call. Nothing is drawn; a button's click runs its onClick list.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public int width = 100;
	public Color color = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UIPanel : MonoBehaviour
{
	/// <summary>The panel's size, set where the panel is made.</summary>
	public Vector2 viewSize;
	public Vector2 GetViewSize() { return viewSize; }
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { transform.localPosition = Vector3.zero; }
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

// A method on a script is kept as its target and name, so that a copied button calls the copy.
[Serializable]
public class EventDelegate
{
	public delegate void Callback();
	public MonoBehaviour target;
	public string methodName;
	Callback callback;

	public EventDelegate(Callback call)
	{
		target = call.Target as MonoBehaviour;
		if (target != null) methodName = call.Method.Name; else callback = call;
	}

	public void Execute()
	{
		if (callback != null) callback();
		else if (target) Engine.CallMethod(target, methodName);
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static GameObject GetRoot(GameObject go) { return go.transform.root.gameObject; }
}
