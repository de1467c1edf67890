using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Base of the KOption_{eOPTION_TYPE} classes, which KOptionGenerator creates by name. An option
/// keeps its table index and rolled values; each subclass overrides the hooks it needs:
/// Apply changes the item itself, ApplyAbility() adds to m_ability and ApplyAbility(KUnit) works on
/// the unit (buffs).
/// </summary>
public class KOption
{
	public int m_index;
	public List<ObscuredFloat> m_values = new List<ObscuredFloat>();

	public KUnitAbility m_ability;
	public KItem m_item;
	public KItemData m_itemData;

	/// <summary>
	/// Keeps the ability the option writes to and the item it belongs to.
	/// </summary>
	public virtual void Init(KUnitAbility ability, KItemData itemData, KItem item)
	{
		m_ability = ability;
		m_itemData = itemData;
		m_item = item;
	}

	public virtual void Apply()
	{
	}

	public virtual void ApplyAbility()
	{
	}

	public virtual void ApplyAbility(KUnit unit)
	{
	}
}
