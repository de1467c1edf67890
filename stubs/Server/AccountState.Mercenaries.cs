// Stand-in game server: an account's mercenaries (pets) and what growing one costs (LEVELTABLE).
using TypeDefine;

namespace Server
{
	public partial class AccountState
	{
		public W2MercenaryInfo FindMercenary(ulong mercenaryId)
		{
			return m_mercenaries.Find(delegate (W2MercenaryInfo m) { return m.m_mercenaryId == mercenaryId; });
		}

		/// <summary>
		/// Growing a mercenary from level to level + count costs the LEVELTABLE m_needGold and
		/// m_needSoulStone of each level passed (level .. level + count - 1). False when a level is
		/// past the table or the top level.
		/// </summary>
		public static bool MercenaryGrowCost(int level, int count, out long gold, out int soulStones)
		{
			gold = 0;
			soulStones = 0;
			ServerTable levels = ServerTables.Get("LEVELTABLE");
			if (levels == null || count < 1 || level < 1 || level + count > WorldDefine.DUGEON_MAX_FLOOR)
			{
				return false;
			}
			for (int i = level; i < level + count; ++i)
			{
				string[] row = levels.FindRow(i);
				if (row == null)
				{
					return false;
				}
				gold += levels.GetInt(row, "m_needGold");
				soulStones += levels.GetInt(row, "m_needSoulStone");
			}
			return true;
		}
	}
}
