/// <summary>
/// Fixed item indexes.
/// </summary>
public class KItemInfo
{
	public enum eBASIC
	{
		GOLD_900002 = 900002,	// gold, the item index the get-item popup shows for money
	}
}
