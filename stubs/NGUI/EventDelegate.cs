// Small working replacement for NGUI's EventDelegate: a callback kept in a list (UIButton.onClick, UIToggle.onChange, UIInput.onSubmit, UITweener.onFinished) and run in order.
using System.Collections.Generic;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	// Not copied by Instantiate (delegates never are): a copied list holds entries that do nothing.
	Callback m_callback;

	public EventDelegate()
	{
	}

	public EventDelegate(Callback call)
	{
		m_callback = call;
	}

	public bool isValid
	{
		get { return m_callback != null; }
	}

	public bool Execute()
	{
		if (m_callback == null)
			return false;
		m_callback();
		return true;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
			return m_callback == null;
		Callback call = obj as Callback;
		if (call != null)
			return call.Equals(m_callback);
		EventDelegate del = obj as EventDelegate;
		if (del != null)
			return Equals(del.m_callback, m_callback);
		return false;
	}

	public override int GetHashCode()
	{
		return m_callback != null ? m_callback.GetHashCode() : 0;
	}

	/// <summary>
	/// Appends the callback unless the list already holds it; returns its entry.
	/// </summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
			return null;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del != null && del.Equals(callback))
				return del;
		}
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}

	/// <summary>
	/// Runs every entry in order. A callback may change the list: an entry removed in its own
	/// callback does not make the next one skipped.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				if (i >= list.Count)
					break;
				if (list[i] != del)
					continue;
			}
			++i;
		}
	}
}
