/// <summary>
/// Holy window menus, in tab order (manu_tab1 is HOLY_ITEM_BOOK).
/// </summary>
public enum eHOLY_MENU
{
	HOLY_ITEM_BOOK,
	HOLY_QUEST,
	HOLY_PACKAGE,
}
