/*
 * Shows one runeword entry of the rune book and lets the player combine it. Awake looks up the
 * parts and wires the mix button. SetRunewordData shows the legend item's icon, builds the colored
 * runeword text from the player's rune inventory, and shows the finder's nick or trims the text.
 * The mix button is visible only when every letter can be covered by owned runes. Clicking it asks
 * for confirmation and sends the letters' item indexes.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class KCellRuneBook : MonoBehaviour
{
    /// <summary>
    /// Working copy of one rune stack. Its count drops as letters are matched, so the player's
    /// m_runes stays unchanged.
    /// </summary>
    private class KRuneInfo
    {
        public int m_index = 0;
        public int m_count = 0;
    }


    private UITexture m_texIcon = null;
    private UILabel m_labFinderNick = null;
    private UILabel m_labRuneword = null;
    private UILabel m_lab = null;
    private GameObject m_goFinderInfo = null;
    private GameObject m_goMixButton = null;

    private KRunewordData m_data = null;

    void Awake()
    {
        m_texIcon = KUtil.FindComponentByName<UITexture>(gameObject, "icon");
        m_labFinderNick = KUtil.FindComponentByName<UILabel>(gameObject, "nick");
        m_labRuneword = KUtil.FindComponentByName<UILabel>(gameObject, "runeword");
        m_lab = KUtil.FindComponentByName<UILabel>(gameObject, "lab");
        m_goFinderInfo = KUtil.FindGameObjectByName(gameObject, "pos_finder", true);
        m_goMixButton = KUtil.FindGameObjectByName(gameObject, "btn", true);

        UIEventListener.Get(m_goMixButton).onClick = OnClickMix;
    }

    public void SetRunewordData(KRunewordData data)
    {
        m_data = data;

        // A legend index of 0 hides the icon. Otherwise the item data is cast to KRuneItemData and
        // its image is loaded from "texture/icon/<image>".
        if ( m_data.m_itemIndexLegend != 0 )
        {
            KRuneItemData rd = (KRuneItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_data.m_itemIndexLegend);
            m_texIcon.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", rd.m_image)) as Texture;
        }
        else
        {
            m_texIcon.gameObject.SetActive(false);
        }

        // This must run before the finder block, because that block's else branch trims the text
        // this call produces.
        GeneratorRuneword();

        string strText = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3025);
        // An empty lookup leaves the label's existing text in place.
        if (!string.IsNullOrEmpty(strText))
        {
            m_lab.text = strText;
        }

        string finderNick = KMonoSingletonGeneratable<TalreLorDataManager>.Instance.GetRuneFinderNick(m_data.m_index);

        if (!string.IsNullOrEmpty(finderNick))
        {
            m_goFinderInfo.SetActive(true);
            m_labFinderNick.text = finderNick;
        }
        else
        {
            m_goFinderInfo.SetActive(false);
            string temp = m_labRuneword.text;
            // Without a finder, only the first 9 characters of the generated text remain. That is
            // one 8-character color tag plus the first character of the first letter.
            m_labRuneword.text = temp.Substring(0, 9);
        }
        
    }

    /// <summary>
    /// Takes one unit from the first entry with this index and a positive count, then returns true.
    /// Owning 2 of a rune that a word needs 3 times gives true, true, then false.
    /// </summary>
    bool IsHaveItem(ref List<KRuneInfo> copy, int itemIdx)
    {
        for (int i = 0; i < copy.Count; ++i)
        {
            KRuneInfo container = copy[i];
            if (container == null) { continue; }
            if (container.m_index == itemIdx)
            {
                if (container.m_count > 0)
                {
                    container.m_count -= 1;
                    return true;
                }
            }
        }
        return false;
    }

    void GeneratorRuneword()
    {
        // Counts are copied so that repeated letters each use up a separate owned rune.
        List<KRuneInfo> infoList = new List<KRuneInfo>();

        for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.User.m_runes.Count; ++i)
        {
            KItem runeItem = KMonoSingletonGeneratable<KMy>.Instance.User.m_runes[i];
            KRuneInfo info = new KRuneInfo();
            info.m_index = runeItem.m_index;
            info.m_count = (int)runeItem.m_count;
            infoList.Add(info);
        }

        int ownCount = 0;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < m_data.m_words.Count; ++i)
        {
            string word = m_data.m_words[i];
            KRuneAlphabetItemData rd = KMonoSingletonGeneratable<KDataManager>.Instance.GetRuneAlphabetData(word);


            // Each letter is preceded by a color tag that marks whether it was matched. Matched
            // letters also increase ownCount.
            if (IsHaveItem(ref infoList, rd.m_index) == true)
            {
                sb.Append("[00FF00]");
                ownCount++;
            }
            else
            {
                sb.Append("[EDE1B8]");
            }

            sb.Append(word);
        }

        m_labRuneword.text = sb.ToString();

        // The button shows when every letter was matched, including the case of an empty word
        // list, where 0 equals 0.
        if (m_data.m_words.Count == ownCount)
        {
            m_goMixButton.SetActive(true);
        }
        else
        {
            m_goMixButton.SetActive(false);
        }
    }

    void OnClickMix(GameObject go)
    {
        // A free inventory slot is required, so zero or fewer remaining slots shows a message and
        // stops.
        if (0 >= KMonoSingletonGeneratable<KMy>.Instance.User.GetRemainSlot())
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(16),
                null, null);
            return;
        }

        // Text 174 is used as the format string, with the runeword name as its argument.
        string description = KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(174), m_data.m_name);
        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, 
            KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), 
            description,
            (GameObject sender) =>
			{
				// The indexes are rebuilt at confirm time from the letters, in order and with
				// duplicates kept.
				List<int> itemIdx = new List<int>();
				for (int i = 0; i < m_data.m_words.Count; ++i)
				{
					string word = m_data.m_words[i];
					KRuneAlphabetItemData rd = KMonoSingletonGeneratable<KDataManager>.Instance.GetRuneAlphabetData(word);
					itemIdx.Add(rd.m_index);
				}
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RUNE_COMBINATION(1, itemIdx);
			}, null);
    }
}
