// Stand-in game server: the item rules of an account's warehouse (room, stacks, sell price, option rolls, item level) that the item handlers share.
using System;
using System.Collections.Generic;
using System.Globalization;
using TypeDefine;

namespace Server
{
	public partial class AccountState
	{
		/// <summary>
		/// The consumables the item handlers pay with or give: identify scrolls, refine stones
		/// (extracting gives them, refining takes them) and enchant stones (mastery).
		/// </summary>
		public const uint							IdentifyScrollIndex = 900005;
		public const uint							RefineStoneIndex = KUser.REFINE_STONE_INDEX;
		public const uint							EnchantStoneIndex = KUser.ENCHANT_STONE_INDEX;
		public const uint							DiamondIndex = 900001;
		public const uint							GoldIndex = (uint)KItemInfo.eBASIC.GOLD_900002;

		/// <summary>
		/// The package that makes identifying free.
		/// </summary>
		public const int							IdentifyPackageIndex = (int)eITEM_PACKAGE.IDENTITYITEM;

		/// <summary>
		/// The warehouse stack of a consumable, or null.
		/// </summary>
		public W2Item FindStack(uint itemIndex)
		{
			foreach (W2Item item in m_items.Values)
			{
				if (item.m_itemBase.m_itemIndex == itemIndex && IsInWarehouse(item))
				{
					return item;
				}
			}
			return null;
		}

		public int StackCount(uint itemIndex)
		{
			W2Item stack = FindStack(itemIndex);
			return stack != null ? stack.m_itemBase.m_itemCount : 0;
		}

		/// <summary>
		/// Adds count to the warehouse stack of itemIndex (made if there is none) and returns it.
		/// A random box is kept one item per box instead (the client's "open all" opens one item
		/// a box): the new boxes but the one returned go into made.
		/// </summary>
		public W2Item AddToStack(uint itemIndex, int count, List<W2Item> made)
		{
			if (Array.IndexOf(HostSession.ms_randomBoxes, itemIndex) >= 0)
			{
				for (; count > 1; --count)
				{
					made.Add(CreateItem(itemIndex, 1, 1));
				}
				return CreateItem(itemIndex, 1, 1);
			}
			W2Item stack = FindStack(itemIndex);
			if (stack == null)
			{
				return CreateItem(itemIndex, count, 1);
			}
			stack.m_itemBase.m_itemCount += count;
			return stack;
		}

		/// <summary>
		/// Takes count from the warehouse stack of itemIndex. An emptied stack is removed when
		/// removeEmpty (the client drops it itself, as identify scrolls), otherwise it stays at 0
		/// (the client keeps the stack it is sent). False (and nothing taken) when the stack has
		/// fewer.
		/// </summary>
		public bool TakeFromStack(uint itemIndex, int count, bool removeEmpty)
		{
			W2Item stack = FindStack(itemIndex);
			if (count <= 0)
			{
				return true;
			}
			if (stack == null || stack.m_itemBase.m_itemCount < count)
			{
				return false;
			}
			stack.m_itemBase.m_itemCount -= count;
			if (removeEmpty && stack.m_itemBase.m_itemCount <= 0)
			{
				RemoveItem(stack.m_itemBase.m_itemId);
			}
			return true;
		}

		/// <summary>
		/// The level the client shows: the item's base level plus its refine level.
		/// </summary>
		public static int ItemLevel(W2Item item)
		{
			return item.m_itemBase.m_itemOrigen + item.m_itemLevel;
		}

		/// <summary>
		/// An item's base value at its level, as KItemGenerator gives it: LEVELTABLE m_weapon for
		/// weapons, m_armor for armor, helmets, boots, gloves and wings, m_accesory for
		/// accessories (0 for other items).
		/// </summary>
		public static int ItemPerformance(W2Item item)
		{
			switch ((eITEM_TYPE)item.m_itemBase.m_itemType)
			{
			case eITEM_TYPE.WEAPON:
				return LevelTableValue(ItemLevel(item), "m_weapon");
			case eITEM_TYPE.ARMOR:
			case eITEM_TYPE.HELMET:
			case eITEM_TYPE.BOOTS:
			case eITEM_TYPE.GLOVES:
			case eITEM_TYPE.WING:
				return LevelTableValue(ItemLevel(item), "m_armor");
			case eITEM_TYPE.NECKLACE:
			case eITEM_TYPE.EARRING:
			case eITEM_TYPE.RING:
				return LevelTableValue(ItemLevel(item), "m_accesory");
			}
			return 0;
		}

