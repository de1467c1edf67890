// Table builder: turns the text sources Resources/data/NAME.txt into the binary NAME.bytes that
// KDataManager.LoadAssetWithLoopCallback reads.
//
// Source format (UTF-8, one line per row, cells separated by one TAB):
//   line 1   header: one cell per column in file order, "TYPE name", TYPE one of
//            i16 i32 i64 f32 str (the KDataManager readers ShortAtOffset, IntAtOffset,
//            Int64AtOffset, FloatAtOffset, StringAtOffset); the name is free text for people.
//   then     one row per line, exactly as many cells as the header. Numbers are written in
//            invariant culture (a leading '-' for negatives, '.' for decimals). A str cell is
//            taken as is; \t \n \r \\ inside it stand for TAB, newline, CR and backslash. An empty
//            str cell is the empty string.
//   Lines starting with '#' and empty lines are skipped.
//
// Output: [i16 row count] then per row [2 zero bytes][the columns], little-endian, strings as
// [i16 byte length][UTF-8 bytes]. No marker, so no integrity trailer. A table with no rows gets
// one padding byte, because the loader reads the first three bytes of every file.
//
// Usage: TableBuild <source dir> <output dir>
// Exit code 0 on success; 1 with "file:line: message" on standard error otherwise.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

public static class TableBuild
{
	class TableException : Exception
	{
		public TableException(string message) : base(message) { }
	}

	public static int Main(string[] args)
	{
		if (args.Length != 2)
		{
			Console.Error.WriteLine("usage: TableBuild <source dir> <output dir>");
			return 2;
		}

		string srcDir = args[0];
		string outDir = args[1];
		if (!Directory.Exists(srcDir))
		{
			Console.Error.WriteLine(srcDir + ": no such directory");
			return 2;
		}
		Directory.CreateDirectory(outDir);

		string[] files = Directory.GetFiles(srcDir, "*.txt");
		Array.Sort(files, StringComparer.Ordinal);
		int failed = 0;
		foreach (string file in files)
		{
			try
			{
				byte[] bytes = Build(file);
				string target = Path.Combine(outDir, Path.GetFileNameWithoutExtension(file) + ".bytes");
				WriteIfChanged(target, bytes);
			}
			catch (TableException e)
			{
				Console.Error.WriteLine(e.Message);
				failed++;
			}
		}

		Console.WriteLine(string.Format("TableBuild: {0} table(s) from {1}, {2} failed", files.Length - failed, srcDir, failed));
		return failed == 0 ? 0 : 1;
	}

	static void WriteIfChanged(string path, byte[] bytes)
	{
		if (File.Exists(path))
		{
			byte[] old = File.ReadAllBytes(path);
			if (old.AsSpan().SequenceEqual(bytes))
				return;
		}
		File.WriteAllBytes(path, bytes);
	}

	public static byte[] Build(string file)
	{
		string[] lines = File.ReadAllLines(file, new UTF8Encoding(false));
		string name = Path.GetFileName(file);

		string[] types = null;
		MemoryStream rows = new MemoryStream();
		int count = 0;
		for (int n = 0; n < lines.Length; ++n)
		{
			string line = lines[n].TrimEnd('\r');
			// A byte order mark at the start of the file is not part of the header.
			if (n == 0)
				line = line.TrimStart('\uFEFF');
			if (line.Length == 0 || line[0] == '#')
				continue;

			string where = name + ":" + (n + 1) + ": ";
			string[] cells = line.Split('\t');
			if (types == null)
			{
				types = new string[cells.Length];
				for (int i = 0; i < cells.Length; ++i)
				{
					string cell = cells[i].Trim();
					int space = cell.IndexOf(' ');
					string type = space < 0 ? cell : cell.Substring(0, space);
					if (type != "i16" && type != "i32" && type != "i64" && type != "f32" && type != "str")
						throw new TableException(where + "column " + (i + 1) + " has unknown type '" + type + "' (i16 i32 i64 f32 str)");
					types[i] = type;
				}
				continue;
			}

			if (cells.Length != types.Length)
				throw new TableException(where + cells.Length + " cells, the header has " + types.Length);

			// The loader skips two bytes before each row.
			rows.WriteByte(0);
			rows.WriteByte(0);
			for (int i = 0; i < cells.Length; ++i)
				WriteCell(rows, types[i], cells[i], where + "column " + (i + 1) + ": ");
			count++;
			if (count > short.MaxValue)
				throw new TableException(where + "more than " + short.MaxValue + " rows");
		}

		if (types == null)
			throw new TableException(name + ": no header line");

		MemoryStream result = new MemoryStream();
		WriteI16(result, (short)count);
		rows.WriteTo(result);
		if (result.Length < 3)
			result.WriteByte(0);
		return result.ToArray();
	}

	static void WriteCell(Stream s, string type, string cell, string where)
	{
		switch (type)
		{
			case "i16":
				{
					short v;
					if (!short.TryParse(cell.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
						throw new TableException(where + "'" + cell + "' is not an i16");
					WriteI16(s, v);
					break;
				}
			case "i32":
				{
					int v;
					if (!int.TryParse(cell.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
						throw new TableException(where + "'" + cell + "' is not an i32");
					Span<byte> b = stackalloc byte[4];
					BinaryPrimitives.WriteInt32LittleEndian(b, v);
					s.Write(b);
					break;
				}
			case "i64":
				{
					long v;
					if (!long.TryParse(cell.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
						throw new TableException(where + "'" + cell + "' is not an i64");
					Span<byte> b = stackalloc byte[8];
					BinaryPrimitives.WriteInt64LittleEndian(b, v);
					s.Write(b);
					break;
				}
			case "f32":
				{
					float v;
					if (!float.TryParse(cell.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
						throw new TableException(where + "'" + cell + "' is not an f32");
					Span<byte> b = stackalloc byte[4];
					BinaryPrimitives.WriteSingleLittleEndian(b, v);
					s.Write(b);
					break;
				}
			default:
				{
					byte[] text = Encoding.UTF8.GetBytes(Unescape(cell, where));
					if (text.Length > short.MaxValue)
						throw new TableException(where + "string longer than " + short.MaxValue + " bytes");
					WriteI16(s, (short)text.Length);
					s.Write(text, 0, text.Length);
					break;
				}
		}
	}

	static string Unescape(string cell, string where)
	{
		if (cell.IndexOf('\\') < 0)
			return cell;

		StringBuilder sb = new StringBuilder(cell.Length);
		for (int i = 0; i < cell.Length; ++i)
		{
			char c = cell[i];
			if (c != '\\')
			{
				sb.Append(c);
				continue;
			}
			if (i + 1 >= cell.Length)
				throw new TableException(where + "'\\' at the end of a cell");
			char e = cell[++i];
			switch (e)
			{
				case 't': sb.Append('\t'); break;
				case 'n': sb.Append('\n'); break;
				case 'r': sb.Append('\r'); break;
				case '\\': sb.Append('\\'); break;
				default: throw new TableException(where + "unknown escape '\\" + e + "'");
			}
		}
		return sb.ToString();
	}

	static void WriteI16(Stream s, short v)
	{
		Span<byte> b = stackalloc byte[2];
		BinaryPrimitives.WriteInt16LittleEndian(b, v);
		s.Write(b);
	}
}
