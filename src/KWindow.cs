using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every window script. KGUI adds the script to a cloned prefab and then calls Init,
/// SetBlockNotify(false), UpdateWindow and Complete (AddWindow for main windows, PushWindow for the
/// popup stack); Release runs when KGUI removes or pops the window, just before the object is
/// destroyed. A plain KWindow is used as it is for message boxes and hint popups.
/// </summary>
public class KWindow : MonoBehaviour
{
	/// <summary>
	/// Cancel action of a message box. KGUI runs it with a null sender when Escape pops this window.
	/// </summary>
	public UIEventListener.VoidDelegate DoClose;

	/// <summary>
	/// Set by whoever opens the window; the window runs it when its job is done.
	/// </summary>
	public System.Action DoCallback;

	/// <summary>
	/// Colliders SetBlockNotify(true) turned off.
	/// </summary>
	List<Collider> m_blockedColliders = new List<Collider>();

	/// <summary>
	/// Wires a child named "btn_close", when the prefab has one, to OnClickClose. Subclasses find
	/// their own children after calling this.
	/// </summary>
	public virtual bool Init()
	{
		GameObject goClose = KUtil.FindGameObjectByName(gameObject, "btn_close", true);
		if (null != goClose)
		{
			UIEventListener.Get(goClose).onClick += OnClickClose;
		}
		return true;
	}

	/// <summary>
	/// Refreshes what the window shows. KGUI also calls it when the window comes back on top.
	/// </summary>
	public virtual void UpdateWindow()
	{
	}

	/// <summary>
	/// Runs once after the first UpdateWindow.
	/// </summary>
	public virtual void Complete()
	{
	}

	/// <summary>
	/// Runs just before KGUI destroys the window.
	/// </summary>
	public virtual void Release()
	{
	}

	/// <summary>
	/// Blocking turns off every enabled collider under the window, so its buttons take no touches;
	/// freeing turns back on only those, so buttons the window disabled itself stay disabled.
	/// </summary>
	public virtual void SetBlockNotify(bool block)
	{
		if (block)
		{
			Collider[] colliders = gameObject.GetComponentsInChildren<Collider>(true);
			for (int i = 0; i < colliders.Length; ++i)
			{
				if (colliders[i].enabled)
				{
					colliders[i].enabled = false;
					m_blockedColliders.Add(colliders[i]);
				}
			}
		}
		else
		{
			for (int i = 0; i < m_blockedColliders.Count; ++i)
			{
				if (m_blockedColliders[i])
				{
					m_blockedColliders[i].enabled = true;
				}
			}
			m_blockedColliders.Clear();
		}
	}

	public virtual void OnClickClose(GameObject go)
	{
		Close();
	}

	/// <summary>
	/// Asks KGUI to take this window away: popped when it is on the popup stack, otherwise removed
	/// from the main windows.
	/// </summary>
	public virtual void Close()
	{
		KGUI gui = KMonoSingletonGeneratable<KGUI>.Instance;

		if (gui.IsCreatedWindow(GetType()))
		{
			gui.PopWindow(this);
		}
		else
		{
			gui.RemoveWindow(this);
		}
	}
}
