// Stand-in game server: host handlers for runes: combining rune letters into a rune, equipping and taking off runes, putting a rune word on an item.
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// The letters, in order, of a RUNECOMBINATIONTABLE word make its rune (the word's
		/// m_itemIndexLegend, the rune the rune book shows) in the warehouse. The first account to
		/// make a word is its finder.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_COMBINATION_RUNE)]
		private void OnCombinationRune(ref PacketReader reader)
		{
			PKT_C2HS_COMBINATION_RUNE pkt = new PKT_C2HS_COMBINATION_RUNE(ref reader);
			PKT_HS2C_COMBINATION_RUNE.Result result = PKT_HS2C_COMBINATION_RUNE.Result.SUCCESS;
			ulong itemId = 0;
			string[] word = null;
			ServerTable words = ServerTables.Get("RUNECOMBINATIONTABLE");
			if (!m_account.HasRuneLetters(pkt.m_runeIndexs))
			{
				result = PKT_HS2C_COMBINATION_RUNE.Result.NOT_HAVE_RUNE;
			}
			else if (m_account.FreeWarehouseSlots() <= 0)
			{
				result = PKT_HS2C_COMBINATION_RUNE.Result.NOT_HAVE_INVENTORY;
			}
			else if ((word = AccountState.FindRuneWord("RUNECOMBINATIONTABLE", pkt.m_runeIndexs)) == null
				|| ServerTables.FindItem((uint)words.GetInt(word, "m_itemIndexLegend")) == null)
			{
				result = PKT_HS2C_COMBINATION_RUNE.Result.NOT_FOUND_COMBINATION_TABLE;
			}
			else
			{
				List<W2RuneElementInfo> letters = m_account.TakeRuneLetters(pkt.m_runeIndexs);
				W2Item rune = m_account.CreateItem((uint)words.GetInt(word, "m_itemIndexLegend"), 1, 1);
				itemId = rune.m_itemBase.m_itemId;
				Push(HS_C_Protocol.HS2C_GET_ITEM_RUNES, new PKT_HS2C_GET_ITEM_RUNES(ref letters).Serialize);
				PushRuneItems(rune);

				RecordFinder(words.GetInt(word, "m_index"));
			}
			byte code = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_COMBINATION_RUNE, new PKT_HS2C_COMBINATION_RUNE(ref code, ref itemId).Serialize);
		}

		/// <summary>
		/// A rune from the warehouse goes into rune slot m_runeSlot (one of the bought slots,
		/// 1..m_runePageCount, the rune's own slot type); the slot must be empty and no rune of the
		/// same kind worn.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_EQUIP_RUNE_ITEM)]
		private void OnEquipRuneItem(ref PacketReader reader)
		{
			PKT_C2HS_EQUIP_RUNE_ITEM pkt = new PKT_C2HS_EQUIP_RUNE_ITEM(ref reader);
			PKT_HS2C_EQUIP_RUNE_ITEM.Result result = PKT_HS2C_EQUIP_RUNE_ITEM.Result.SUCCESS;
			W2Item rune = m_account.FindItem(pkt.m_runeItemID);
			ServerItemRow row = rune != null ? ServerTables.FindItem(rune.m_itemBase.m_itemIndex) : null;
			if (row == null || row.m_table != "ITEM_RUNE" || !AccountState.IsInWarehouse(rune)
				|| pkt.m_runeSlot < 1 || pkt.m_runeSlot > m_account.m_info.m_runePageCount
				|| ServerTables.Get("ITEM_RUNE").GetInt(row.m_row, "m_slotTypeIdx") != pkt.m_runeSlot)
			{
				result = PKT_HS2C_EQUIP_RUNE_ITEM.Result.UNKNOWN_ERROR;
			}
			else
			{
				foreach (W2Item worn in m_account.m_items.Values)
				{
					if (worn.m_runeSlot == 0)
					{
						continue;
					}
					if (worn.m_runeSlot == pkt.m_runeSlot)
					{
						result = PKT_HS2C_EQUIP_RUNE_ITEM.Result.NOT_EMPTY_SLOT;
					}
					else if (worn.m_itemBase.m_itemIndex == rune.m_itemBase.m_itemIndex && result == PKT_HS2C_EQUIP_RUNE_ITEM.Result.SUCCESS)
					{
						result = PKT_HS2C_EQUIP_RUNE_ITEM.Result.EXISTS_SAME_RUNE;
					}
				}
			}
			if (result == PKT_HS2C_EQUIP_RUNE_ITEM.Result.SUCCESS)
			{
				rune.m_runeSlot = (byte)pkt.m_runeSlot;
				PushRuneItems(rune);
			}
			byte code = (byte)result;
			ulong itemId = pkt.m_runeItemID;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_EQUIP_RUNE_ITEM, new PKT_HS2C_EQUIP_RUNE_ITEM(ref code, ref itemId).Serialize);
		}

		/// <summary>
		/// A worn rune goes back to the warehouse, which needs a free slot.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_UNEQUIP_RUNE_ITEM)]
		private void OnUnEquipRuneItem(ref PacketReader reader)
		{
			PKT_C2HS_UNEQUIP_RUNE_ITEM pkt = new PKT_C2HS_UNEQUIP_RUNE_ITEM(ref reader);
			PKT_HS2C_UNEQUIP_RUNE_ITEM.Result result = PKT_HS2C_UNEQUIP_RUNE_ITEM.Result.SUCCESS;
			W2Item rune = m_account.FindItem(pkt.m_runeItemID);
			if (rune == null || rune.m_runeSlot == 0 || m_account.FreeWarehouseSlots() <= 0)
			{
				result = PKT_HS2C_UNEQUIP_RUNE_ITEM.Result.UNKNOWN_ERROR;
			}
			else
			{
				rune.m_runeSlot = 0;
				PushRuneItems(rune);
			}
			byte code = (byte)result;
			ulong itemId = pkt.m_runeItemID;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_UNEQUIP_RUNE_ITEM, new PKT_HS2C_UNEQUIP_RUNE_ITEM(ref code, ref itemId).Serialize);
		}

		/// <summary>
		/// Puts a rune word on a warehouse weapon, armour or accessory: the letters, in order, must
		/// be a RUNEITEMCOMBINATIONTABLE word made for this item (m_itemIdx, at least
		/// m_itemLevelCondition). The letters are used up either way; a word that does not fit
		/// destroys the item, one that fits makes it ancient (and its first maker the word's finder).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_COMBINATION_RUNE_ITEM)]
		private void OnCombinationRuneItem(ref PacketReader reader)
		{
			PKT_C2HS_COMBINATION_RUNE_ITEM pkt = new PKT_C2HS_COMBINATION_RUNE_ITEM(ref reader);
			PKT_HS2C_COMBINATION_RUNE_ITEM.Result result = PKT_HS2C_COMBINATION_RUNE_ITEM.Result.SUCCESS;
			W2Item item = m_account.FindItem(pkt.m_itemId);
			ServerItemRow row = item != null ? ServerTables.FindItem(item.m_itemBase.m_itemIndex) : null;
			if (item == null || !AccountState.IsInWarehouse(item))
			{
				result = PKT_HS2C_COMBINATION_RUNE_ITEM.Result.NOT_HAVE_ITEM;
			}
			else if (row == null || (row.m_table != "ITEM_WEAPON" && row.m_table != "ITEM_ARMOR" && row.m_table != "ITEM_ACCESSORY"))
			{
				result = PKT_HS2C_COMBINATION_RUNE_ITEM.Result.ERROR_ITEM_TYPE;
			}
			else if (!m_account.HasRuneLetters(pkt.m_runeIndexs))
			{
				result = PKT_HS2C_COMBINATION_RUNE_ITEM.Result.NOT_HAVE_RUNE;
			}
			else
			{
				ServerTable words = ServerTables.Get("RUNEITEMCOMBINATIONTABLE");
				string[] word = AccountState.FindRuneWord("RUNEITEMCOMBINATIONTABLE", pkt.m_runeIndexs);
				List<W2RuneElementInfo> letters = m_account.TakeRuneLetters(pkt.m_runeIndexs);
				Push(HS_C_Protocol.HS2C_GET_ITEM_RUNES, new PKT_HS2C_GET_ITEM_RUNES(ref letters).Serialize);
				if (word == null || words.GetInt(word, "m_itemIdx") != (int)item.m_itemBase.m_itemIndex
					|| item.m_itemBase.m_itemOrigen + item.m_itemLevel < words.GetInt(word, "m_itemLevelCondition"))
				{
					result = PKT_HS2C_COMBINATION_RUNE_ITEM.Result.NOT_FOUND_COMBINATION_TABLE;
					m_account.RemoveItem(item.m_itemBase.m_itemId);
				}
				else
				{
					item.m_isAncient = 1;
					PushRuneItems(item);
					RecordFinder(words.GetInt(word, "m_index"));
				}
			}
			byte code = (byte)result;
			ulong itemId = pkt.m_itemId;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_COMBINATION_RUNE_ITEM, new PKT_HS2C_COMBINATION_RUNE_ITEM(ref code, ref itemId).Serialize);
		}

		/// <summary>
		/// The first maker of a word (of either rune word table; their indices do not overlap,
		/// since the client keeps one finder list) becomes its finder, which the books show.
		/// </summary>
		private void RecordFinder(int wordIndex)
		{
			ServerState state = m_server.State;
			if (!state.m_runeFinders.Exists(delegate (W2RuneFinderInfo f) { return f.m_buffIndex == wordIndex; }))
			{
				W2RuneFinderInfo finder = new W2RuneFinderInfo();
				finder.m_buffIndex = wordIndex;
				finder.m_nickName = m_account.m_info.m_name;
				state.m_runeFinders.Add(finder);
				List<W2RuneFinderInfo> finders = new List<W2RuneFinderInfo> { finder };
				Push(HS_C_Protocol.HS2C_GET_RUNE_FINDER_LIST, new PKT_HS2C_GET_RUNE_FINDER_LIST(ref finders).Serialize);
				ulong mailId = 0;
				Push(HS_C_Protocol.HS2C_NOTICE_FIRST_FINDED_RUNE, new PKT_HS2C_NOTICE_FIRST_FINDED_RUNE(ref wordIndex, ref mailId).Serialize);
			}
		}

		/// <summary>
		/// Sends the items as they now are (head 0); the client updates each where it now is.
		/// </summary>
		private void PushRuneItems(params W2Item[] items)
		{
			List<W2Item> list = new List<W2Item>(items);
			Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref list).Serialize);
		}
	}
}
