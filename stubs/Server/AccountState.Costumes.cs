// Stand-in game server: an account's costumes (ITEM_COSTUME), owned and worn.
using System.Collections.Generic;
using TypeDefine;

namespace Server
{
	public partial class AccountState
	{
		/// <summary>
		/// The costumes owned (HS2C_COSTUME_STATUS_INFO); m_equipSlot 1 is the one worn.
		/// </summary>
		public List<W2CostumeInfo>					m_costumes = new List<W2CostumeInfo>();

		/// <summary>
		/// Gives the account the ITEM_COSTUME costumeIndex (a bought costume package) with a new
		/// id; the one it has if owned already, null if there is no such costume.
		/// </summary>
		public W2CostumeInfo AddCostume(int costumeIndex)
		{
			ServerTable costumes = ServerTables.Get("ITEM_COSTUME");
			if (costumes == null || costumes.FindRow(costumeIndex) == null)
			{
				return null;
			}
			W2CostumeInfo costume = m_costumes.Find(delegate (W2CostumeInfo c) { return c.m_costumeIndex == costumeIndex; });
			if (costume == null)
			{
				costume = new W2CostumeInfo();
				costume.m_costumeID = m_server.NewItemId();
				costume.m_costumeIndex = costumeIndex;
				m_costumes.Add(costume);
			}
			return costume;
		}

		public W2CostumeInfo FindCostume(ulong costumeId)
		{
			return m_costumes.Find(delegate (W2CostumeInfo c) { return c.m_costumeID == costumeId; });
		}
	}
}
