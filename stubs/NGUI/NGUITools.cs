// Small working replacement for NGUI's NGUITools: Destroy (un-parents a GameObject first), DestroyChildren and SetActive.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Destroys the object at the end of the frame. A GameObject leaves its parent at once, so its
	/// siblings (and a grid's Reposition) no longer see it.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if (obj == null)
			return;
		GameObject go = obj as GameObject;
		if (go != null)
			go.transform.parent = null;
		Object.Destroy(obj);
	}

	/// <summary>
	/// Detaches every child at once and destroys it at the end of the frame.
	/// </summary>
	public static void DestroyChildren(Transform t)
	{
		if (t == null)
			return;
		while (t.childCount > 0)
		{
			Transform child = t.GetChild(0);
			child.parent = null;
			Object.Destroy(child.gameObject);
		}
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
			go.SetActive(state);
	}
}
