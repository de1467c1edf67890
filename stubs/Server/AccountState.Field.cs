// Stand-in game server: an account's dungeon run (the floor being played, the floor monsters, floor reports, the portal floor) and the floor rules read from MAP and MAP_BOSSMONSTER_TABLE.
using System;
using System.Collections.Generic;
using TypeDefine;

namespace Server
{
	public partial class AccountState
	{
		/// <summary>
		/// Diamonds a revival costs without an apple (ConfigData m_resurrectionCont).
		/// </summary>
		public const int RESURRECTION_DIAMONDS = 50;

		/// <summary>
		/// The revival apple, used before diamonds.
		/// </summary>
		public const int RESURRECTION_ITEM_INDEX = 900009;

		/// <summary>
		/// The floor entered and not yet reported (ENTER_WORLD, END_FLOOR), 0 outside the dungeon.
		/// </summary>
		public int									m_fieldFloor;

		/// <summary>
		/// The last floor report taken (END_FLOOR / RETURN_LOBBY): floor, exp, gold, kills, items.
		/// </summary>
		public FieldReport						m_lastFieldReport;

		/// <summary>
		/// The use numbers of USE_ITEM requests taken (a number is used once).
		/// </summary>
		public HashSet<int>							m_useSeqNumbers = new HashSet<int>();

		/// <summary>
		/// The growth package of that index is owned.
		/// </summary>
		public bool HasPackage(int packageIndex)
		{
			return m_packages.Exists(delegate (W2PackageInfo p) { return p.m_packageIndex == packageIndex; });
		}

		/// <summary>
		/// How many of the item index the warehouse holds.
		/// </summary>
		public int FieldItemCount(int itemIndex)
		{
			int count = 0;
			foreach (W2Item item in m_items.Values)
			{
				if ((int)item.m_itemBase.m_itemIndex == itemIndex && IsInWarehouse(item))
				{
					count += item.m_itemBase.m_itemCount;
				}
			}
			return count;
		}

