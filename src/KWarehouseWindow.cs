using UnityEngine;

/// <summary>
/// The warehouse screen ("gui/root warehouse"); it is pushed and closed like any window and adds
/// nothing to KWindow.
/// </summary>
public class KWarehouseWindow : KWindow
{
	public KWarehouseWindow() : base()
	{
	}
}
