/// <summary>
/// ITEM_RUNEALPHABET row: a consumable rune letter, filed with the consumables.
/// </summary>
public class KRuneAlphabetItemData : KConsumableItemData
{
	public string m_combinationName;
}