		/// <summary>
		/// Takes one of the item index from the warehouse; the stack it came from (count may be 0,
		/// then it is gone), or null when there is none.
		/// </summary>
		public W2Item FieldTakeOne(int itemIndex)
		{
			foreach (W2Item item in m_items.Values)
			{
				if ((int)item.m_itemBase.m_itemIndex == itemIndex && IsInWarehouse(item) && item.m_itemBase.m_itemCount > 0)
				{
					item.m_itemBase.m_itemCount -= 1;
					if (item.m_itemBase.m_itemCount == 0)
					{
						RemoveItem(item.m_itemBase.m_itemId);
					}
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Items in the travel bag.
		/// </summary>
		public int TravelBagItemCount()
		{
			int count = 0;
			foreach (W2Item item in m_items.Values)
			{
				if (item.m_inTravelBag == 1)
				{
					++count;
				}
			}
			return count;
		}

		/// <summary>
		/// Puts floor loot into the travel bag (one slot per item) as new items, as many as the
		/// bag has free slots for; gear stays unidentified, as the client makes it. Loot the client
		/// sent without an index (its gear and rune drops) becomes an item the floor drops of its
		/// type (DropIndex); a rune letter goes to the letters. The new items, or null and nothing
		/// added when an item is unknown.
		/// </summary>
		public List<W2Item> AddFloorLoot(List<W2SimpleItem> loot, int floor)
		{
			int free = m_hero.m_travelBagSlotCount - TravelBagItemCount();
			if (loot.Count > free)
			{
				loot = loot.GetRange(0, Math.Max(0, free));
			}
			for (int i = 0; i < loot.Count; ++i)
			{
				if (loot[i].m_itemIndex == 0)
				{
					loot[i].m_itemIndex = ServerTables.DropIndex((eITEM_TYPE)loot[i].m_itemType, (eITEM_CLASS)loot[i].m_itemClass, floor, m_server.m_itemRandom);
				}
				if (ServerTables.FindItem(loot[i].m_itemIndex) == null || loot[i].m_itemCount < 1)
				{
					return null;
				}
			}
			List<W2Item> added = new List<W2Item>();
			for (int i = 0; i < loot.Count; ++i)
			{
				if (ServerTables.FindItem(loot[i].m_itemIndex).m_table == "ITEM_RUNEALPHABET")
				{
					AddRuneLetters((int)loot[i].m_itemIndex, loot[i].m_itemCount);
					continue;
				}
				W2Item item = CreateItem(loot[i].m_itemIndex, loot[i].m_itemCount, floor);
				item.m_itemBase.m_itemClass = loot[i].m_itemClass;
				item.m_itemBase.m_isIdentifyed = (byte)(IsGear(item) ? 0 : 1);
				item.m_inTravelBag = 1;
				added.Add(item);
			}
			return added;
		}

		/// <summary>
		/// Adds exp and sets the level the LEVELTABLE m_exp thresholds give (the total a level
		/// ends at) and that level's stats; true when the level rose.
		/// </summary>
		public bool AddHeroExp(long exp)
		{
			m_hero.m_exp += exp;
			ServerTable levels = ServerTables.Get("LEVELTABLE");
			int level = m_hero.m_heroLevel;
			while (level < WorldDefine.DUGEON_MAX_FLOOR)
			{
				string[] row = levels.FindRow(level);
				if (row == null || long.Parse(levels.Get(row, "m_exp")) > m_hero.m_exp)
				{
					break;
				}
				++level;
			}
			bool up = level != m_hero.m_heroLevel;
			m_hero.m_heroLevel = level;
			if (up)
			{
				// The stats of the level, as the client's KChampionInfo.LevelUp sets them.
				string[] row = levels.FindRow(level);
				m_hero.m_statusInfo.m_str = levels.GetInt(row, "m_str");
				m_hero.m_statusInfo.m_vit = levels.GetInt(row, "m_vit");
				m_hero.m_statusInfo.m_int = levels.GetInt(row, "m_int");
			}
			return up;
		}

		/// <summary>
		/// Monsters on a floor: MAP's m_count of the floor's row (a floor without a row has the
		/// row below it) and MAP_BOSSMONSTER_TABLE's bosses of the floor; -1 when MAP has no row
		/// at or below the floor.
		/// </summary>
		public static int FloorMonsterCount(int floor, out int bossCount)
		{
			bossCount = 0;
			ServerTable map = ServerTables.Get("MAP");
			int count = -1;
			int best = 0;
			for (int i = 0; i < map.m_rows.Count; ++i)
			{
				int rowFloor = map.GetInt(map.m_rows[i], "m_floor");
				if (rowFloor <= floor && rowFloor > best)
				{
					best = rowFloor;
					count = map.GetInt(map.m_rows[i], "m_count");
				}
			}
			ServerTable bosses = ServerTables.Get("MAP_BOSSMONSTER_TABLE");
			for (int i = 0; bosses != null && i < bosses.m_rows.Count; ++i)
			{
				if (bosses.GetInt(bosses.m_rows[i], "m_floor") != floor)
				{
					continue;
				}
				for (int b = 1; b <= 5; ++b)
				{
					if (bosses.GetInt(bosses.m_rows[i], "m_bossIndex" + b) != 0)
					{
						++bossCount;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// The floor's monster list (DROP_ITEM_COUNT): one entry per monster and boss, all of the
		/// normal grade.
		/// </summary>
		public static List<W2MonsterInfo> FloorMonsters(int floor)
		{
			int bossCount;
			int count = FloorMonsterCount(floor, out bossCount);
			List<W2MonsterInfo> monsters = new List<W2MonsterInfo>();
			for (int i = 0; i < count + bossCount; ++i)
			{
				W2MonsterInfo info = new W2MonsterInfo();
				info.m_monsterType = (int)eUNIT_GRADE.NORMAL;
				monsters.Add(info);
			}
			return monsters;
		}
	}

	/// <summary>
	/// One floor report as the client sent it.
	/// </summary>
	public class FieldReport
	{
		public byte									m_returnType;
		public int									m_floor;
		public int									m_exp;
		public int									m_gold;
		public MonsterKillInfo						m_kills;
		public List<W2SimpleItem>					m_items;
	}
}
