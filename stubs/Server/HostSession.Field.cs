// Stand-in game server: host handlers of the dungeon run (enter a floor, the floor report, back to the lobby, revival, potions, the 3x speed item, floor milestone rewards).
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
		/// Enters a floor up to one past the top floor cleared: it needs a portal stone or growth
		/// package 10 (NEED_WARP_STONE). The floor's monsters (head 0), then the reply.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_ENTER_WORLD)]
		private void OnEnterWorld(ref PacketReader reader)
		{
			PKT_C2HS_ENTER_WORLD pkt = new PKT_C2HS_ENTER_WORLD(ref reader);
			int floor = pkt.m_floorId;
			int bossCount;
			PKT_HS2C_ENTER_WORLD.Result result = PKT_HS2C_ENTER_WORLD.Result.SUCCESS;
			if (m_account.m_hero == null || floor < 1 || floor > WorldDefine.DUGEON_MAX_FLOOR
				|| floor > m_account.m_hero.m_worldInfo.m_topFloor + 1 && floor != m_account.m_hero.m_worldInfo.m_portalFloor
				|| AccountState.FloorMonsterCount(floor, out bossCount) < 0)
			{
				result = PKT_HS2C_ENTER_WORLD.Result.UNKNOWN_ERROR;
			}
			else if (!m_account.HasPackage(10) && m_account.FieldItemCount(KUser.PORTAL_INDEX) < 1)
			{
				result = PKT_HS2C_ENTER_WORLD.Result.NEED_WARP_STONE;
			}
			else
			{
				m_account.m_fieldFloor = floor;
				m_account.m_hero.m_worldInfo.m_currentFloor = floor;
				List<W2MonsterInfo> monsters = AccountState.FloorMonsters(floor);
				Push(HS_C_Protocol.HS2C_DROP_ITEM_COUNT, new PKT_HS2C_DROP_ITEM_COUNT(ref monsters).Serialize);
			}
			byte res = (byte)result;
			ushort floorId = pkt.m_floorId;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_ENTER_WORLD, new PKT_HS2C_ENTER_WORLD(ref res, ref floorId).Serialize);
		}

		/// <summary>
		/// The floor report of the floor being played: its gold, exp and loot (into the travel
		/// bag) are taken, the top floor rises, and the next floor's monsters follow.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_END_FLOOR)]
		private void OnEndFloor(ref PacketReader reader)
		{
			PKT_C2HS_END_FLOOR pkt = new PKT_C2HS_END_FLOOR(ref reader);
			AccountState account = m_account;
			byte result = (byte)PKT_HS2C_END_FLOOR.Result.UNKNOWN_ERROR;
			long exp = account.m_hero != null ? account.m_hero.m_exp : 0;
			int next = pkt.m_floorId;
			bool blessing = false;
			if (account.m_hero != null && pkt.m_floorId == account.m_fieldFloor && pkt.m_floorId < WorldDefine.DUGEON_MAX_FLOOR
				&& TakeFloorReport(0, pkt.m_floorId, pkt.m_getCurrentFloorExp, pkt.m_getGold, pkt.m_monsterKillInfo, pkt.m_dropItems))
			{
				ProgressAfterFloor(pkt.m_monsterKillInfo, true);
				if (account.m_hero.m_worldInfo.m_topFloor < pkt.m_floorId)
				{
					int top = pkt.m_floorId;
					account.m_hero.m_worldInfo.m_topFloor = top;
					Push(HS_C_Protocol.HS2C_UPDATE_TOP_FLOOR, new PKT_HS2C_UPDATE_TOP_FLOOR(ref top).Serialize);
				}
				next = pkt.m_floorId + 1;
				account.m_fieldFloor = next;
				account.m_hero.m_worldInfo.m_currentFloor = next;
				List<W2MonsterInfo> monsters = AccountState.FloorMonsters(next);
				Push(HS_C_Protocol.HS2C_DROP_ITEM_COUNT, new PKT_HS2C_DROP_ITEM_COUNT(ref monsters).Serialize);
				exp = account.m_hero.m_exp;
				result = (byte)PKT_HS2C_END_FLOOR.Result.SUCCESS;
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_END_FLOOR, new PKT_HS2C_END_FLOOR(ref result, ref exp, ref next, ref blessing).Serialize);
		}

		/// <summary>
		/// Leaves the dungeon with the run's report: by portal (0: takes a portal stone unless
		/// package 10, keeps the floor to come back to), dead or giving up (1), or cleared at the
		/// last floor (2: the top floor).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_RETURN_LOBBY)]
		private void OnReturnLobby(ref PacketReader reader)
		{
			PKT_C2HS_RETURN_LOBBY pkt = new PKT_C2HS_RETURN_LOBBY(ref reader);
			AccountState account = m_account;
			PKT_HS2C_RETURN_LOBBY.Result result = PKT_HS2C_RETURN_LOBBY.Result.SUCCESS;
			int floor = account.m_fieldFloor;
			if (account.m_hero == null || floor == 0 || pkt.m_returnType > 2
				|| pkt.m_returnType == 2 && (floor < WorldDefine.DUGEON_MAX_FLOOR || pkt.m_floorId != floor))
			{
				result = PKT_HS2C_RETURN_LOBBY.Result.UNKNOWN_ERROR;
			}
			else if (pkt.m_returnType == 0 && !account.HasPackage(10) && account.FieldItemCount(KUser.PORTAL_INDEX) < 1)
			{
				result = PKT_HS2C_RETURN_LOBBY.Result.NOT_HAVE_PORTAL_STONE;
			}
			else if (!TakeFloorReport(pkt.m_returnType, floor, pkt.m_getCurrentFloorExp, pkt.m_getGold, pkt.m_monsterKillInfo, pkt.m_dropItems))
			{
				result = PKT_HS2C_RETURN_LOBBY.Result.UNKNOWN_ERROR;
			}
			else
			{
				// Type 2 is the last floor finished.
				ProgressAfterFloor(pkt.m_monsterKillInfo, pkt.m_returnType == 2);
				if (pkt.m_returnType == 0)
				{
					if (!account.HasPackage(10))
					{
						PushItemCount(account.FieldTakeOne(KUser.PORTAL_INDEX));
					}
					account.m_hero.m_worldInfo.m_portalFloor = floor;
				}
				else if (pkt.m_returnType == 2)
				{
					account.m_hero.m_worldInfo.m_portalFloor = 0;
					if (account.m_hero.m_worldInfo.m_topFloor < floor)
					{
						account.m_hero.m_worldInfo.m_topFloor = floor;
						Push(HS_C_Protocol.HS2C_UPDATE_TOP_FLOOR, new PKT_HS2C_UPDATE_TOP_FLOOR(ref floor).Serialize);
					}
				}
				account.m_fieldFloor = 0;
				account.m_hero.m_worldInfo.m_currentFloor = 0;
			}
			byte res = (byte)result;
			long exp = account.m_hero != null ? account.m_hero.m_exp : 0;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_RETURN_LOBBY, new PKT_HS2C_RETURN_LOBBY(ref res, ref exp).Serialize);
		}

		/// <summary>
		/// Revives the hero on the floor being played for a golden apple, or else for
		/// RESURRECTION_DIAMONDS diamonds.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_RESURRECTION)]
		private void OnResurrection(ref PacketReader reader)
		{
			PKT_C2HS_RESURRECTION pkt = new PKT_C2HS_RESURRECTION(ref reader);
			AccountState account = m_account;
			PKT_HS2C_RESURRECTION.Result result = PKT_HS2C_RESURRECTION.Result.SUCCESS;
			if (account.m_fieldFloor == 0)
			{
				result = PKT_HS2C_RESURRECTION.Result.UNKNOWN_ERROR;
			}
			else if (account.FieldItemCount(AccountState.RESURRECTION_ITEM_INDEX) > 0)
			{
				PushItemCount(account.FieldTakeOne(AccountState.RESURRECTION_ITEM_INDEX));
			}
			else if (account.Pay(ePRICE_TYPE.DIAMOND, AccountState.RESURRECTION_DIAMONDS))
			{
				PushCurrentMoney();
			}
			else
			{
				result = PKT_HS2C_RESURRECTION.Result.UNKNOWN_ERROR;
			}
			byte res = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_RESURRECTION, new PKT_HS2C_RESURRECTION(ref res).Serialize);
		}

		/// <summary>
		/// Uses consumables from the warehouse (potions in the field); the answer carries the
		/// stack's count left. A repeated use number is refused (DUPULICATE_USE).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_USE_ITEM)]
		private void OnUseItem(ref PacketReader reader)
		{
			PKT_C2HS_USE_ITEM pkt = new PKT_C2HS_USE_ITEM(ref reader);
			W2Item item = m_account.FindItem(pkt.m_itemId);
			PKT_HS2C_USE_ITEM.Result result = PKT_HS2C_USE_ITEM.Result.SUCCESS;
			W2SimpleItem used = new W2SimpleItem();
			used.m_itemId = pkt.m_itemId;
			if (!m_account.m_useSeqNumbers.Add(pkt.m_useSeqNumber))
			{
				result = PKT_HS2C_USE_ITEM.Result.DUPULICATE_USE;
			}
			else if (item == null || !AccountState.IsInWarehouse(item) || item.m_itemBase.m_itemType != (ushort)eITEM_TYPE.CONSUMABLE
				|| pkt.m_useCount < 1 || item.m_itemBase.m_itemCount < pkt.m_useCount)
			{
				result = PKT_HS2C_USE_ITEM.Result.UNKNOWN_ERROR;
			}
			else
			{
				item.m_itemBase.m_itemCount -= pkt.m_useCount;
				if (item.m_itemBase.m_itemCount == 0)
				{
					m_account.RemoveItem(item.m_itemBase.m_itemId);
				}
			}
			if (item != null)
			{
				used = CopySimple(item);
			}
			byte res = (byte)result;
			Push(HS_C_Protocol.HS2C_USE_ITEM, new PKT_HS2C_USE_ITEM(ref res, ref used).Serialize);
		}

		/// <summary>
		/// Claims floor milestone rewards (CLIMBINGREWARDITEM rows, in order from the one after
		/// the last claimed, m_ClimbingRewardIndex): each row's floor must be cleared; the items go
		/// to the warehouse (diamonds and gold to the purse) and the index becomes the last taken.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_REWARD_CLIMBING)]
		private void OnRewardClimbing(ref PacketReader reader)
		{
			PKT_C2HS_REWARD_CLIMBING pkt = new PKT_C2HS_REWARD_CLIMBING(ref reader);
			AccountState account = m_account;
			ServerTable table = ServerTables.Get("CLIMBINGREWARDITEM");
			PKT_HS2C_REWARD_CLIMBING.Result result = PKT_HS2C_REWARD_CLIMBING.Result.SUCCESS;
			int claimed = account.m_info.m_ClimbingRewardIndex;
			List<string[]> rows = new List<string[]>();
			for (int i = 0; i < pkt.m_rewardIndex.Count && result == PKT_HS2C_REWARD_CLIMBING.Result.SUCCESS; ++i)
			{
				string[] row = table.FindRow(pkt.m_rewardIndex[i]);
				if (pkt.m_rewardIndex[i] <= claimed)
				{
					result = PKT_HS2C_REWARD_CLIMBING.Result.DUPULICATE_REWARD;
				}
				else if (row == null || pkt.m_rewardIndex[i] != claimed + 1 + i || table.GetInt(row, "m_itemIndex") == 0
					|| ServerTables.FindItem((uint)table.GetInt(row, "m_itemIndex")) == null
					|| table.GetInt(row, "m_checkFloor") >= account.m_hero.m_worldInfo.m_topFloor)
				{
					result = PKT_HS2C_REWARD_CLIMBING.Result.UNKNOWN_ERROR;
				}
				else
				{
					rows.Add(row);
				}
			}
			if (result == PKT_HS2C_REWARD_CLIMBING.Result.SUCCESS && (rows.Count == 0 || account.FreeWarehouseSlots() < rows.Count))
			{
				result = rows.Count == 0 ? PKT_HS2C_REWARD_CLIMBING.Result.UNKNOWN_ERROR : PKT_HS2C_REWARD_CLIMBING.Result.NOT_EXISTS_EMPTY_INVENTORY;
			}
			if (result == PKT_HS2C_REWARD_CLIMBING.Result.SUCCESS)
			{
				List<W2Item> granted = new List<W2Item>();
				for (int i = 0; i < rows.Count; ++i)
				{
					granted.Add(GrantFieldItem(table.GetInt(rows[i], "m_itemIndex"), table.GetInt(rows[i], "m_itemCount"), table.GetInt(rows[i], "m_checkFloor")));
				}
				granted.RemoveAll(delegate (W2Item item) { return item == null; });
				Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref granted).Serialize);
				PushCurrentMoney();
				account.m_info.m_ClimbingRewardIndex = claimed + rows.Count;
			}
			byte res = (byte)result;
			int current = account.m_info.m_ClimbingRewardIndex;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_REWARD_CLIMBING, new PKT_HS2C_REWARD_CLIMBING(ref res, ref current).Serialize);
		}

		/// <summary>
		/// Takes a floor report (exp, gold, kills, loot into the travel bag); false and nothing
		/// taken when the numbers are negative or the loot is unknown or does not fit the bag.
		/// Pushes the money, the travel bag and a level-up.
		/// </summary>
		private bool TakeFloorReport(byte returnType, int floor, int exp, int gold, MonsterKillInfo kills, List<W2SimpleItem> loot)
		{
			AccountState account = m_account;
			if (exp < 0 || gold < 0)
			{
				return false;
			}
			List<W2Item> added = account.AddFloorLoot(loot, floor);
			if (added == null)
			{
				return false;
			}
			FieldReport report = new FieldReport();
			report.m_returnType = returnType;
			report.m_floor = floor;
			report.m_exp = exp;
			report.m_gold = gold;
			report.m_kills = kills;
			report.m_items = loot;
			account.m_lastFieldReport = report;

			account.m_info.m_gold += gold;
			PushCurrentMoney();
			if (loot.Exists(delegate (W2SimpleItem item) { return ServerTables.FindItem(item.m_itemIndex).m_table == "ITEM_RUNEALPHABET"; }))
			{
				List<W2RuneElementInfo> letters = account.m_runeElements;
				Push(HS_C_Protocol.HS2C_GET_ITEM_RUNES, new PKT_HS2C_GET_ITEM_RUNES(ref letters).Serialize);
			}
			// The kills count on the gear the hero wears (the item quest of an evolving item); the
			// worn gear is sent with the bag, so the item window shows the count.
			List<W2Item> sent = new List<W2Item>();
			foreach (W2Item item in account.m_items.Values)
			{
				if (item.m_equipSlot != 0 && item.m_presetIndex == account.m_hero.m_selectedPresetIndex && kills != null)
				{
					item.m_killedMonsterCount += kills.m_monsterKill + kills.m_championMonsterKill + kills.m_epicMonsterKill + kills.m_bossMonsterKill;
					sent.Add(item);
				}
			}
			// The client empties its bag when it reports, so the whole travel bag comes back.
			foreach (W2Item item in account.m_items.Values)
			{
				if (item.m_inTravelBag == 1)
				{
					sent.Add(item);
				}
			}
			if (sent.Count > 0)
			{
				Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref sent).Serialize);
			}
			if (account.AddHeroExp(exp))
			{
				byte res = (byte)PKT_HS2C_LEVEL_UP.Result.SUCCESS;
				int level = account.m_hero.m_heroLevel;
				HeroStatus status = account.m_hero.m_statusInfo;
				Push(HS_C_Protocol.HS2C_LEVEL_UP, new PKT_HS2C_LEVEL_UP(ref res, ref level, ref status).Serialize);
			}
			return true;
		}

		/// <summary>
		/// A reward item: diamonds and gold go to the purse (null), anything
		/// else is a new warehouse item.
		/// </summary>
		private W2Item GrantFieldItem(int itemIndex, int count, int origin)
		{
			switch (itemIndex)
			{
			case (int)AccountState.DiamondIndex:
				m_account.m_info.m_cash += count;
				return null;
			case (int)AccountState.GoldIndex:
				m_account.m_info.m_gold += count;
				return null;
			}
			return m_account.CreateItem((uint)itemIndex, count, origin);
		}

		/// <summary>
		/// Tells the client a warehouse stack's new count (USE_ITEM's answer; below 1 it goes).
		/// </summary>
		private void PushItemCount(W2Item item)
		{
			if (item == null)
			{
				return;
			}
			byte res = (byte)PKT_HS2C_USE_ITEM.Result.SUCCESS;
			W2SimpleItem used = CopySimple(item);
			Push(HS_C_Protocol.HS2C_USE_ITEM, new PKT_HS2C_USE_ITEM(ref res, ref used).Serialize);
		}

		private static W2SimpleItem CopySimple(W2Item item)
		{
			W2SimpleItem simple = new W2SimpleItem();
			simple.m_itemId = item.m_itemBase.m_itemId;
			simple.m_itemClass = item.m_itemBase.m_itemClass;
			simple.m_itemType = item.m_itemBase.m_itemType;
			simple.m_itemIndex = item.m_itemBase.m_itemIndex;
			simple.m_itemCount = item.m_itemBase.m_itemCount;
			return simple;
		}
	}
}
