/// <summary>
/// Cube window menus, in tab order (manu_tab1 is ITEM_MIX).
/// </summary>
public enum eCUBE_MANU
{
	ITEM_MIX,
	RUNE_ITEM_MIX,
	RUNE_ITEM_BOOK,
}
