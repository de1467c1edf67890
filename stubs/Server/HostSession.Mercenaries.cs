// Stand-in game server: host handlers for mercenaries (pets): making one from soul stones, growing it, taking it along.
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// Makes the UNIT_PET m_mercenaryIndex at level 1 from m_soulStoneCount of its soul stones;
		/// one of each kind.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_CREATE_MERCENARY)]
		private void OnCreateMercenary(ref PacketReader reader)
		{
			PKT_C2HS_CREATE_MERCENARY pkt = new PKT_C2HS_CREATE_MERCENARY(ref reader);
			byte result = (byte)PKT_HS2C_CREATE_MERCENARY.Result.UNKNOWN_ERROR;
			ulong mercenaryId = 0;
			ServerTable pets = ServerTables.Get("UNIT_PET");
			string[] row = pets != null ? pets.FindRow(pkt.m_mercenaryIndex) : null;
			W2Item stones = row != null ? m_account.FindStack((uint)pets.GetInt(row, "m_soulStoneIndex")) : null;
			if (stones != null && stones.m_itemBase.m_itemCount >= pets.GetInt(row, "m_soulStoneCount")
				&& !m_account.m_mercenaries.Exists(delegate (W2MercenaryInfo m) { return m.m_unitIndex == (uint)pkt.m_mercenaryIndex; }))
			{
				TakeMercenaryStones(stones, pets.GetInt(row, "m_soulStoneCount"));
				W2MercenaryInfo mercenary = new W2MercenaryInfo();
				mercenary.m_mercenaryId = m_server.State.NewMercenaryId();
				mercenary.m_unitIndex = (uint)pkt.m_mercenaryIndex;
				mercenary.m_nickName = pets.Get(row, "m_name");
				mercenary.m_level = 1;
				m_account.m_mercenaries.Add(mercenary);
				PushMercenaries(mercenary);
				mercenaryId = mercenary.m_mercenaryId;
				result = (byte)PKT_HS2C_CREATE_MERCENARY.Result.SUCCESS;
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_CREATE_MERCENARY, new PKT_HS2C_CREATE_MERCENARY(ref result, ref mercenaryId).Serialize);
		}

		/// <summary>
		/// Grows a mercenary m_enchantCount levels for the gold and soul stones of the levels
		/// passed (AccountState.MercenaryGrowCost).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_ENCHANT_MERCENARY)]
		private void OnEnchantMercenary(ref PacketReader reader)
		{
			PKT_C2HS_ENCHANT_MERCENARY pkt = new PKT_C2HS_ENCHANT_MERCENARY(ref reader);
			byte result = (byte)PKT_HS2C_ENCHANT_MERCENARY.Result.UNKNOWN_ERROR;
			W2MercenaryInfo mercenary = m_account.FindMercenary(pkt.m_mercenaryId);
			ServerTable pets = ServerTables.Get("UNIT_PET");
			string[] row = mercenary != null ? pets.FindRow((int)mercenary.m_unitIndex) : null;
			W2Item stones = row != null ? m_account.FindStack((uint)pets.GetInt(row, "m_soulStoneIndex")) : null;
			long gold;
			int needStones;
			if (row != null && AccountState.MercenaryGrowCost(mercenary.m_level, pkt.m_enchantCount, out gold, out needStones)
				&& m_account.m_info.m_gold >= gold && (needStones == 0 || (stones != null && stones.m_itemBase.m_itemCount >= needStones)))
			{
				m_account.m_info.m_gold -= gold;
				PushCurrentMoney();
				if (needStones > 0)
				{
					TakeMercenaryStones(stones, needStones);
				}
				mercenary.m_level += pkt.m_enchantCount;
				PushMercenaries(mercenary);
				result = (byte)PKT_HS2C_ENCHANT_MERCENARY.Result.SUCCESS;
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_ENCHANT_MERCENARY, new PKT_HS2C_ENCHANT_MERCENARY(ref result).Serialize);
		}

		/// <summary>
		/// Takes a mercenary along in slot m_equipSlot: 1 for a pet that does not fight
		/// (m_isBattlePet 0), 2 for the battle pet; the one there before leaves the slot.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_EQUIP_MERCENARY)]
		private void OnEquipMercenary(ref PacketReader reader)
		{
			PKT_C2HS_EQUIP_MERCENARY pkt = new PKT_C2HS_EQUIP_MERCENARY(ref reader);
			byte result = 1;
			W2MercenaryInfo mercenary = m_account.FindMercenary(pkt.m_mercenaryID);
			ServerTable pets = ServerTables.Get("UNIT_PET");
			string[] row = mercenary != null ? pets.FindRow((int)mercenary.m_unitIndex) : null;
			if (row != null && (pkt.m_equipSlot == 1 || pkt.m_equipSlot == 2)
				&& pets.GetInt(row, "m_isBattlePet") == pkt.m_equipSlot - 1)
			{
				List<W2MercenaryInfo> changed = new List<W2MercenaryInfo>();
				foreach (W2MercenaryInfo other in m_account.m_mercenaries)
				{
					if (other.m_equipSlot == pkt.m_equipSlot && other != mercenary)
					{
						other.m_equipSlot = 0;
						changed.Add(other);
					}
				}
				mercenary.m_equipSlot = pkt.m_equipSlot;
				changed.Add(mercenary);
				PushMercenaries(changed.ToArray());
				result = (byte)PKT_HS2C_EQUIP_MERCENARY.Result.SUCCESS;
			}
			ulong mercenaryId = pkt.m_mercenaryID;
			int equipSlot = pkt.m_equipSlot;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_EQUIP_MERCENARY, new PKT_HS2C_EQUIP_MERCENARY(ref result, ref mercenaryId, ref equipSlot).Serialize);
		}

		private void TakeMercenaryStones(W2Item stones, int count)
		{
			stones.m_itemBase.m_itemCount -= count;
			if (stones.m_itemBase.m_itemCount <= 0)
			{
				m_account.RemoveItem(stones.m_itemBase.m_itemId);
			}
			List<W2Item> items = new List<W2Item> { stones };
			Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref items).Serialize);
		}

		private void PushMercenaries(params W2MercenaryInfo[] mercenaries)
		{
			List<W2MercenaryInfo> list = new List<W2MercenaryInfo>(mercenaries);
			Push(HS_C_Protocol.HS2C_GET_MERCENARY_LIST, new PKT_HS2C_GET_MERCENARY_LIST(ref list).Serialize);
		}
	}
}
