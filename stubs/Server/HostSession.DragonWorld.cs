// Stand-in game server: host handlers for the dragon world: opening it with the key item for everyone, entering (the second entry costs diamonds, the third is refused), the loot reported while fighting and on leaving.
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
		/// The key that opens a dragon world (the client's item 22), how long a world stays
		/// open, the diamonds the second entry costs and the entries an account has.
		/// </summary>
		public const uint DragonKeyIndex = 22;
		public static readonly TimeSpan DragonWorldOpenTime = TimeSpan.FromHours(1);
		public const int DragonWorldReentryCost = 500;
		public const int DragonWorldEntries = 2;

		/// <summary>
		/// The open worlds and the account's entries (head 0), sent with GET_MY_INFO.
		/// </summary>
		private void PushInstanceWorlds()
		{
			List<W2InstanceWorldInfo> worlds = m_server.State.OpenInstanceWorlds();
			Push(HS_C_Protocol.HS2C_INSTANCE_WORLD_INFOS, new PKT_HS2C_INSTANCE_WORLD_INFOS(ref worlds).Serialize);
			if (m_account.m_enteredWorld.m_dragonWorldEnteredID != 0)
			{
				W2InstanceWorldEnteredInfo entered = m_account.m_enteredWorld;
				Push(HS_C_Protocol.HS2C_ENTERED_WORLD_INFO, new PKT_HS2C_ENTERED_WORLD_INFO(ref entered).Serialize);
			}
		}

		/// <summary>
		/// Uses one key from the warehouse to open a world of the type for everybody (each
		/// signed-in player is sent it and OPENED_WORLD). NOT_HAVE_TICKET without a key,
		/// ALREADY_OPEN while a world of the type is open.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_OPEN_INSTANCE_WORLD)]
		private void OnOpenInstanceWorld(ref PacketReader reader)
		{
			PKT_C2HS_OPEN_INSTANCE_WORLD pkt = new PKT_C2HS_OPEN_INSTANCE_WORLD(ref reader);
			ServerState state = m_server.State;
			W2Item key = m_account.FindStack(DragonKeyIndex);
			byte result = (byte)PKT_HS2C_OPEN_INSTANCE_WORLD.Result.SUCCESS;
			ulong keyId = 0;
			if (key == null || key.m_itemBase.m_itemCount < 1)
			{
				result = (byte)PKT_HS2C_OPEN_INSTANCE_WORLD.Result.NOT_HAVE_TICKET;
			}
			else if (state.OpenInstanceWorlds().Exists(delegate (W2InstanceWorldInfo w) { return w.m_instanceWorldType == pkt.m_instanceWorldType; }))
			{
				result = (byte)PKT_HS2C_OPEN_INSTANCE_WORLD.Result.ALREADY_OPEN;
			}
			else
			{
				keyId = key.m_itemBase.m_itemId;
				key.m_itemBase.m_itemCount -= 1;
				if (key.m_itemBase.m_itemCount <= 0)
				{
					m_account.RemoveItem(keyId);
				}

				W2InstanceWorldInfo world = new W2InstanceWorldInfo();
				world.m_instanceWorldId = state.NewInstanceWorldId();
				world.m_instanceWorldType = pkt.m_instanceWorldType;
				world.m_ownerUser = m_account.m_info.m_name;
				world.m_createdTime = ServerState.FormatTime(state.Now);
				world.m_endTime = ServerState.FormatTime(state.Now + DragonWorldOpenTime);
				world.m_remainSec = (int)DragonWorldOpenTime.TotalSeconds;
				state.m_instanceWorlds.Add(world);

				List<W2InstanceWorldInfo> list = new List<W2InstanceWorldInfo>();
				list.Add(world);
				ulong id = world.m_instanceWorldId;
				foreach (AccountState other in state.Accounts)
				{
					if (other.m_session != null)
					{
						other.m_session.Push(HS_C_Protocol.HS2C_INSTANCE_WORLD_INFOS, new PKT_HS2C_INSTANCE_WORLD_INFOS(ref list).Serialize);
						other.m_session.Push(HS_C_Protocol.HS2C_OPENED_WORLD, new PKT_HS2C_OPENED_WORLD(ref id).Serialize);
					}
				}
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_OPEN_INSTANCE_WORLD, new PKT_HS2C_OPEN_INSTANCE_WORLD(ref result, ref keyId).Serialize);
			if (key != null && keyId != 0 && key.m_itemBase.m_itemCount > 0)
			{
				// The client drops the key's whole stack on the reply: the rest comes back after it.
				List<W2Item> rest = new List<W2Item>();
				rest.Add(key);
				Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref rest).Serialize);
			}
		}

		/// <summary>
		/// Enters an open world: the first entry is free, the second costs DragonWorldReentryCost
		/// diamonds (UNKNOWN_ERROR without them), then ALREADY_ENTER. NOT_EXISTS_WORLD for a
		/// world that is not open. The entries (head 0) before the reply.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_ENTER_INSTANCE_WORLD)]
		private void OnEnterInstanceWorld(ref PacketReader reader)
		{
			PKT_C2HS_ENTER_INSTANCE_WORLD pkt = new PKT_C2HS_ENTER_INSTANCE_WORLD(ref reader);
			W2InstanceWorldEnteredInfo entered = m_account.m_enteredWorld;
			int count = entered.m_dragonWorldEnteredID == pkt.m_instanceWorldId ? entered.m_enteredCount : 0;
			PKT_HS2C_ENTER_INSTANCE_WORLD.Result result = PKT_HS2C_ENTER_INSTANCE_WORLD.Result.SUCCESS;
			if (!m_server.State.OpenInstanceWorlds().Exists(delegate (W2InstanceWorldInfo w) { return w.m_instanceWorldId == pkt.m_instanceWorldId; }))
			{
				result = PKT_HS2C_ENTER_INSTANCE_WORLD.Result.NOT_EXISTS_WORLD;
			}
			else if (count >= DragonWorldEntries)
			{
				result = PKT_HS2C_ENTER_INSTANCE_WORLD.Result.ALREADY_ENTER;
			}
			else if (count == 1 && m_account.m_info.m_cash < DragonWorldReentryCost)
			{
				result = PKT_HS2C_ENTER_INSTANCE_WORLD.Result.UNKNOWN_ERROR;
			}
			else
			{
				if (count == 1)
				{
					m_account.m_info.m_cash -= DragonWorldReentryCost;
					PushCurrentMoney();
				}
				entered.m_dragonWorldEnteredID = pkt.m_instanceWorldId;
				entered.m_enteredCount = count + 1;
				m_account.m_inWorld = pkt.m_instanceWorldId;
				Push(HS_C_Protocol.HS2C_ENTERED_WORLD_INFO, new PKT_HS2C_ENTERED_WORLD_INFO(ref entered).Serialize);
				List<W2MonsterInfo> drops = new List<W2MonsterInfo>();
				Push(HS_C_Protocol.HS2C_INSTANCE_WORLD_DROP_ITEM_COUNT, new PKT_HS2C_INSTANCE_WORLD_DROP_ITEM_COUNT(ref drops).Serialize);
			}
			byte code = (byte)result;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_ENTER_INSTANCE_WORLD, new PKT_HS2C_ENTER_INSTANCE_WORLD(ref code).Serialize);
		}

		[HostHandler(HS_C_Protocol.C2HS_READY_INSTANCE_WORLD)]
		private void OnReadyInstanceWorld(ref PacketReader reader)
		{
			PKT_C2HS_READY_INSTANCE_WORLD pkt = new PKT_C2HS_READY_INSTANCE_WORLD(ref reader);
			byte result = (byte)(m_account.m_inWorld == pkt.m_instanceWorldId && pkt.m_instanceWorldId != 0
				? PKT_HS2C_ENTER_INSTANCE_WORLD.Result.SUCCESS : PKT_HS2C_ENTER_INSTANCE_WORLD.Result.NOT_EXISTS_WORLD);
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_READY_INSTANCE_WORLD, new PKT_HS2C_READY_INSTANCE_WORLD(ref result).Serialize);
		}

		/// <summary>
		/// Gold and loot won so far (no task; answered head 0).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_INSTANCE_WORLD_BATTLE_INFO)]
		private void OnInstanceWorldBattleInfo(ref PacketReader reader)
		{
			PKT_C2HS_INSTANCE_WORLD_BATTLE_INFO pkt = new PKT_C2HS_INSTANCE_WORLD_BATTLE_INFO(ref reader);
			byte result = (byte)(TakeWorldGains(pkt.m_getGold, pkt.m_dropItems) ? PKT_HS2C_INSTANCE_WORLD_BATTLE_INFO.Result.SUCCESS : PKT_HS2C_INSTANCE_WORLD_BATTLE_INFO.Result.UNKNOWN_ERROR);
			Push(HS_C_Protocol.HS2C_INSTANCE_WORLD_BATTLE_INFO, new PKT_HS2C_INSTANCE_WORLD_BATTLE_INFO(ref result).Serialize);
		}

		/// <summary>
		/// The last gold and loot, then out of the world.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_LEAVE_INSTANCE_WORLD)]
		private void OnLeaveInstanceWorld(ref PacketReader reader)
		{
			PKT_C2HS_LEAVE_INSTANCE_WORLD pkt = new PKT_C2HS_LEAVE_INSTANCE_WORLD(ref reader);
			byte result = (byte)PKT_HS2C_LEAVE_INSTANCE_WORLD.Result.UNKNOWN_ERROR;
			if (m_account.m_inWorld == pkt.m_instanceWorldId && TakeWorldGains(pkt.m_getGold, pkt.m_dropItems))
			{
				m_account.m_inWorld = 0;
				result = (byte)PKT_HS2C_LEAVE_INSTANCE_WORLD.Result.SUCCESS;
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_LEAVE_INSTANCE_WORLD, new PKT_HS2C_LEAVE_INSTANCE_WORLD(ref result).Serialize);
		}

		/// <summary>
		/// Gold to the purse and loot into the bag (as from a floor at the world's monster
		/// level); false outside a world, for negative gold or loot that is unknown or does not fit.
		/// </summary>
		private bool TakeWorldGains(int gold, List<W2SimpleItem> loot)
		{
			if (m_account.m_inWorld == 0 || gold < 0)
			{
				return false;
			}
			List<W2Item> added = m_account.AddFloorLoot(loot, WorldDefine.DUGEON_MAX_FLOOR);
			if (added == null)
			{
				return false;
			}
			m_account.m_info.m_gold += gold;
			PushCurrentMoney();
			if (added.Count > 0)
			{
				Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref added).Serialize);
			}
			return true;
		}
	}

	public partial class ServerState
	{
		/// <summary>
		/// The dragon worlds opened (everybody may enter one until its end time).
		/// </summary>
		public List<W2InstanceWorldInfo>				m_instanceWorlds = new List<W2InstanceWorldInfo>();
		private ulong									m_lastInstanceWorldId = 7000000;

		public ulong NewInstanceWorldId()
		{
			return ++m_lastInstanceWorldId;
		}

		/// <summary>
		/// The worlds still open now (those past their end time are dropped), remaining seconds
		/// brought up to date.
		/// </summary>
		public List<W2InstanceWorldInfo> OpenInstanceWorlds()
		{
			DateTime now = Now;
			m_instanceWorlds.RemoveAll(delegate (W2InstanceWorldInfo w) { return DateTime.Parse(w.m_endTime, System.Globalization.CultureInfo.InvariantCulture) <= now; });
			for (int i = 0; i < m_instanceWorlds.Count; ++i)
			{
				m_instanceWorlds[i].m_remainSec = (int)(DateTime.Parse(m_instanceWorlds[i].m_endTime, System.Globalization.CultureInfo.InvariantCulture) - now).TotalSeconds;
			}
			return new List<W2InstanceWorldInfo>(m_instanceWorlds);
		}
	}

	public partial class AccountState
	{
		/// <summary>
		/// The world the account last entered and how often (ENTERED_WORLD_INFO), and the world
		/// it is in now (0: none).
		/// </summary>
		public W2InstanceWorldEnteredInfo			m_enteredWorld = new W2InstanceWorldEnteredInfo();
		public ulong								m_inWorld;
	}
}