		/// <summary>
		/// A LEVELTABLE column at a level (0 past the table).
		/// </summary>
		public static int LevelTableValue(int level, string column)
		{
			ServerTable table = ServerTables.Get("LEVELTABLE");
			string[] row = table != null ? table.FindRow(level) : null;
			return row != null ? table.GetInt(row, column) : 0;
		}

		/// <summary>
		/// The gold one refine step costs at an item level (LEVELTABLE m_itemLevelupPrice, what
		/// KDataManager.GetPriceItemGlow reads).
		/// </summary>
		public static int RefinePrice(int level)
		{
			return LevelTableValue(level, "m_itemLevelupPrice");
		}

		/// <summary>
		/// What selling gives: the stand-in pays the refine price of the item's level (the item
		/// tables have no price column).
		/// </summary>
		public static int SellPrice(W2Item item)
		{
			return RefinePrice(ItemLevel(item)) * Math.Max(1, item.m_itemBase.m_itemCount);
		}

		/// <summary>
		/// What extracting gives: refine stones, one more for each grade above NORMAL.
		/// </summary>
		public static int ExtractStones(W2Item item)
		{
			return item.m_itemBase.m_itemClass + 1;
		}

		public static bool IsGear(W2Item item)
		{
			return item.m_itemBase.m_itemType <= (ushort)eITEM_TYPE.WING;
		}

		/// <summary>
		/// Gives an item its options the way KItemGenerator.GenerateItem does: LEGEND and SET
		/// items get each option of their table row with both values rolled in the option's
		/// [min, max] and rounded up; lower grades get none.
		/// </summary>
		public void RollOptions(W2Item item)
		{
			item.m_options.Clear();
			if (item.m_itemBase.m_itemClass < (ushort)eITEM_CLASS.LEGEND)
			{
				return;
			}
			ServerItemRow row = ServerTables.FindItem(item.m_itemBase.m_itemIndex);
			ServerTable table = row != null ? ServerTables.Get(row.m_table) : null;
			ServerTable options = ServerTables.Get("OPTION");
			if (table == null || options == null)
			{
				return;
			}
			int count = table.GetInt(row.m_row, "m_optionCount");
			for (int i = 1; i <= count && i <= WorldDefine.OPTION_MAX_COUNT; ++i)
			{
				int optionIndex = table.GetInt(row.m_row, "m_option" + i);
				string[] option = optionIndex != 0 ? options.FindRow(optionIndex) : null;
				if (option == null)
				{
					continue;
				}
				ItemOption rolled = new ItemOption();
				rolled.m_optionIndex = (uint)optionIndex;
				rolled.m_optionValue = m_server.Roll(Float(options, option, "m_min0"), Float(options, option, "m_max0"));
				rolled.m_optionValue2 = m_server.Roll(Float(options, option, "m_min1"), Float(options, option, "m_max1"));
				item.m_options.Add(rolled);
			}
		}

		/// <summary>
		/// The gear of a type and grade in the item tables (ITEM_WEAPON, ITEM_ARMOR,
		/// ITEM_ACCESSORY) that the floor drops (ServerTables.Drops), by index.
		/// </summary>
		public static List<uint> GearOf(eITEM_TYPE type, eITEM_CLASS grade, int floor)
		{
			List<uint> found = new List<uint>();
			string[] names = { "ITEM_WEAPON", "ITEM_ARMOR", "ITEM_ACCESSORY" };
			for (int t = 0; t < names.Length; ++t)
			{
				ServerTable table = ServerTables.Get(names[t]);
				for (int i = 0; table != null && i < table.m_rows.Count; ++i)
				{
					string[] row = table.m_rows[i];
					if (table.Get(row, "m_type") == type.ToString() && table.Get(row, "m_class") == grade.ToString() && ServerTables.Drops(table, row, floor))
					{
						found.Add(uint.Parse(row[0], CultureInfo.InvariantCulture));
					}
				}
			}
			return found;
		}

		private static float Float(ServerTable table, string[] row, string column)
		{
			string cell = table.Get(row, column);
			return cell.Length == 0 ? 0 : float.Parse(cell, CultureInfo.InvariantCulture);
		}
	}

	public partial class ServerState
	{
		/// <summary>
		/// The draws (random boxes, option rolls, the cube) take their numbers from here; tests may
		/// seed it.
		/// </summary>
		public Random									m_itemRandom = new Random();

		/// <summary>
		/// A value in [min, max], rounded up (KItemGenerator's option roll).
		/// </summary>
		public int Roll(float min, float max)
		{
			return (int)Math.Ceiling(min + (max - min) * m_itemRandom.NextDouble());
		}
	}
}
