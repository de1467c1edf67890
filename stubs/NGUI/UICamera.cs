// Small working replacement for NGUI's UICamera (with the game's block list): the current touch, the selected object, and the messages a click sends (SendClick).
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
	/// <summary>
	/// One touch (or the mouse): the object under it and the one it pressed.
	/// </summary>
	public class MouseOrTouch
	{
		public GameObject current;
		public GameObject pressed;
	}

	/// <summary>
	/// Id of the touch being handled: -1 the left mouse button, -2 right, -3 middle, 0 and up a
	/// finger; -100 while no event is being handled.
	/// </summary>
	public static int currentTouchID = -100;

	/// <summary>
	/// The touch being handled, null while no event is being handled.
	/// </summary>
	public static MouseOrTouch currentTouch;

	/// <summary>
	/// While true no object gets any event.
	/// </summary>
	public static bool ignoreAllEvents;

	static GameObject ms_selectedObject;

	// The game's addition: objects that get no events until removed or the list is cleared.
	static List<GameObject> ms_notiBlockObjs = new List<GameObject>();

	/// <summary>
	/// The selected object (an input being typed in, the last object pressed). Changing it sends
	/// OnSelect(false) to the old object and OnSelect(true) to the new one.
	/// </summary>
	public static GameObject selectedObject
	{
		get
		{
			if (ms_selectedObject == null)
				ms_selectedObject = null;
			return ms_selectedObject;
		}
		set
		{
			if (ms_selectedObject == value)
				return;
			GameObject old = ms_selectedObject;
			ms_selectedObject = null;
			if (old != null)
				Notify(old, "OnSelect", false);
			ms_selectedObject = value;
			if (value != null)
				Notify(value, "OnSelect", true);
		}
	}

	public static void AddNotiBlockObj(GameObject go)
	{
		if (go != null && !ms_notiBlockObjs.Contains(go))
			ms_notiBlockObjs.Add(go);
	}

	public static void RemoveNotiBlockObj(GameObject go)
	{
		ms_notiBlockObjs.Remove(go);
	}

	public static void ClearNotiBlockObj()
	{
		ms_notiBlockObjs.Clear();
	}

	/// <summary>
	/// Sends the message to the object's scripts (Unity's SendMessage, no receiver required).
	/// Nothing is sent to an inactive or blocked object, or while ignoreAllEvents is set.
	/// </summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy || ignoreAllEvents || ms_notiBlockObjs.Contains(go))
			return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// What NGUI does when a finger taps the object: with the touch current, OnPress(true), the
	/// object becomes selectedObject, OnPress(false), then OnClick (UIEventListener.onClick,
	/// UIButton.onClick, UIToggle...). Returns false and sends nothing when the object would not be
	/// hit: inactive, blocked, ignoreAllEvents, a disabled collider or a disabled button.
	/// </summary>
	public static bool SendClick(GameObject go)
	{
		if (go == null || !go.activeInHierarchy || ignoreAllEvents || ms_notiBlockObjs.Contains(go))
			return false;
		foreach (Collider col in go.GetComponents<Collider>())
		{
			if (!col.enabled)
				return false;
		}
		foreach (UIButton btn in go.GetComponents<UIButton>())
		{
			if (!btn.isEnabled)
				return false;
		}

		MouseOrTouch touch = new MouseOrTouch();
		touch.current = go;
		touch.pressed = go;
		currentTouch = touch;
		currentTouchID = 0;
		try
		{
			Notify(go, "OnPress", true);
			selectedObject = go;
			Notify(go, "OnPress", false);
			Notify(go, "OnClick", null);
		}
		finally
		{
			currentTouch = null;
			currentTouchID = -100;
		}
		return true;
	}
}
