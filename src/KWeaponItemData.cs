/// <summary>
/// ITEM_WEAPON row.
/// </summary>
public class KWeaponItemData : KItemData
{
	/// <summary>
	/// Adds weapon-only columns to the item fields inherited from KItemData, with no logic.
	/// </summary>
	public int m_weaponDamage;
	public float m_damageGapMin;
	public float m_damageGapMax;
	public int m_actionIndex;
	public float m_range;
	public float m_weaponSpeed;
}
