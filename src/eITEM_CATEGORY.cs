/// <summary>
/// Item categories, also the index of the category tabs (tab1 is WEAPON): WEAPON to CONSUMABLE
/// are tabs 1-4 and RUNE_ITEM is the fifth tab (KCubeWindow names it "4"). NONE is no category,
/// MAX the rune list view of the cube.
/// </summary>
public enum eITEM_CATEGORY
{
	NONE = -1,
	WEAPON,
	WEAR,
	ACCESSORY,
	CONSUMABLE,
	/// <summary>
	/// The last of the cube's item tabs, which KCubeWindow loops WEAPON to RELIC over; the same tab as
	/// CONSUMABLE.
	/// </summary>
	RELIC = CONSUMABLE,
	RUNE_ITEM,
	COSTUME,
	MAX,
}
