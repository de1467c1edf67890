// Stand-in game server: host handler for registering an item in the item book (HOLY_ITEMS).
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// Registers a warehouse item in the first HOLY_ITEMS entry of its index not yet filled:
		/// the item moves into the book (m_inItemBook) and the entry is kept. A locked item is
		/// refused with LOCKED_ITEM.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_APLLY_ITEM_BOOK)]
		private void OnApplyItemBook(ref PacketReader reader)
		{
			PKT_C2HS_APLLY_ITEM_BOOK pkt = new PKT_C2HS_APLLY_ITEM_BOOK(ref reader);
			PKT_HS2C_APLLY_ITEM_BOOK.Result result = PKT_HS2C_APLLY_ITEM_BOOK.Result.UNKNOWN_ERROR;
			W2CollectedItemBookInfo entry = new W2CollectedItemBookInfo();
			W2Item item = m_account.FindItem(pkt.m_itemID);
			ServerTable book = ServerTables.Get("HOLY_ITEMS");
			if (item != null && item.m_isLocked != 0)
			{
				result = PKT_HS2C_APLLY_ITEM_BOOK.Result.LOCKED_ITEM;
			}
			else if (item != null && book != null && AccountState.IsInWarehouse(item) && item.m_itemBase.m_isIdentifyed != 0)
			{
				foreach (string[] row in book.m_rows)
				{
					int bookIndex = book.GetInt(row, "m_idx");
					if (book.GetInt(row, "m_itemIndex") == (int)item.m_itemBase.m_itemIndex
						&& !m_account.m_itemBook.Exists(delegate (W2CollectedItemBookInfo b) { return b.m_bookIndex == bookIndex; }))
					{
						entry.m_bookIndex = bookIndex;
						entry.m_itemID = item.m_itemBase.m_itemId;
						m_account.m_itemBook.Add(entry);
						item.m_inItemBook = 1;
						List<W2Item> items = new List<W2Item> { item };
						Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref items).Serialize);
						result = PKT_HS2C_APLLY_ITEM_BOOK.Result.SUCCESS;
						break;
					}
				}
			}
			byte code = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_APLLY_ITEM_BOOK, new PKT_HS2C_APLLY_ITEM_BOOK(ref code, ref entry).Serialize);
		}
	}
}
