// Stand-in game server: host handlers for the hero's items: equip, unequip, sell, extract, identify, lock, random boxes, refine, mastery, bag to warehouse, item quest, cube, boasting.
using System;
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// The random boxes (enigmatic symbols) KCharacterWindow opens, and the ITEM_RANDOMBOX
		/// count column each one draws from (m_count1..6).
		/// </summary>
		internal static readonly uint[]		ms_randomBoxes = { 8, 27, 28, 29, 910001, 910002, 910003, 910004 };
		private static readonly int[]		ms_randomBoxCountColumns = { 1, 2, 3, 4, 5, 5, 6, 6 };

		/// <summary>
		/// The account's currencies now (head-0 CURRENT_MONEY).
		/// </summary>
		public void PushCurrentMoney()
		{
			int cash = m_account.m_info.m_cash;
			long gold = m_account.m_info.m_gold;
			int mileage = m_account.m_info.m_mileageRemainCount;
			int honor = m_account.m_info.m_honorPoint;
			Push(HS_C_Protocol.HS2C_CURRENT_MONEY, new PKT_HS2C_CURRENT_MONEY(ref cash, ref gold, ref mileage, ref honor).Serialize);
		}

		/// <summary>
		/// These items as they are now (head-0 GET_MY_ITEMS: the client updates each by id, or
		/// adds it).
		/// </summary>
		public void PushChangedItems(IEnumerable<W2Item> items)
		{
			List<W2Item> list = new List<W2Item>();
			foreach (W2Item item in items)
			{
				if (item != null && m_account.m_items.ContainsKey(item.m_itemBase.m_itemId))
				{
					list.Add(item);
				}
			}
			if (list.Count > 0)
			{
				Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref list).Serialize);
			}
		}

		/// <summary>
		/// The hero as it is now (head-0 GET_MY_HERO_INFO).
		/// </summary>
		public void PushHeroInfo()
		{
			HeroInfo hero = m_account.m_hero;
			Push(HS_C_Protocol.HS2C_GET_MY_HERO_INFO, new PKT_HS2C_GET_MY_HERO_INFO(ref hero).Serialize);
		}

		/// <summary>
		/// Puts a warehouse item into the slot its table names (m_slot + 1) of preset
		/// presetIndex; the item there goes back to the warehouse. Refused for an item that is
		/// not in the warehouse, not identified, not gear, above the hero's level, or for a slot
		/// or preset the hero does not have.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_EQUIP_ITEM)]
		private void OnEquipItem(ref PacketReader reader)
		{
			PKT_C2HS_EQUIP_ITEM pkt = new PKT_C2HS_EQUIP_ITEM(ref reader);
			W2Item item = m_account.FindItem(pkt.m_itemId);
			ServerItemRow row = item != null ? ServerTables.FindItem(item.m_itemBase.m_itemIndex) : null;
			W2Item displaced = null;
			byte result = (byte)PKT_HS2C_EQUIP_ITEM.Result.UNKNOWN_ERROR;
			if (row != null && AccountState.IsInWarehouse(item) && item.m_itemBase.m_isIdentifyed == 1 && AccountState.IsGear(item)
				&& pkt.m_presetIndex >= 1 && pkt.m_presetIndex <= m_account.m_hero.m_presetCount
				&& pkt.m_equipSlot == (int)(eITEM_SLOT)Enum.Parse(typeof(eITEM_SLOT), ServerTables.Get(row.m_table).Get(row.m_row, "m_slot")) + 1
				&& m_account.m_hero.m_heroLevel >= ServerTables.Get(row.m_table).GetInt(row.m_row, "m_requireLevel"))
			{
				foreach (W2Item other in m_account.m_items.Values)
				{
					if (other.m_presetIndex == pkt.m_presetIndex && other.m_equipSlot == pkt.m_equipSlot)
					{
						displaced = other;
					}
				}
				if (displaced != null)
				{
					displaced.m_presetIndex = 0;
					displaced.m_equipSlot = 0;
				}
				item.m_presetIndex = (byte)pkt.m_presetIndex;
				item.m_equipSlot = (byte)pkt.m_equipSlot;
				result = (byte)PKT_HS2C_EQUIP_ITEM.Result.SUCCESS;
			}
			W2Item equipItem = item ?? new W2Item();
			W2Item storageItem = displaced ?? new W2Item();
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_EQUIP_ITEM, new PKT_HS2C_EQUIP_ITEM(ref result, ref equipItem, ref storageItem).Serialize);
		}

		/// <summary>
		/// Takes an equipped item off into the warehouse: NOT_HAVE_STORAGE when the warehouse is
		/// full.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_UNEQUIP_ITEM)]
		private void OnUnequipItem(ref PacketReader reader)
		{
			PKT_C2HS_UNEQUIP_ITEM pkt = new PKT_C2HS_UNEQUIP_ITEM(ref reader);
			W2Item item = m_account.FindItem(pkt.m_itemId);
			byte result = (byte)PKT_HS2C_UNEQUIP_ITEM.Result.UNKNOWN_ERROR;
			if (item != null && item.m_equipSlot != 0)
			{
				if (m_account.FreeWarehouseSlots() <= 0)
				{
					result = (byte)PKT_HS2C_UNEQUIP_ITEM.Result.NOT_HAVE_STORAGE;
				}
				else
				{
					item.m_equipSlot = 0;
					item.m_presetIndex = 0;
					result = (byte)PKT_HS2C_UNEQUIP_ITEM.Result.SUCCESS;
				}
			}
			ulong itemId = pkt.m_itemId;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_UNEQUIP_ITEM, new PKT_HS2C_UNEQUIP_ITEM(ref result, ref itemId).Serialize);
		}

		/// <summary>
		/// The items of a sell or extract request, or null when one is unknown, equipped or a rune
		/// in a slot (locked is told apart by the caller).
		/// </summary>
		private List<W2Item> ItemsToGiveUp(List<ulong> itemIds)
		{
			List<W2Item> items = new List<W2Item>();
			for (int i = 0; i < itemIds.Count; ++i)
			{
				W2Item item = m_account.FindItem(itemIds[i]);
				if (item == null || item.m_equipSlot != 0 || item.m_runeSlot != 0 || item.m_inItemBook != 0 || items.Contains(item))
				{
					return null;
				}
				items.Add(item);
			}
			return items.Count > 0 ? items : null;
		}

		/// <summary>
		/// Sells warehouse or bag items for their price in gold (AccountState.SellPrice); the whole
		/// request is refused with EXITS_LOCKED_ITEM when one of them is locked.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_SELL_ITEM)]
		private void OnSellItem(ref PacketReader reader)
		{
			PKT_C2HS_SELL_ITEM pkt = new PKT_C2HS_SELL_ITEM(ref reader);
			List<W2Item> items = ItemsToGiveUp(pkt.m_itemIds);
			byte result = (byte)PKT_HS2C_SELL_ITEM.Result.UNKNOWN_ERROR;
			int gold = 0;
			List<ulong> sold = new List<ulong>();
			if (items != null && items.Exists(delegate (W2Item item) { return item.m_isLocked != 0; }))
			{
				result = (byte)PKT_HS2C_SELL_ITEM.Result.EXITS_LOCKED_ITEM;
			}
			else if (items != null)
			{
				for (int i = 0; i < items.Count; ++i)
				{
					gold += AccountState.SellPrice(items[i]);
					sold.Add(items[i].m_itemBase.m_itemId);
					m_account.RemoveItem(items[i].m_itemBase.m_itemId);
				}
				m_account.m_info.m_gold += gold;
				PushCurrentMoney();
				result = (byte)PKT_HS2C_SELL_ITEM.Result.SUCCESS;
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_SELL_ITEM, new PKT_HS2C_SELL_ITEM(ref result, ref gold, ref sold).Serialize);
		}

		/// <summary>
		/// Breaks gear down into refine stones (AccountState.ExtractStones each); consumables and
		/// runes cannot be extracted, locked items refuse the request.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_DECOMPOSITION_ITEM)]
		private void OnDecompositionItem(ref PacketReader reader)
		{
			PKT_C2HS_DECOMPOSITION_ITEM pkt = new PKT_C2HS_DECOMPOSITION_ITEM(ref reader);
			List<W2Item> items = ItemsToGiveUp(pkt.m_itemIds);
			byte result = (byte)PKT_HS2C_DECOMPOSITION_ITEM.Result.UNKNOWN_ERROR;
			List<ulong> extracted = new List<ulong>();
			List<W2Item> gained = new List<W2Item>();
			if (items != null && items.Exists(delegate (W2Item item) { return item.m_isLocked != 0; }))
			{
				result = (byte)PKT_HS2C_DECOMPOSITION_ITEM.Result.EXITS_LOCKED_ITEM;
			}
			else if (items != null && items.TrueForAll(AccountState.IsGear))
			{
				int stones = 0;
				for (int i = 0; i < items.Count; ++i)
				{
					stones += AccountState.ExtractStones(items[i]);
					extracted.Add(items[i].m_itemBase.m_itemId);
					m_account.RemoveItem(items[i].m_itemBase.m_itemId);
				}
				W2Item stack = m_account.AddToStack(AccountState.RefineStoneIndex, stones, null);
				PushChangedItems(new W2Item[] { stack });
				W2Item got = new W2Item();
				got.m_itemBase.m_itemIndex = AccountState.RefineStoneIndex;
				got.m_itemBase.m_itemCount = stones;
				got.m_itemBase.m_itemType = stack.m_itemBase.m_itemType;
				got.m_itemBase.m_isIdentifyed = 1;
				gained.Add(got);
				result = (byte)PKT_HS2C_DECOMPOSITION_ITEM.Result.SUCCESS;
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_DECOMPOSITION_ITEM, new PKT_HS2C_DECOMPOSITION_ITEM(ref result, ref extracted, ref gained).Serialize);
		}

		/// <summary>
		/// Identifies unidentified warehouse gear, one identify scroll each (free with the
		/// IDENTITYITEM package): the item gets its options rolled. NOT_HAVE_SCROLL when the
		/// scrolls do not cover them all.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_IDENTIFY_ITEM)]
		private void OnIdentifyItem(ref PacketReader reader)
		{
			PKT_C2HS_IDENTIFY_ITEM pkt = new PKT_C2HS_IDENTIFY_ITEM(ref reader);
			List<W2Item> items = new List<W2Item>();
			bool known = pkt.m_itemIdS.Count > 0;
			for (int i = 0; i < pkt.m_itemIdS.Count && known; ++i)
			{
				W2Item item = m_account.FindItem(pkt.m_itemIdS[i]);
				known = item != null && item.m_itemBase.m_isIdentifyed == 0 && AccountState.IsGear(item) && !items.Contains(item);
				items.Add(item);
			}
			bool free = m_account.m_packages.Exists(delegate (W2PackageInfo package) { return package.m_packageIndex == AccountState.IdentifyPackageIndex; });
			byte result = (byte)PKT_HS2C_IDENTIFY_ITEM.Result.UNKNOWN_ERROR;
			List<ulong> identified = new List<ulong>();
			if (known && !free && m_account.StackCount(AccountState.IdentifyScrollIndex) < items.Count)
			{
				result = (byte)PKT_HS2C_IDENTIFY_ITEM.Result.NOT_HAVE_SCROLL;
			}
			else if (known)
			{
				if (!free)
				{
					m_account.TakeFromStack(AccountState.IdentifyScrollIndex, items.Count, true);
				}
				for (int i = 0; i < items.Count; ++i)
				{
					items[i].m_itemBase.m_isIdentifyed = 1;
					m_account.RollOptions(items[i]);
					identified.Add(items[i].m_itemBase.m_itemId);
				}
				PushChangedItems(items);
				result = (byte)PKT_HS2C_IDENTIFY_ITEM.Result.SUCCESS;
			}
			int scrollCount = m_account.StackCount(AccountState.IdentifyScrollIndex);
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_IDENTIFY_ITEM, new PKT_HS2C_IDENTIFY_ITEM(ref result, ref identified, ref scrollCount).Serialize);
		}

		/// <summary>
		/// Locks (state 1) or unlocks (0) an item; ALREADY_STATE when it already is.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_CHANGE_STATE_ITEM_LOCK)]
		private void OnChangeStateItemLock(ref PacketReader reader)
		{
			PKT_C2HS_CHANGE_STATE_ITEM_LOCK pkt = new PKT_C2HS_CHANGE_STATE_ITEM_LOCK(ref reader);
			W2Item item = m_account.FindItem(pkt.m_itemId);
			byte result = (byte)PKT_HS2C_CHANGE_STATE_ITEM_LOCK.Result.UNKNOWN_ERROR;
			if (item != null && (pkt.m_state == 0 || pkt.m_state == 1))
			{
				if (item.m_isLocked == pkt.m_state)
				{
					result = (byte)PKT_HS2C_CHANGE_STATE_ITEM_LOCK.Result.ALREADY_STATE;
				}
				else
				{
					item.m_isLocked = (byte)pkt.m_state;
					result = (byte)PKT_HS2C_CHANGE_STATE_ITEM_LOCK.Result.SUCCESS;
				}
			}
			ulong itemId = pkt.m_itemId;
			int state = item != null ? item.m_isLocked : 0;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_CHANGE_STATE_ITEM_LOCK, new PKT_HS2C_CHANGE_STATE_ITEM_LOCK(ref result, ref itemId, ref state).Serialize);
		}

		/// <summary>
		/// Opens random boxes, one per id: each draws an ITEM_RANDOMBOX row by a roll in 0..99
		/// (m_min..m_max) and one of the counts of the box's column, as
		/// KDataManager.GetRandomBoxItemData does. Gold and diamonds go to the purse, anything
		/// else onto its warehouse stack.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_OPEN_RANDOM_BOX)]
		private void OnOpenRandomBox(ref PacketReader reader)
		{
			PKT_C2HS_OPEN_RANDOM_BOX pkt = new PKT_C2HS_OPEN_RANDOM_BOX(ref reader);
			ServerTable table = ServerTables.Get("ITEM_RANDOMBOX");
			byte result = (byte)PKT_HS2C_OPEN_RANDOM_BOX.Result.UNKNOWN_ERROR;
			List<W2Item> boxes = new List<W2Item>();
			bool known = table != null && pkt.m_itemIds.Count > 0;
			for (int i = 0; i < pkt.m_itemIds.Count && known; ++i)
			{
				W2Item box = m_account.FindItem(pkt.m_itemIds[i]);
				known = box != null && AccountState.IsInWarehouse(box) && Array.IndexOf(ms_randomBoxes, box.m_itemBase.m_itemIndex) >= 0 && !boxes.Contains(box);
				boxes.Add(box);
			}
			if (known)
			{
				List<W2RandomBoxResultWraper> opened = new List<W2RandomBoxResultWraper>();
				List<W2Item> changed = new List<W2Item>();
				bool used = false;
				for (int i = 0; i < boxes.Count; ++i)
				{
					W2Item box = boxes[i];
					int column = ms_randomBoxCountColumns[Array.IndexOf(ms_randomBoxes, box.m_itemBase.m_itemIndex)];
					int roll = m_server.State.m_itemRandom.Next(0, 100);
					string[] drawn = table.m_rows.Find(delegate (string[] r) { return roll >= table.GetInt(r, "m_min") && roll <= table.GetInt(r, "m_max"); });
					W2RandomBoxResultWraper draw = new W2RandomBoxResultWraper();
					draw.m_boxId = box.m_itemBase.m_itemId;
					if (drawn != null)
					{
						uint index = (uint)table.GetInt(drawn, "m_itemIndex");
						int count = table.GetInt(drawn, "m_count" + column);
						ServerItemRow row = ServerTables.FindItem(index);
						draw.m_item.m_itemIndex = index;
						draw.m_item.m_itemCount = count;
						draw.m_item.m_itemClass = (ushort)(row != null ? row.m_class : eITEM_CLASS.NORMAL);
						draw.m_item.m_itemType = (ushort)(row != null ? row.m_type : eITEM_TYPE.CONSUMABLE);
						draw.m_item.m_isIdentifyed = 1;
						if (index == AccountState.GoldIndex)
						{
							m_account.m_info.m_gold += count;
						}
						else if (index == AccountState.DiamondIndex)
						{
							m_account.m_info.m_cash += count;
						}
						else if (row != null)
						{
							changed.Add(m_account.AddToStack(index, count, changed));
						}
					}
					opened.Add(draw);
					box.m_itemBase.m_itemCount -= 1;
					if (box.m_itemBase.m_itemCount <= 0)
					{
						m_account.RemoveItem(box.m_itemBase.m_itemId);
					}
					else
					{
						changed.Add(box);
					}
					used = true;
				}
				Push(HS_C_Protocol.HS2C_OPEN_RANDOM_BOX_ITEM_LIST, new PKT_HS2C_OPEN_RANDOM_BOX_ITEM_LIST(ref opened).Serialize);
				PushChangedItems(changed);
				PushCurrentMoney();
				result = used ? (byte)PKT_HS2C_OPEN_RANDOM_BOX.Result.SUCCESS : result;
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_OPEN_RANDOM_BOX, new PKT_HS2C_OPEN_RANDOM_BOX(ref result).Serialize);
		}

		/// <summary>
		/// The level cap of refining: the item's m_maxEnchantLevel, or the hero's top floor when
		/// the table gives 0 (KRefineWindow's m_maxLevel).
		/// </summary>
		private int RefineCap(W2Item item)
		{
			ServerItemRow row = ServerTables.FindItem(item.m_itemBase.m_itemIndex);
			int cap = row != null ? ServerTables.Get(row.m_table).GetInt(row.m_row, "m_maxEnchantLevel") : 0;
			return cap != 0 ? cap : m_account.m_hero.m_worldInfo.m_topFloor;
		}

		/// <summary>
		/// Refines an item refineCount levels (-1: as many as the cap and the payment allow),
		/// paying each step either the gold of the level's refine price or one refine stone. A
		/// count that cannot be paid in full or passes the cap is refused.
		/// </summary>
		private void Refine(uint taskId, ulong itemId, int refineCount, bool stones)
		{
			W2Item item = m_account.FindItem(itemId);
			byte result = (byte)PKT_HS2C_REFINE_ITEM.Result.UNKNOWN_ERROR;
			if (item != null && AccountState.IsGear(item) && item.m_itemBase.m_isIdentifyed == 1 && item.m_inTravelBag == 0 && (refineCount > 0 || refineCount == -1))
			{
				int cap = RefineCap(item);
				int level = AccountState.ItemLevel(item);
				long gold = 0;
				int steps = 0;
				int haveStones = m_account.StackCount(AccountState.RefineStoneIndex);
				while ((refineCount == -1 || steps < refineCount) && level + steps < cap)
				{
					long price = stones ? 0 : AccountState.RefinePrice(level + steps);
					if (stones ? haveStones < steps + 1 : m_account.m_info.m_gold < gold + price)
					{
						break;
					}
					gold += price;
					++steps;
				}
				if (steps > 0 && (refineCount == -1 || steps == refineCount))
				{
					item.m_itemLevel += steps;
					item.m_itemPerformance = AccountState.ItemPerformance(item);
					if (stones)
					{
						m_account.TakeFromStack(AccountState.RefineStoneIndex, steps, false);
						PushChangedItems(new W2Item[] { item, m_account.FindStack(AccountState.RefineStoneIndex) });
					}
					else
					{
						m_account.m_info.m_gold -= gold;
						PushChangedItems(new W2Item[] { item });
						PushCurrentMoney();
					}
					result = (byte)PKT_HS2C_REFINE_ITEM.Result.SUCCESS;
				}
			}
			Reply(taskId, HS_C_Protocol.HS2C_REFINE_ITEM, new PKT_HS2C_REFINE_ITEM(ref result).Serialize);
		}

		[HostHandler(HS_C_Protocol.C2HS_REFINE_ITEM)]
		private void OnRefineItem(ref PacketReader reader)
		{
			PKT_C2HS_REFINE_ITEM pkt = new PKT_C2HS_REFINE_ITEM(ref reader);
			Refine(pkt.m_taskId, pkt.m_itemID, pkt.m_refineCount, false);
		}

		[HostHandler(HS_C_Protocol.C2HS_REFINE_ITEM_USE_STONE)]
		private void OnRefineItemUseStone(ref PacketReader reader)
		{
			PKT_C2HS_REFINE_ITEM_USE_STONE pkt = new PKT_C2HS_REFINE_ITEM_USE_STONE(ref reader);
			Refine(pkt.m_taskId, pkt.m_itemID, pkt.m_refineCount, true);
		}

		/// <summary>
		/// Raises the mastery of a slot type (eITEM_CATEGORY WEAPON, WEAR, ACCESSORY) enchantCount
		/// levels (-1: as many as can be paid). A step from level L needs L below the hero's
		/// level and a LEVELTABLE row L + 1, and costs row L's m_priceGold gold and m_priceStone
		/// enchant stones. A count that cannot be done in full is refused.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_ENCHANT_SLOT)]
		private void OnEnchantSlot(ref PacketReader reader)
		{
			PKT_C2HS_ENCHANT_SLOT pkt = new PKT_C2HS_ENCHANT_SLOT(ref reader);
			W2HeroEnchantInfo mastery = m_account.m_hero.m_enchantInfo;
			byte result = (byte)PKT_HS2C_ENCHANT_SLOT.Result.UNKNOWN_ERROR;
			if (pkt.m_slotType <= (ushort)eITEM_CATEGORY.ACCESSORY && (pkt.m_enchantCount > 0 || pkt.m_enchantCount == -1))
			{
				int level = pkt.m_slotType == (ushort)eITEM_CATEGORY.WEAPON ? mastery.m_weaponMastery : pkt.m_slotType == (ushort)eITEM_CATEGORY.WEAR ? mastery.m_armorMastery : mastery.m_accessoryMastery;
				ServerTable table = ServerTables.Get("LEVELTABLE");
				long gold = 0;
				int stones = 0;
				int steps = 0;
				while ((pkt.m_enchantCount == -1 || steps < pkt.m_enchantCount) && level + steps < m_account.m_hero.m_heroLevel && table.FindRow(level + steps + 1) != null)
				{
					int priceGold = AccountState.LevelTableValue(level + steps, "m_priceGold");
					int priceStone = AccountState.LevelTableValue(level + steps, "m_priceStone");
					if (m_account.m_info.m_gold < gold + priceGold || m_account.StackCount(AccountState.EnchantStoneIndex) < stones + priceStone)
					{
						break;
					}
					gold += priceGold;
					stones += priceStone;
					++steps;
				}
				if (steps > 0 && (pkt.m_enchantCount == -1 || steps == pkt.m_enchantCount))
				{
					level += steps;
					if (pkt.m_slotType == (ushort)eITEM_CATEGORY.WEAPON)
					{
						mastery.m_weaponMastery = level;
					}
					else if (pkt.m_slotType == (ushort)eITEM_CATEGORY.WEAR)
					{
						mastery.m_armorMastery = level;
					}
					else
					{
						mastery.m_accessoryMastery = level;
					}
					m_account.m_info.m_gold -= gold;
					m_account.TakeFromStack(AccountState.EnchantStoneIndex, stones, false);
					PushChangedItems(new W2Item[] { m_account.FindStack(AccountState.EnchantStoneIndex) });
					PushCurrentMoney();
					result = (byte)PKT_HS2C_ENCHANT_SLOT.Result.SUCCESS;
				}
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_ENCHANT_SLOT, new PKT_HS2C_ENCHANT_SLOT(ref result, ref mastery).Serialize);
		}

		/// <summary>
		/// Moves travel bag items into the warehouse, refused when they do not all fit. A consumable
		/// joins its warehouse stack (AddToStack; a random box stays one item per box).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_TRAVELBAG_TO_STORAGE_ITEM)]
		private void OnTravelBagToStorageItem(ref PacketReader reader)
		{
			PKT_C2HS_TRAVELBAG_TO_STORAGE_ITEM pkt = new PKT_C2HS_TRAVELBAG_TO_STORAGE_ITEM(ref reader);
			List<W2Item> items = new List<W2Item>();
			bool known = pkt.m_itemIds.Count > 0;
			for (int i = 0; i < pkt.m_itemIds.Count && known; ++i)
			{
				W2Item item = m_account.FindItem(pkt.m_itemIds[i]);
				known = item != null && item.m_inTravelBag == 1 && !items.Contains(item);
				items.Add(item);
			}
			byte result = (byte)PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM.Result.UNKNOWN_ERROR;
			List<ulong> moved = new List<ulong>();
			if (known && m_account.FreeWarehouseSlots() >= items.Count)
			{
				List<W2Item> changed = new List<W2Item>();
				for (int i = 0; i < items.Count; ++i)
				{
					moved.Add(items[i].m_itemBase.m_itemId);
					if (IsStackedItem(items[i].m_itemBase.m_itemIndex) && m_account.FindStack(items[i].m_itemBase.m_itemIndex) != null)
					{
						m_account.RemoveItem(items[i].m_itemBase.m_itemId);
						changed.Add(m_account.AddToStack(items[i].m_itemBase.m_itemIndex, items[i].m_itemBase.m_itemCount, changed));
						continue;
					}
					items[i].m_inTravelBag = 0;
					changed.Add(items[i]);
				}
				PushChangedItems(changed);
				result = (byte)PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM.Result.SUCCESS;
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_TRAVELBAG_TO_STORAGE_ITEM, new PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref result, ref moved).Serialize);
		}
	
		/// <summary>
		/// Whether an equipped item can evolve: its row names an item to become
		/// (m_transformItemIndex), it is at its row's m_maxEnchantLevel and has killed the row's
		/// m_questCount monsters.
		/// </summary>
		private bool CanEvolve(W2Item item, out uint evolvedIndex, out bool killsShort)
		{
			evolvedIndex = 0;
			killsShort = false;
			ServerItemRow row = item != null && item.m_equipSlot != 0 ? ServerTables.FindItem(item.m_itemBase.m_itemIndex) : null;
			if (row == null)
			{
				return false;
			}
			ServerTable table = ServerTables.Get(row.m_table);
			evolvedIndex = (uint)table.GetInt(row.m_row, "m_transformItemIndex");
			int maxLevel = table.GetInt(row.m_row, "m_maxEnchantLevel");
			if (evolvedIndex == 0 || ServerTables.FindItem(evolvedIndex) == null || AccountState.ItemLevel(item) < maxLevel)
			{
				return false;
			}
			killsShort = item.m_killedMonsterCount < table.GetInt(row.m_row, "m_questCount");
			return !killsShort;
		}

		/// <summary>
		/// Whether an equipped item may evolve now (no task: a head-0 answer); IMPOSSIBLE
		/// otherwise.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_QUESTION_REWARD_ITEM_QUEST)]
		private void OnQuestionRewardItemQuest(ref PacketReader reader)
		{
			PKT_C2HS_QUESTION_REWARD_ITEM_QUEST pkt = new PKT_C2HS_QUESTION_REWARD_ITEM_QUEST(ref reader);
			uint evolvedIndex;
			bool killsShort;
			byte result = CanEvolve(m_account.FindItem(pkt.m_itemId), out evolvedIndex, out killsShort) ? (byte)PKT_HS2C_QUESTION_REWARD_ITEM_QUEST.Result.SUCCESS : (byte)PKT_HS2C_QUESTION_REWARD_ITEM_QUEST.Result.IMPOSSIBLE;
			ulong itemId = pkt.m_itemId;
			Push(HS_C_Protocol.HS2C_QUESTION_REWARD_ITEM_QUEST, new PKT_HS2C_QUESTION_REWARD_ITEM_QUEST(ref result, ref itemId).Serialize);
		}

		/// <summary>
		/// Evolves an equipped item into its row's m_transformItemIndex (level, lock and slot
		/// kept, kills counted again, options rolled for the new row); CONDITION_FAIL_COUNT when
		/// it has not killed enough.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_REWARD_ITEM_QUEST)]
		private void OnRewardItemQuest(ref PacketReader reader)
		{
			PKT_C2HS_REWARD_ITEM_QUEST pkt = new PKT_C2HS_REWARD_ITEM_QUEST(ref reader);
			W2Item item = m_account.FindItem(pkt.m_itemId);
			uint evolvedIndex;
			bool killsShort;
			byte result = (byte)PKT_HS2C_REWARD_ITEM_QUEST.Result.UNKNOWN_ERROR;
			if (CanEvolve(item, out evolvedIndex, out killsShort))
			{
				ServerItemRow row = ServerTables.FindItem(evolvedIndex);
				item.m_itemBase.m_itemIndex = evolvedIndex;
				item.m_itemBase.m_itemClass = (ushort)row.m_class;
				item.m_itemBase.m_itemType = (ushort)row.m_type;
				item.m_killedMonsterCount = 0;
				item.m_itemPerformance = AccountState.ItemPerformance(item);
				m_account.RollOptions(item);
				PushChangedItems(new W2Item[] { item });
				result = (byte)PKT_HS2C_REWARD_ITEM_QUEST.Result.SUCCESS;
			}
			else if (killsShort)
			{
				result = (byte)PKT_HS2C_REWARD_ITEM_QUEST.Result.CONDITION_FAIL_COUNT;
			}
			ulong itemId = pkt.m_itemId;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_REWARD_ITEM_QUEST, new PKT_HS2C_REWARD_ITEM_QUEST(ref result, ref itemId).Serialize);
		}

		/// <summary>
		/// Mixes three identified, unlocked warehouse items of one type and grade into a new item
		/// of that type one grade higher (at most LEGEND; the same grade when the tables have
		/// none), drawn among the items a floor of the highest level of the three drops, at that
		/// level, options rolled.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_ITEM_CUBE)]
		private void OnItemCube(ref PacketReader reader)
		{
			PKT_C2HS_ITEM_CUBE pkt = new PKT_C2HS_ITEM_CUBE(ref reader);
			List<W2Item> items = new List<W2Item>();
			PKT_HS2C_ITEM_CUBE.Result result = PKT_HS2C_ITEM_CUBE.Result.SUCCESS;
			for (int i = 0; i < pkt.m_itemIds.Count; ++i)
			{
				W2Item item = m_account.FindItem(pkt.m_itemIds[i]);
				if (item == null || items.Contains(item) || !AccountState.IsInWarehouse(item))
				{
					result = PKT_HS2C_ITEM_CUBE.Result.USE_NOT_ITEM;
					break;
				}
				if (!AccountState.IsGear(item) || item.m_isLocked != 0 || item.m_itemBase.m_isIdentifyed == 0)
				{
					result = PKT_HS2C_ITEM_CUBE.Result.USE_NOT_EQUIP_ITEM;
					break;
				}
				items.Add(item);
			}
			if (result == PKT_HS2C_ITEM_CUBE.Result.SUCCESS && items.Count != 3)
			{
				result = PKT_HS2C_ITEM_CUBE.Result.CHECK_ITEM_COUNT;
			}
			if (result == PKT_HS2C_ITEM_CUBE.Result.SUCCESS && !items.TrueForAll(delegate (W2Item item) { return item.m_itemBase.m_itemType == items[0].m_itemBase.m_itemType && item.m_itemBase.m_itemClass == items[0].m_itemBase.m_itemClass; }))
			{
				result = PKT_HS2C_ITEM_CUBE.Result.CHECK_ITEM_TYPE_AND_CLASS;
			}
			List<ulong> used = new List<ulong>();
			ulong made = 0;
			if (result == PKT_HS2C_ITEM_CUBE.Result.SUCCESS)
			{
				eITEM_TYPE type = (eITEM_TYPE)items[0].m_itemBase.m_itemType;
				eITEM_CLASS grade = (eITEM_CLASS)Math.Min(items[0].m_itemBase.m_itemClass + 1, (int)eITEM_CLASS.LEGEND);
				int origin = 1;
				for (int i = 0; i < items.Count; ++i)
				{
					origin = Math.Max(origin, AccountState.ItemLevel(items[i]));
					used.Add(items[i].m_itemBase.m_itemId);
					m_account.RemoveItem(items[i].m_itemBase.m_itemId);
				}
				List<uint> candidates = AccountState.GearOf(type, grade, origin);
				if (candidates.Count == 0)
				{
					candidates = AccountState.GearOf(type, (eITEM_CLASS)items[0].m_itemBase.m_itemClass, origin);
				}
				W2Item mixed = m_account.CreateItem(candidates[m_server.State.m_itemRandom.Next(candidates.Count)], 1, origin);
				m_account.RollOptions(mixed);
				made = mixed.m_itemBase.m_itemId;
				PushChangedItems(new W2Item[] { mixed });
			}
			byte value = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_ITEM_CUBE, new PKT_HS2C_ITEM_CUBE(ref value, ref used, ref made).Serialize);
		}

		/// <summary>
		/// Boasting (no task): the item as the client sent it, with its line, to every signed-in
		/// player of the sender's channel, the sender included, under the sender's nickname. Only
		/// an item the sender owns is shown, and only in the channel.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_CHAT_MSG_ITEM)]
		private void OnChatMsgItem(ref PacketReader reader)
		{
			PKT_C2HS_CHAT_MSG_ITEM pkt = new PKT_C2HS_CHAT_MSG_ITEM(ref reader);
			if (pkt.m_communityType != (byte)eCHATTING_TYPE.CHANNEL || m_account.FindItem(pkt.m_item.m_itemBase.m_itemId) == null || string.IsNullOrEmpty(pkt.m_chatMsg))
			{
				return;
			}
			ChatMsgInfo info = new ChatMsgInfo();
			info.m_chatType = pkt.m_communityType;
			info.m_senderName = m_account.m_info.m_name;
			info.m_chatMsg = pkt.m_chatMsg;
			info.m_timeStamp = ServerState.ChatTimeStamp(m_server.State.Now);
			info.m_channelKey = m_account.m_channel;
			W2Item item = pkt.m_item;
			foreach (AccountState other in m_server.State.Accounts)
			{
				if (other.m_session != null && other.m_channel == m_account.m_channel)
				{
					other.m_session.Push(HS_C_Protocol.HS2C_CHAT_MSG_ITEM, new PKT_HS2C_CHAT_MSG_ITEM(ref item, ref info).Serialize);
				}
			}
		}
	}
}
