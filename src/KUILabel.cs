using UnityEngine;

/// <summary>
/// UILabel whose text is a UI text of the current language, by the index set on the view.
/// </summary>
public class KUILabel : UILabel
{
	public int m_langIndex;

	public void UpdateLanguage()
	{
		string text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(m_langIndex);
		if (false == string.IsNullOrEmpty(text))
			this.text = text;
	}
}
