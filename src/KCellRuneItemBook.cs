/*
 * Shows one rune-combination book entry. SetData looks up the item record, draws its icon, grade
 * frame and level requirement, and checks whether the user holds an identified copy at or above
 * the required level. GeneratorRuneword then colours each letter of the runeword by whether the
 * user's rune stock can cover it. It shows the mix button only when every letter is covered and
 * the item is held. Awake must run first, since SetData and both click handlers use the widgets it
 * finds.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class KCellRuneItemBook : MonoBehaviour
{
    private UISprite m_sprGradeOutline;
    private UISprite m_sprGradeBoard;
    private UITexture m_texIcon;
    private UILabel m_labFinderNick;
    private UILabel m_labRuneword;
    private UILabel m_labRequireLevel;
    private GameObject m_goItemButton;
    private GameObject m_goFinderInfo;
    private GameObject m_goMixButton;
    private UILabel m_labPostFinder;
    private KRuneCombinationItemData m_data;
    private KItemData m_itemData;

    /// <summary>
    /// Caches the child widgets by name and wires both buttons; the finder caption is set once here
    /// and SetData never changes it.
    /// </summary>
    private void Awake()
    {
        m_goItemButton = KUtil.FindGameObjectByName(gameObject, "btn_item");
        m_sprGradeBoard = KUtil.FindComponentByName<UISprite>(m_goItemButton, "grade_board");
        m_sprGradeOutline = KUtil.FindComponentByName<UISprite>(m_goItemButton, "grade_outline");
        m_texIcon = KUtil.FindComponentByName<UITexture>(gameObject, "icon");
        m_goFinderInfo = KUtil.FindGameObjectByName(gameObject, "pos_finder");
        m_labPostFinder = KUtil.FindComponentByName<UILabel>(m_goFinderInfo, "lab");
        m_labPostFinder.text = KLanguageManager.Instance.GetUiText(3025);
        m_labFinderNick = KUtil.FindComponentByName<UILabel>(gameObject, "nick");
        m_labRuneword = KUtil.FindComponentByName<UILabel>(gameObject, "runeword");
        m_labRequireLevel = KUtil.FindComponentByName<UILabel>(gameObject, "level");
        m_goMixButton = KUtil.FindGameObjectByName(gameObject, "btn");

        UIEventListener.Get(m_goItemButton).onClick = OnClickItem;
        UIEventListener.Get(m_goMixButton).onClick = OnClickMix;
    }

    public void SetData(KRuneCombinationItemData data)
    {
        m_data = data;
        m_itemData = KDataManager.Instance.GetItemData(m_data.m_itemIdx);
        string name;
        string outline;
        // Only the outline sprite is applied now; the board sprite name is held back until
        // ownership is known, because a missing item gets a gray board instead.
        KItem.GetSpriteNameByClass(m_itemData.m_class, out name, out outline);
        m_sprGradeOutline.spriteName = outline;
        m_texIcon.material = KResourceManager.Instance.GetCloneEx("material/item_icon") as Material;
        m_texIcon.material.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", m_itemData.m_image)) as Texture;
        m_labRequireLevel.text = KString.Format("Lv.{0}", m_data.m_itemLevelCondition);

        string finderNick = TalreLorDataManager.Instance.GetRuneFinderNick(m_data.m_index);

        var items = new List<KItem>();
        KMy.Instance.User.GetItemsByIndex(m_data.m_itemIdx, ref items, false);
        
        KItem item = null;
        // Takes the first identified copy whose level meets the condition. Example: with condition
        // 5 and copies at levels 3 and 7, the level 7 copy is picked; with no match, item stays
        // null and the icon is greyed.
        for( int i=0; i<items.Count; ++i )
        {
            var itemInfo = items[i];
            if(itemInfo.m_identify)
            {
                if(itemInfo.m_level >= m_data.m_itemLevelCondition)
                {
                    item = itemInfo;
                    break;
                }
            }
        }

        if (item != null)
        {
            m_texIcon.material.DisableKeyword("GLAYSCALE_ON");
            m_sprGradeBoard.spriteName = name;
            // The mix button can only appear when a finder nickname is recorded; otherwise false
            // is passed even if the item is held.
            if (!string.IsNullOrEmpty(finderNick) == true)
                GeneratorRuneword(true);
            else
                GeneratorRuneword(false);
        }
        else
        {
            m_texIcon.material.EnableKeyword("GLAYSCALE_ON");
            m_sprGradeBoard.spriteName = "grayscale_back";
            GeneratorRuneword(false);
        }

        // With no recorded finder, the nick label shows a fixed UI text and the runeword label,
        // just built by GeneratorRuneword, is cut to its first nine characters.
        if (string.IsNullOrEmpty(finderNick) == false)
        {
            m_labFinderNick.text = finderNick;
        }
        else
        {
            m_labFinderNick.text = KLanguageManager.Instance.GetUiText(3046);
            string str = m_labRuneword.text;
            m_labRuneword.text = str.Substring(0, 9);
        }
    }

    /// <summary>
    /// Finds the first non-null entry with this rune index and a positive count and spends one from
    /// it, so repeated letters each need their own rune. Returns false when none is left.
    /// </summary>
    private bool IsHaveItem(ref List<KRuneInfo> copy, int itemIdx)
    {
        for (int i = 0; i < copy.Count; ++i)
        {
            var info = copy[i];
            if(info == null)
                continue;
            
            if (info.m_index == itemIdx && info.m_count > 0)
            {
                info.m_count--;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Copies the user's rune counts into fresh KRuneInfo objects so IsHaveItem can spend them
    /// without touching m_runes. Example: a word with two identical letters and one such rune owned
    /// gives one green letter and matchCount 1 of 2, so the mix button stays hidden.
    /// </summary>
    private void GeneratorRuneword(bool isHaveItem)
    {
        List<KRuneInfo> copy = new List<KRuneInfo>();
        int i;
        for (i = 0; i < KMy.Instance.User.m_runes.Count; ++i)
        {
            KItem copyItem = KMy.Instance.User.m_runes[i];
            KRuneInfo info = new KRuneInfo();
            info.m_index = copyItem.m_index;
            info.m_count = copyItem.m_count;

            copy.Add(info);
        }

        int matchCount = 0;
        StringBuilder sb = new StringBuilder();
        for (i = 0; i < m_data.m_words.Count; ++i)
        {
            string alphabet = m_data.m_words[i];
            KRuneAlphabetItemData alphabetData = KDataManager.Instance.GetRuneAlphabetData(alphabet);
            if(IsHaveItem(ref copy, alphabetData.m_index))
            {
                // NGUI colour tag: green marks a letter covered by an owned rune, the other colour
                // an uncovered one.
                sb.Append("[00FF00]");
                ++matchCount;
            }
            else
            {
                sb.Append("[EDE1B8]");
            }
            sb.Append(alphabet);
        }
        m_labRuneword.text = sb.ToString();

        if (m_data.m_words.Count == matchCount && isHaveItem == true)
        {
            m_goMixButton.SetActive(true);
        }
        else
        {
            m_goMixButton.SetActive(false);
        }
    }

    private void OnClickItem(GameObject go)
    {
        KGUI.Instance.CreateUIHolyItem();
        KGUI.Instance.HolyItemWindow.VisibleBookItem(m_itemData);
    }

    /// <summary>
    /// Converts each letter to its rune index in word order, then opens the mix window with the
    /// item index and level requirement.
    /// </summary>
    private void OnClickMix(GameObject go)
    {
        KGUI.Instance.CreateUIRuneItemMix();

        var words = new List<int>();
        for (int i = 0; i < m_data.m_words.Count; ++i)
        {
            string alphabet = m_data.m_words[i];
            KRuneAlphabetItemData alphabetData = KDataManager.Instance.GetRuneAlphabetData(alphabet);
            words.Add(alphabetData.m_index);
        }

        KGUI.Instance.RuneItemMixWindow.SetRuneItemMixInfo(m_data.m_itemIdx, m_data.m_itemLevelCondition, words);
    }
}
