// Stand-in game server: host handlers for wearing and taking off a costume, and the owned costumes sent on the way to the lobby.
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// Wears an owned costume (one at a time).
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_EQUIP_COSTUME_ITEM)]
		private void OnEquipCostumeItem(ref PacketReader reader)
		{
			PKT_C2HS_EQUIP_COSTUME_ITEM pkt = new PKT_C2HS_EQUIP_COSTUME_ITEM(ref reader);
			byte result = (byte)PKT_HS2C_EQUIP_COSTUME_ITEM.Result.UNKNOWN_ERROR;
			W2CostumeInfo costume = m_account.FindCostume(pkt.m_costumeId);
			if (costume != null)
			{
				foreach (W2CostumeInfo other in m_account.m_costumes)
				{
					other.m_equipSlot = 0;
				}
				costume.m_equipSlot = 1;
				result = (byte)PKT_HS2C_EQUIP_COSTUME_ITEM.Result.SUCCESS;
			}
			ulong costumeId = pkt.m_costumeId;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_EQUIP_COSTUME_ITEM, new PKT_HS2C_EQUIP_COSTUME_ITEM(ref result, ref costumeId).Serialize);
		}

		/// <summary>
		/// Takes off the costume worn.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_UNEQUIP_COSTUME_ITEM)]
		private void OnUnEquipCostumeItem(ref PacketReader reader)
		{
			PKT_C2HS_UNEQUIP_COSTUME_ITEM pkt = new PKT_C2HS_UNEQUIP_COSTUME_ITEM(ref reader);
			byte result = (byte)PKT_HS2C_UNEQUIP_COSTUME_ITEM.Result.UNKNOWN_ERROR;
			W2CostumeInfo costume = m_account.FindCostume(pkt.m_costumeId);
			if (costume != null && costume.m_equipSlot != 0)
			{
				costume.m_equipSlot = 0;
				result = (byte)PKT_HS2C_UNEQUIP_COSTUME_ITEM.Result.SUCCESS;
			}
			ulong costumeId = pkt.m_costumeId;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_UNEQUIP_COSTUME_ITEM, new PKT_HS2C_UNEQUIP_COSTUME_ITEM(ref result, ref costumeId).Serialize);
		}

		/// <summary>
		/// The owned costumes (head 0), sent with the package status on the way to the lobby.
		/// </summary>
		private void PushCostumes()
		{
			List<W2CostumeInfo> costumes = m_account.m_costumes;
			Push(HS_C_Protocol.HS2C_COSTUME_STATUS_INFO, new PKT_HS2C_COSTUME_STATUS_INFO(ref costumes).Serialize);
		}
	}
}
