// Stand-in game server: an account's items (ids, equipped slots per preset, travel bag, warehouse, item book) and making new ones from the item tables.
using System.Collections.Generic;
using TypeDefine;

namespace Server
{
	/// <summary>
	/// Each item is kept as the W2Item the client is sent, under its own id. Where it is follows
	/// the client's reading of HS2C_GET_MY_ITEMS: m_equipSlot != 0 equipped (eITEM_SLOT + 1, in
	/// preset m_presetIndex), m_runeSlot != 0 a rune in a slot, m_inTravelBag == 1 in the bag,
	/// m_inItemBook == 1 in the item book, otherwise in the warehouse.
	/// </summary>
	public partial class AccountState
	{
		public Dictionary<ulong, W2Item>			m_items = new Dictionary<ulong, W2Item>();

		public W2Item FindItem(ulong itemId)
		{
			W2Item item;
			m_items.TryGetValue(itemId, out item);
			return item;
		}

		/// <summary>
		/// A new identified item of the table index (type and class from its item table), in
		/// the warehouse, with a new id; null if no item table has the index. origin is the
		/// item's base level (the floor it comes from).
		/// </summary>
		public W2Item CreateItem(uint itemIndex, int count, int origin)
		{
			ServerItemRow row = ServerTables.FindItem(itemIndex);
			if (row == null)
			{
				return null;
			}
			W2Item item = new W2Item();
			item.m_itemBase.m_itemId = m_server.NewItemId();
			item.m_itemBase.m_itemClass = (ushort)row.m_class;
			item.m_itemBase.m_itemType = (ushort)row.m_type;
			item.m_itemBase.m_itemIndex = itemIndex;
			item.m_itemBase.m_itemCount = count;
			item.m_itemBase.m_itemOrigen = origin;
			item.m_itemBase.m_isIdentifyed = 1;
			item.m_itemPerformance = ItemPerformance(item);
			m_items.Add(item.m_itemBase.m_itemId, item);
			return item;
		}

		public bool RemoveItem(ulong itemId)
		{
			return m_items.Remove(itemId);
		}
	}
}
