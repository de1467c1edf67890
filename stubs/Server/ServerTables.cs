// Stand-in game server: reads the game's table text sources (Resources/data/NAME.txt) that the server's answers need.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Server
{
	/// <summary>
	/// One table text source: '#' lines are comments, the first other line names the columns
	/// ("type name" cells, tab-separated), every further line is a row of tab-separated cells.
	/// </summary>
	public class ServerTable
	{
		public List<string>			m_columns = new List<string>();
		public List<string[]>		m_rows = new List<string[]>();

		public int Column(string name)
		{
			return m_columns.IndexOf(name);
		}

		/// <summary>
		/// The row whose first cell is index, or null.
		/// </summary>
		public string[] FindRow(int index)
		{
			string key = index.ToString(CultureInfo.InvariantCulture);
			for (int i = 0; i < m_rows.Count; ++i)
			{
				if (m_rows[i].Length > 0 && m_rows[i][0] == key)
				{
					return m_rows[i];
				}
			}
			return null;
		}

		public string Get(string[] row, string column)
		{
			int i = Column(column);
			if (i < 0)
			{
				throw new ArgumentException("no column " + column);
			}
			return i < row.Length ? row[i] : "";
		}

		public int GetInt(string[] row, string column)
		{
			string cell = Get(row, column);
			return cell.Length == 0 ? 0 : int.Parse(cell, CultureInfo.InvariantCulture);
		}

		public static ServerTable Parse(string[] lines)
		{
			ServerTable table = new ServerTable();
			bool header = true;
			for (int i = 0; i < lines.Length; ++i)
			{
				string line = lines[i].TrimEnd('\r');
				if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
				{
					continue;
				}
				string[] cells = line.Split('\t');
				if (header)
				{
					for (int c = 0; c < cells.Length; ++c)
					{
						int space = cells[c].IndexOf(' ');
						table.m_columns.Add(space < 0 ? cells[c] : cells[c].Substring(space + 1));
					}
					header = false;
				}
				else
				{
					table.m_rows.Add(cells);
				}
			}
			return table;
		}
	}

	/// <summary>
	/// An item's table row as the server needs it.
	/// </summary>
	public class ServerItemRow
	{
		public string			m_table;
		public string[]			m_row;
		public eITEM_TYPE		m_type;
		public eITEM_CLASS		m_class;
	}

	public static class ServerTables
	{
		/// <summary>
		/// The item tables; an item index is looked up in each.
		/// </summary>
		private static readonly string[] ms_itemTables = { "ITEM_WEAPON", "ITEM_ARMOR", "ITEM_ACCESSORY", "ITEM_CONSUMABLE", "ITEM_RUNE", "ITEM_RUNEALPHABET" };

		private static Dictionary<string, ServerTable> ms_tables = new Dictionary<string, ServerTable>();

		/// <summary>
		/// The folder with the NAME.txt sources. Unset: the first Resources/data found beside the
		/// program or above it.
		/// </summary>
		public static string DataFolder;

		/// <summary>
		/// The table NAME (read once), or null when it has no source.
		/// </summary>
		public static ServerTable Get(string name)
		{
			lock (ms_tables)
			{
				ServerTable table;
				if (ms_tables.TryGetValue(name, out table))
				{
					return table;
				}
				string folder = DataFolder ?? FindDataFolder();
				string path = folder != null ? Path.Combine(folder, name + ".txt") : null;
				table = (path != null && File.Exists(path)) ? ServerTable.Parse(File.ReadAllLines(path)) : null;
				ms_tables.Add(name, table);
				return table;
			}
		}

		/// <summary>
		/// The item of that index in the item tables, or null.
		/// </summary>
		public static ServerItemRow FindItem(uint itemIndex)
		{
			for (int i = 0; i < ms_itemTables.Length; ++i)
			{
				ServerTable table = Get(ms_itemTables[i]);
				string[] row = table != null ? table.FindRow((int)itemIndex) : null;
				if (row == null)
				{
					continue;
				}
				ServerItemRow item = new ServerItemRow();
				item.m_table = ms_itemTables[i];
				item.m_row = row;
				item.m_type = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), table.Get(row, "m_type"));
				item.m_class = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), table.Get(row, "m_class"));
				return item;
			}
			return null;
		}

		/// <summary>
		/// Whether a floor drops the item row (an item starts at its floor's level): its
		/// m_dropFloor is 1..floor, and an item that evolves (m_transformItemIndex) at its
		/// m_maxEnchantLevel is found only up to that level.
		/// </summary>
		public static bool Drops(ServerTable table, string[] row, int floor)
		{
			int dropFloor = table.Column("m_dropFloor") >= 0 ? table.GetInt(row, "m_dropFloor") : 0;
			bool evolves = table.Column("m_transformItemIndex") >= 0 && table.GetInt(row, "m_transformItemIndex") != 0;
			return dropFloor >= 1 && dropFloor <= floor && !(evolves && table.GetInt(row, "m_maxEnchantLevel") < floor);
		}

		/// <summary>
		/// An item a floor drops for a drop of that type and class: drawn among the item rows of
		/// the type that the floor drops (Drops), of the class when some are; 0 when none.
		/// </summary>
		public static uint DropIndex(eITEM_TYPE type, eITEM_CLASS itemClass, int floor, Random random)
		{
			List<uint> all = new List<uint>();
			List<uint> ofClass = new List<uint>();
			for (int i = 0; i < ms_itemTables.Length; ++i)
			{
				ServerTable table = Get(ms_itemTables[i]);
				for (int r = 0; table != null && r < table.m_rows.Count; ++r)
				{
					string[] row = table.m_rows[r];
					if (table.Get(row, "m_type") != type.ToString() || !Drops(table, row, floor))
					{
						continue;
					}
					all.Add(uint.Parse(row[0], CultureInfo.InvariantCulture));
					if (table.Get(row, "m_class") == itemClass.ToString())
					{
						ofClass.Add(all[all.Count - 1]);
					}
				}
			}
			List<uint> pool = ofClass.Count > 0 ? ofClass : all;
			return pool.Count > 0 ? pool[random.Next(pool.Count)] : 0;
		}

		private static string FindDataFolder()
		{
			string dir = AppContext.BaseDirectory;
			while (dir != null)
			{
				string candidate = Path.Combine(dir, "Resources", "data");
				if (Directory.Exists(candidate))
				{
					return candidate;
				}
				dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
			}
			return null;
		}
	}
}
