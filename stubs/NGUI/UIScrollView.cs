// Small working replacement for NGUI's UIScrollView: a scrollable area; nothing drags it here, so it always stays at its start.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// Moves the contents back to the start. With no dragging here they never left it, so there
	/// is nothing to move.
	/// </summary>
	public void ResetPosition()
	{
	}
}
