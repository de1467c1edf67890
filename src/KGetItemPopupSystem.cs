using UnityEngine;

/// <summary>
/// Shows what the player just received in the get-item popup, one line per item.
/// </summary>
public class KGetItemPopupSystem : KMonoSingletonGeneratable<KGetItemPopupSystem>
{
	/// <summary>
	/// Opens the popup if needed and queues the item; the window shows queued items one after
	/// another.
	/// </summary>
	public void AddGetItemInfo(int itemIndex, long count)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGetItem();
		KMonoSingletonGeneratable<KGUI>.Instance.GetItemWindow.AddGetItemInfo(itemIndex, (int)count);
	}
}
