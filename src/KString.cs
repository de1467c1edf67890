/// <summary>
/// String formatting helpers used for every text the game shows.
/// </summary>
public static class KString
{
	/// <summary>
	/// string.Format under the game's own name.
	/// </summary>
	public static string Format(string format, params object[] args)
	{
		return string.Format(format, args);
	}

	/// <summary>
	/// Formats one value and cuts the result at the first cut string:
	/// FormatSubstring("{0:N}", ".", 12345) gives "12,345" (the ".00" is dropped).
	/// </summary>
	public static string FormatSubstring(string format, string cut, object value)
	{
		string text = string.Format(format, value);
		int index = text.IndexOf(cut, System.StringComparison.Ordinal);
		if (index < 0)
			return text;

		return text.Substring(0, index);
	}

	/// <summary>
	/// Formats one value and keeps offset characters from the first cut string on, the cut string
	/// included: FormatSubstringOffset("{0:F3}", ".", 3, 1.25f) gives "1.25".
	/// </summary>
	public static string FormatSubstringOffset(string format, string cut, int offset, float value)
	{
		string text = string.Format(format, value);
		int index = text.IndexOf(cut, System.StringComparison.Ordinal);
		if (index < 0 || text.Length <= index + offset)
			return text;

		return text.Substring(0, index + offset);
	}
}
