// Stand-in game server: host handlers for the mailbox: the mail list, and receiving mails into the warehouse.
using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// The mailbox (head 0), then GET_MY_MAIL_LIST_END, which ends the task and opens the
		/// mail window.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_GET_MY_MAIL_LIST)]
		private void OnGetMyMailList(ref PacketReader reader)
		{
			PKT_C2HS_GET_MY_MAIL_LIST pkt = new PKT_C2HS_GET_MY_MAIL_LIST(ref reader);
			List<W2MailInfo> mails = new List<W2MailInfo>(m_account.m_mails);
			Push(HS_C_Protocol.HS2C_GET_MY_MAIL_LIST, new PKT_HS2C_GET_MY_MAIL_LIST(ref mails).Serialize);
			byte result = (byte)PKT_HS2C_GET_MY_MAIL_LIST_END.Result.SUCCESS;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_GET_MY_MAIL_LIST_END, new PKT_HS2C_GET_MY_MAIL_LIST_END(ref result).Serialize);
		}

		/// <summary>
		/// Receives the mails: diamonds and gold go to the purse (CURRENT_MONEY), consumables onto
		/// their warehouse stack, other items are made in the warehouse (pushed as GET_MY_ITEMS),
		/// and the mail leaves the mailbox. Unknown ids are left out of the reply; NOT_HAVE_SLOT
		/// when the warehouse has no room for all the new items, and nothing changes.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_READ_MAILS)]
		private void OnReadMails(ref PacketReader reader)
		{
			PKT_C2HS_READ_MAILS pkt = new PKT_C2HS_READ_MAILS(ref reader);
			List<W2MailInfo> mails = new List<W2MailInfo>();
			int itemCount = 0;
			for (int i = 0; i < pkt.m_mailIDs.Count; ++i)
			{
				W2MailInfo mail = m_account.FindMail(pkt.m_mailIDs[i]);
				if (mail != null && !mails.Contains(mail))
				{
					mails.Add(mail);
					for (int j = 0; j < mail.m_item.Count; ++j)
					{
						uint index = mail.m_item[j].m_itemIndex;
						if (index != AccountState.DiamondIndex && index != AccountState.GoldIndex && (!IsStackedItem(index) || m_account.FindStack(index) == null))
						{
							++itemCount;
						}
					}
				}
			}

			byte result = (byte)PKT_HS2C_READ_MAILS.Result.SUCCESS;
			List<ulong> readIds = new List<ulong>();
			if (m_account.WarehouseItemCount() + itemCount > m_account.m_info.m_storageCount)
			{
				result = (byte)PKT_HS2C_READ_MAILS.Result.NOT_HAVE_SLOT;
			}
			else
			{
				List<W2Item> made = new List<W2Item>();
				bool money = false;
				for (int i = 0; i < mails.Count; ++i)
				{
					for (int j = 0; j < mails[i].m_item.Count; ++j)
					{
						W2SimpleItem content = mails[i].m_item[j];
						W2Item item = null;
						if (content.m_itemIndex == AccountState.DiamondIndex)
						{
							m_account.m_info.m_cash += content.m_itemCount;
							money = true;
						}
						else if (content.m_itemIndex == AccountState.GoldIndex)
						{
							m_account.m_info.m_gold += content.m_itemCount;
							money = true;
						}
						else if (IsStackedItem(content.m_itemIndex))
						{
							item = m_account.AddToStack(content.m_itemIndex, content.m_itemCount, made);
						}
						else
						{
							item = m_account.CreateItem(content.m_itemIndex, content.m_itemCount, content.m_itemOrigen);
						}
						if (item != null && !made.Contains(item))
						{
							made.Add(item);
						}
					}
					m_account.m_mails.Remove(mails[i]);
					readIds.Add(mails[i].m_mailId);
				}
				if (made.Count > 0)
				{
					Push(HS_C_Protocol.HS2C_GET_MY_ITEMS, new PKT_HS2C_GET_MY_ITEMS(ref made).Serialize);
				}
				if (money)
				{
					PushCurrentMoney();
				}
			}
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_READ_MAILS, new PKT_HS2C_READ_MAILS(ref result, ref readIds).Serialize);
		}
	}

	public partial class HostSession
	{
		/// <summary>
		/// A consumable (its item table row says so): it goes onto the warehouse stack.
		/// </summary>
		private static bool IsStackedItem(uint itemIndex)
		{
			ServerItemRow row = ServerTables.FindItem(itemIndex);
			return row != null && row.m_type == eITEM_TYPE.CONSUMABLE;
		}
	}

	public partial class AccountState
	{
		/// <summary>
		/// Items in the warehouse: not equipped, not a slotted rune, not in the bag or the item
		/// book (the client's reading of GET_MY_ITEMS).
		/// </summary>
		public int WarehouseItemCount()
		{
			int count = 0;
			foreach (W2Item item in m_items.Values)
			{
				if (item.m_equipSlot == 0 && item.m_runeSlot == 0 && item.m_inTravelBag != 1 && item.m_inItemBook != 1)
				{
					++count;
				}
			}
			return count;
		}
	}
}
