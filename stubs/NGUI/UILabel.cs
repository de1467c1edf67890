// Small working replacement for NGUI's UILabel: a widget holding its text, font size, line limit, alignment and gradient (nothing is drawn).
using UnityEngine;

public class UILabel : UIWidget
{
	string m_text = "";
	public int fontSize = 16;
	public int maxLineCount;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public bool applyGradient;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

	/// <summary>
	/// Never null: setting null gives an empty string.
	/// </summary>
	public string text
	{
		get { return m_text; }
		set { m_text = value ?? ""; }
	}

	/// <summary>
	/// Size the text takes: no font here, so each character counts half the font size wide and
	/// each line the font size high (markup removed; limited to maxLineCount lines when set).
	/// </summary>
	public Vector2 printedSize
	{
		get
		{
			string[] lines = NGUIText.StripSymbols(m_text).Split('\n');
			int count = lines.Length;
			if (maxLineCount > 0 && count > maxLineCount)
				count = maxLineCount;
			int longest = 0;
			for (int i = 0; i < count; ++i)
			{
				if (lines[i].Length > longest)
					longest = lines[i].Length;
			}
			if (m_text.Length == 0)
				count = 0;
			return new Vector2(longest * fontSize * 0.5f, count * fontSize);
		}
	}
}
