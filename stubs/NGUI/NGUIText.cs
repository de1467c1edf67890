// Small working replacement for NGUI's NGUIText: the label alignment values and StripSymbols (removes NGUI's [..] markup from a string).
using System.Text;

public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
		Justified,
	}

	/// <summary>
	/// Removes the markup a label would interpret: colours [rrggbb] and [rrggbbaa], alpha [aa],
	/// [-], [b] [i] [u] [s] [c] [sub] [sup] and their closing forms, [url=...] and [/url].
	/// Any other bracket is kept as text.
	/// </summary>
	public static string StripSymbols(string text)
	{
		if (text == null)
			return null;
		StringBuilder sb = new StringBuilder(text.Length);
		int i = 0;
		while (i < text.Length)
		{
			if (text[i] == '[')
			{
				int len = SymbolLength(text, i);
				if (len > 0)
				{
					i += len;
					continue;
				}
			}
			sb.Append(text[i]);
			++i;
		}
		return sb.ToString();
	}

	/// <summary>
	/// Length of the markup symbol starting at index (which holds '['), or 0 if none starts there.
	/// </summary>
	static int SymbolLength(string text, int index)
	{
		int close = text.IndexOf(']', index + 1);
		if (close < 0)
			return 0;
		string inner = text.Substring(index + 1, close - index - 1);
		int len = close - index + 1;

		switch (inner)
		{
			case "-":
			case "b": case "/b":
			case "i": case "/i":
			case "u": case "/u":
			case "s": case "/s":
			case "c": case "/c":
			case "sub": case "/sub":
			case "sup": case "/sup":
			case "/url":
				return len;
		}
		if (inner.StartsWith("url="))
			return len;
		if ((inner.Length == 2 || inner.Length == 6 || inner.Length == 8) && IsHex(inner))
			return len;
		return 0;
	}

	static bool IsHex(string s)
	{
		foreach (char c in s)
		{
			bool hex = (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
			if (!hex)
				return false;
		}
		return true;
	}
}
