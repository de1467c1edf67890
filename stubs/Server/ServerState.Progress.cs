// Stand-in game server: the server-wide coupon codes (C2HS_USE_CUPON) and the devices holding a guest record (the iOS link prompt), both read from ServerData.txt at the start.
using System;
using System.Collections.Generic;
using TypeDefine;

namespace Server
{
	/// <summary>
	/// One coupon code: the items it mails, and whether one account's use spends it for all.
	/// </summary>
	public class Coupon
	{
		public List<W2SimpleItem>						m_items = new List<W2SimpleItem>();
		public bool										m_singleUse;
		public bool										m_spent;
	}

	public partial class ServerState
	{
		/// <summary>
		/// The valid coupon codes (case-insensitive).
		/// </summary>
		public Dictionary<string, Coupon>				m_coupons = new Dictionary<string, Coupon>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// The device ids that hold a guest record (an account named by the device id): the
		/// front server answers their sign-in with HAVE_DEVICE_INFO (6) until the record is
		/// linked to Game Center or deleted (C2FR_DELETE_GUEST_INFO).
		/// </summary>
		public HashSet<string>							m_guestDevices = new HashSet<string>(StringComparer.Ordinal);

		/// <summary>
		/// Makes a code valid; it mails count of itemIndex to whoever uses it.
		/// </summary>
		public Coupon AddCoupon(string code, uint itemIndex, int count, bool singleUse)
		{
			Coupon coupon = new Coupon();
			W2SimpleItem item = new W2SimpleItem();
			item.m_itemIndex = itemIndex;
			item.m_itemCount = count;
			coupon.m_items.Add(item);
			coupon.m_singleUse = singleUse;
			m_coupons[code] = coupon;
			return coupon;
		}
	}
}
