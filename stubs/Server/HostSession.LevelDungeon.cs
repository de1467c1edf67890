// Stand-in game server: host handler for the level dungeon's quick clear: honor in, experience out.
using HS_C_Packet;
using PelveVio;
using TypeDefine;

namespace Server
{
	public partial class HostSession
	{
		/// <summary>
		/// Clears a LEVEL_DUNGEON row count times (-1: as often as the honor pays for) at
		/// m_clearUseHonor honor each, for m_getExp experience each. UNKNOWN_ERROR for an unknown
		/// row, a row above the hero's top floor (floor 0 counts as 1), or too little honor.
		/// Pushes the honor left and the hero's experience and level.
		/// </summary>
		[HostHandler(HS_C_Protocol.C2HS_QUICK_REWARD_LEVEL_DUNGEON)]
		private void OnQuickRewardLevelDungeon(ref PacketReader reader)
		{
			PKT_C2HS_QUICK_REWARD_LEVEL_DUNGEON pkt = new PKT_C2HS_QUICK_REWARD_LEVEL_DUNGEON(ref reader);
			ServerTable table = ServerTables.Get("LEVEL_DUNGEON");
			string[] row = table.FindRow(pkt.m_dungeonIndex);
			byte result = (byte)PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON.Result.UNKNOWN_ERROR;
			long exp = 0;
			int levelUps = 0;
			if (row != null && table.GetInt(row, "m_floor") <= System.Math.Max(1, m_account.m_hero.m_worldInfo.m_topFloor))
			{
				int price = table.GetInt(row, "m_clearUseHonor");
				int count = pkt.m_count == -1 && price > 0 ? m_account.m_info.m_honorPoint / price : pkt.m_count;
				if (count > 0 && (long)price * count <= m_account.m_info.m_honorPoint)
				{
					m_account.m_info.m_honorPoint -= price * count;
					exp = long.Parse(table.Get(row, "m_getExp")) * count;
					int level = m_account.m_hero.m_heroLevel;
					m_account.AddHeroExp(exp);
					levelUps = m_account.m_hero.m_heroLevel - level;
					result = (byte)PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON.Result.SUCCESS;

					PushCurrentMoney();
					long total = m_account.m_hero.m_exp;
					int heroLevel = m_account.m_hero.m_heroLevel;
					HeroStatus status = m_account.m_hero.m_statusInfo;
					Push(HS_C_Protocol.HS2C_UPDATE_HERO_INFO, new PKT_HS2C_UPDATE_HERO_INFO(ref total, ref heroLevel, ref status).Serialize);
				}
			}
			int index = pkt.m_dungeonIndex;
			Reply(pkt.m_taskId, HS_C_Protocol.HS2C_QUICK_REWARD_LEVEL_DUNGEON, new PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON(ref result, ref index, ref exp, ref levelUps).Serialize);
		}
	}
}
