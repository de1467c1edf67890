// Stand-in game server: an account's shop state (store bills waiting for their purchase, store orders already granted, the ad being watched) and paying, mailing goods and sending the balances.
using System.Collections.Generic;
using TypeDefine;

namespace Server
{
	/// <summary>
	/// A store purchase the server asked the client to make (HS2C_CREATE_BILL): which row of
	/// which table it buys and the product id sent (without the client's "_g").
	/// </summary>
	public class ShopBill
	{
		public ulong			m_transactionId;
		public string			m_table;
		public int				m_index;
		public string			m_productId;
	}

	public partial class AccountState
	{
		/// <summary>
		/// Bills made and not yet paid, by transaction id (the purchase's developerPayload).
		/// </summary>
		public Dictionary<ulong, ShopBill>			m_bills = new Dictionary<ulong, ShopBill>();

		/// <summary>
		/// The store order ids already granted (CHECK_BILL answers ALREADY_CONSUM for them).
		/// </summary>
		public HashSet<string>						m_grantedOrders = new HashSet<string>();

		/// <summary>
		/// The SHOP index of the ad begun (BEGIN_AD) and not yet ended, or 0.
		/// </summary>
		public int									m_adShopIndex;

		/// <summary>
		/// Takes price of the currency (ePRICE_TYPE: GOLD, DIAMOND, MILEAGE); false, and nothing
		/// taken, when the account has less or the type is not a currency.
		/// </summary>
		public bool Pay(ePRICE_TYPE type, long price)
		{
			if (price < 0)
			{
				return false;
			}
			switch (type)
			{
			case ePRICE_TYPE.GOLD:
				if (m_info.m_gold < price)
				{
					return false;
				}
				m_info.m_gold -= price;
				return true;
			case ePRICE_TYPE.DIAMOND:
				if (m_info.m_cash < price)
				{
					return false;
				}
				m_info.m_cash -= (int)price;
				return true;
			case ePRICE_TYPE.MILEAGE:
				if (m_info.m_mileageRemainCount < price)
				{
					return false;
				}
				m_info.m_mileageRemainCount -= (int)price;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Mails the goods of a SHOP / SHOPMILEAGE row (m_itemIndex x m_itemCount and the bonus)
		/// to the account, and returns the mail.
		/// </summary>
		public W2MailInfo MailShopGoods(ServerTable table, string[] row)
		{
			W2MailInfo mail = new W2MailInfo();
			mail.m_mailTitle = table.Get(row, "m_description");
			mail.m_sender = "Shop";
			AddMailItem(mail, table.GetInt(row, "m_itemIndex"), table.GetInt(row, "m_itemCount"));
			AddMailItem(mail, table.GetInt(row, "m_bonusItemIndex"), table.GetInt(row, "m_bonusItemCount"));
			return AddMail(mail);
		}

		/// <summary>
		/// Mails a bought package's bonus (m_bonusIndex x m_bonusCount), and for a package that is
		/// sold as its item, that item (m_itemIndex, one), titled with its name.
		/// </summary>
		public W2MailInfo MailPackageItem(ServerTable table, string[] row, bool withItem)
		{
			W2MailInfo mail = new W2MailInfo();
			mail.m_mailTitle = table.Get(row, "m_name");
			mail.m_sender = "Shop";
			if (withItem)
			{
				AddMailItem(mail, table.GetInt(row, "m_itemIndex"), 1);
			}
			AddMailItem(mail, table.GetInt(row, "m_bonusIndex"), table.GetInt(row, "m_bonusCount"));
			return AddMail(mail);
		}

		private static void AddMailItem(W2MailInfo mail, int itemIndex, int count)
		{
			if (itemIndex == 0 || count <= 0)
			{
				return;
			}
			W2SimpleItem item = new W2SimpleItem();
			ServerItemRow row = ServerTables.FindItem((uint)itemIndex);
			if (row != null)
			{
				item.m_itemClass = (ushort)row.m_class;
				item.m_itemType = (ushort)row.m_type;
			}
			item.m_itemIndex = (uint)itemIndex;
			item.m_itemCount = count;
			item.m_isIdentifyed = 1;
			mail.m_item.Add(item);
		}

		/// <summary>
		/// A new bill for a store product (SHOP or SHOPPACKAGE row index) with a new transaction id.
		/// </summary>
		public ShopBill CreateBill(string table, int index, string productId)
		{
			ShopBill bill = new ShopBill();
			bill.m_transactionId = m_server.NewBillId();
			bill.m_table = table;
			bill.m_index = index;
			bill.m_productId = productId;
			m_bills.Add(bill.m_transactionId, bill);
			return bill;
		}
	}

	public partial class ServerState
	{
		private ulong									m_lastBillId = 6000000;

		public ulong NewBillId()
		{
			return ++m_lastBillId;
		}
	}
}
