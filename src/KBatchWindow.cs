/*
 * Runs one of three bulk actions on the user's warehouse: sell, extract or identify. SetBatchType
 * picks the action and must be called after Init and before OK is used. It shows one checkbox
 * group, loads those toggles from KSettingManager with write-back on change, sets the caption and
 * stores the matching DoItem method in DoBatchAction. On OK, OnClickBatchAction may first ask for
 * confirmation, then runs the action, resets the character window and closes this one. Each action
 * filters items through IsBathItem against the current toggles and sends the selected IDs in a
 * network request.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBatchWindow : KWindow
{

    UILabel m_labCaption;
    UIToggle m_tglNormal;
    UIToggle m_tglRare;
    UIToggle m_tglLegend;
    UIToggle m_tglSet;

    GameObject m_goIncludeNormalCheck;
    GameObject m_goOtherCheck;

    /// <summary>
    /// The selected mode, which OnClickBatchAction uses to decide whether a confirmation box is
    /// needed.
    /// </summary>
    eBATH_TYPE m_type;

    /// <summary>
    /// Set only by SetBatchType. While it is null, the OK button does nothing.
    /// </summary>
    System.Action DoBatchAction;

    public KBatchWindow()
    {

    }

    public override bool Init()
    {
        base.Init();

        m_labCaption = KUtil.FindComponentByName<UILabel>(gameObject, "caption");
        m_goOtherCheck = KUtil.FindGameObjectByName(gameObject, "pos_other");
        m_goIncludeNormalCheck = KUtil.FindGameObjectByName(gameObject, "pos_extract");

        GameObject goBtnOK = KUtil.FindGameObjectByName(gameObject, "btn_ok");
        UIEventListener.Get(goBtnOK).onClick = OnClickBatchAction;

        return true;
    }

    /// <summary>
    /// isExtract is true for the group that has a normal-class toggle, and m_tglNormal is only
    /// looked up in that case. Each toggle starts from the saved setting, and its onChange handler
    /// stores the new value back.
    /// </summary>
    void SetCheckBox(GameObject go, bool isExtract)
    {
        if (isExtract == true)
        {
            m_tglNormal = KUtil.FindComponentByName<UIToggle>(go, "normal");
            m_tglNormal.value = KMonoSingletonGeneratable<KSettingManager>.Instance.IsBatchNormal;
            EventDelegate.Add(m_tglNormal.onChange, OnChangeNormal);
        }

        m_tglRare = KUtil.FindComponentByName<UIToggle>(go, "rare");
        m_tglLegend = KUtil.FindComponentByName<UIToggle>(go, "legend");
        m_tglSet = KUtil.FindComponentByName<UIToggle>(go, "set");

        m_tglRare.value = KMonoSingletonGeneratable<KSettingManager>.Instance.IsBatchRare;
        m_tglLegend.value = KMonoSingletonGeneratable<KSettingManager>.Instance.IsBatchLegend;
        m_tglSet.value = KMonoSingletonGeneratable<KSettingManager>.Instance.IsBatchSet;

        EventDelegate.Add(m_tglRare.onChange, OnChangeRare);
        EventDelegate.Add(m_tglLegend.onChange, OnChangeLegend);
        EventDelegate.Add(m_tglSet.onChange, OnChangeSet);
    }

    void OnChangeNormal()
    {
        KMonoSingletonGeneratable<KSettingManager>.Instance.IsBatchNormal = m_tglNormal.value;

    }

    void OnChangeRare()
    {
        KMonoSingletonGeneratable<KSettingManager>.Instance.IsBatchRare = m_tglRare.value;
    }

    void OnChangeLegend()
    {
        KMonoSingletonGeneratable<KSettingManager>.Instance.IsBatchLegend = m_tglLegend.value;
    }

    void OnChangeSet()
    {
        KMonoSingletonGeneratable<KSettingManager>.Instance.IsBatchSet = m_tglSet.value;
    }

    public void SetBatchType(eBATH_TYPE type)
    {
        m_type = type;

        // Sell and extract share the group with a normal-class toggle. Identify uses the other
        // group, whose checkboxes start from the same saved rare, legend and set values.
        switch (m_type)
        {
            case eBATH_TYPE.SELL:
                m_goIncludeNormalCheck.SetActive(true);
                m_goOtherCheck.SetActive(false);
                SetCheckBox(m_goIncludeNormalCheck,true);
                m_labCaption.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3018);
                DoBatchAction = DoItemSell;
                break;
            case eBATH_TYPE.EXTRACT:
                m_goIncludeNormalCheck.SetActive(true);
                m_goOtherCheck.SetActive(false);
                SetCheckBox(m_goIncludeNormalCheck, true);
                m_labCaption.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3019);
                DoBatchAction = DoItemExtract;
                break;
            case eBATH_TYPE.IDENTIFY:
                m_goIncludeNormalCheck.SetActive(false);
                m_goOtherCheck.SetActive(true);
                SetCheckBox(m_goOtherCheck, false);
                m_labCaption.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3020);
                DoBatchAction = DoItemIdentify;
                break;
        }
    }

    /// <summary>
    /// Decides whether an item may join a batch. Locked items, the DEFINE.DRAGON_EGG_ITEM_INDEX
    /// item and ancient items are always excluded, and the rest pass or fail by their class toggle.
    /// </summary>
    bool IsBathItem(KItem item,bool isIncludeNormal=false)
    {
        if(item.m_isLock == true)
        {
            return false;
        }

        if(item.m_index == DEFINE.DRAGON_EGG_ITEM_INDEX)
        {
            return false;
        }

        if(item.m_isAncient == eYESNO.YES)
        {
            return false;
        }

        switch(item.m_class)
        {
            // Normal items need both isIncludeNormal and the normal toggle. With isIncludeNormal
            // false they are always excluded, which is how identify skips them.
            case eITEM_CLASS.NORMAL:
                if (isIncludeNormal == true)
                {
                    if (m_tglNormal.value == false)
                        return false;
                }
                else
                {
                    return false;
                }
                break;
            case eITEM_CLASS.RARE:
                if (m_tglRare.value == false)
                    return false;
                break;
            case eITEM_CLASS.LEGEND:
                if (m_tglLegend.value == false)
                    return false;
                break;
            case eITEM_CLASS.SET:
                if (m_tglSet.value == false)
                    return false;
                break;
        }

        // Classes not listed in the switch pass with no toggle check. For example, a rare item
        // with the rare toggle off returns false, but an item of an unlisted class returns true.
        return true;
    }


    void DoItemSell()
    {
        List<ulong> IdList = new List<ulong>();
        List<KItem> warehouse = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse;

        for (int i = 0; i < warehouse.Count; ++i)
        {
            var item = warehouse[i];

            // Consumables are skipped before the class filter, so a sell never includes them.
            if (item.m_type == eITEM_TYPE.CONSUMABLE)
            {
                continue;
            }

            if (IsBathItem(item,true) == false)
            {
                continue;
            }

            IdList.Add(item.m_ID);
        }


        // When nothing is selected, a message box is shown and no request is sent.
        if (IdList.Count < 1)
        {

           KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(166), null);

            return;
        }

        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_SELL(IdList);
    }

    void DoItemExtract()
    {
        List<ulong> IdList = new List<ulong>();
        List<ulong> IdListConsumable = new List<ulong>();
        List<KItem> warehouse = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse;

        for (int i = 0; i < warehouse.Count; ++i)
        {
            var item = warehouse[i];

            // Here the filter runs before the consumable check, so a consumable must also pass its
            // class toggle before it can reach the consumable list.
            if (IsBathItem(item, true) == false)
            {
                continue;
            }

            if (item.m_type == eITEM_TYPE.CONSUMABLE)
            {
                //해체 가능한 키류아이템
                if (item.m_index == 8 ||
                    item.m_index == 27 ||
                    item.m_index == 28 ||
                    item.m_index == 29 ||
                    item.m_index == 910001 ||
                    item.m_index == 910002 ||
                    item.m_index == 910003 ||
                    item.m_index == 910004 
                    )
                {
                    IdListConsumable.Add(item.m_ID);
                }
                continue;
            }

            // Runes are never extracted, while any other type that passed the filter is.
            if(item.m_type == eITEM_TYPE.RUNE)
            {
                continue;
            }

            IdList.Add(item.m_ID);
        }


        if (IdList.Count < 1  && IdListConsumable.Count < 1)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(167), null);

            return;
        }

        // Both requests go out whenever either list has entries, so one of them may carry an empty
        // list.
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_OPEN_ENIGMATIC(IdListConsumable);
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_EXTRACT(IdList);
    }

    public void DoItemIdentify()
    {
        // revealCount comes from the count of the item with index 900005 and caps how many items
        // one batch identifies. If that item is missing or at zero, the batch stops here unless
        // KPackageManager reports package 10 applied.
        KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(900005);

        if (item == null || item.m_count == 0)
        {
            if (KMonoSingletonGeneratable<KPackageManager>.Instance.IsApplyPackage(10) == false)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK
                            , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200)
                            , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(4), null);

                return;
            }
        }



        int revealCount = item != null ? (int)item.m_count : 0;

        List<ulong> IdList = new List<ulong>();
        List<KItem> warehouse = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse;

        for (int i = 0; i < warehouse.Count; ++i)
        {
            // Once revealCount reaches zero the loop stops, so with a count of 3 only the first 3
            // qualifying warehouse items are sent.
            if (revealCount <= 0)
            {
                break;
            }

            var target = warehouse[i];

            // isIncludeNormal is false here, so normal-class items are never identified.
            if (IsBathItem(target, false) == false)
            {
                continue;
            }

            //이미 식별
            if (target.m_identify)
            {
                continue;
            }

            if (target.m_type == eITEM_TYPE.CONSUMABLE)
            {
                continue;
            }


            IdList.Add(target.m_ID);
            --revealCount;
        }


        if (IdList.Count < 1)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(168), null);

            return;
        }

        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_IDENTITY(IdList);
    }

    void OnClickBatchAction(GameObject go)
    {
        if (DoBatchAction == null)
        {
            return;
        }

        // Sell and extract ask for confirmation when the legend or set toggle is on. The lambda
        // reads DoBatchAction when OK is pressed in the box, not when the box opens.
        if (m_type == eBATH_TYPE.SELL)
        {
            if (m_tglLegend.value == true || m_tglSet.value == true)
            {

                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                    KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(8),
                    (GameObject sender) =>
                        {
                            DoBatchAction();
                        });
            }
            else
            {
                DoBatchAction();
            }
        }
        else if (m_type == eBATH_TYPE.EXTRACT)
        {
            if (m_tglLegend.value == true || m_tglSet.value == true)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                    KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(9),
                    (GameObject sender) =>
                    {
                        DoBatchAction();
                    });
            }
            else
            {
                DoBatchAction();
            }
        }
        else
        {
            DoBatchAction();
        }

        // Reached on every path past the null check, including when a confirmation box was only
        // opened, so the window is popped whether or not the action has run yet.
        KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.Reset();
        KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(this);
    }
}
