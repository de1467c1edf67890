/*
 * Window with no behaviour of its own beyond KWindow, followed by a rune index-and-count pair.
 */
using UnityEngine;

public class KCreditWindow : KWindow
{
    public KCreditWindow()
		: base()
	{ }

#region Public Method

#endregion

#region Event Handler

#endregion
}

class KRuneInfo
{
	public int m_index;
	public int m_count;
}
