/*
 * Confirms the purchase of a preset slot. SetPresetIndex must be called before OK is pressed,
 * because it stores the index and shows that slot's price next to the user's diamonds.
 */
using UnityEngine;

public class KBuyPresetSlotWindow : KWindow
{
    int m_presetIndex;
    UILabel m_labPrice;
    UILabel m_labHave;
    public KBuyPresetSlotWindow()
    {

    }

    public override bool Init()
    {
        base.Init();

        m_labPrice = KUtil.FindComponentByName<UILabel>(gameObject, "price");
        m_labHave = KUtil.FindComponentByName<UILabel>(gameObject, "have");

        GameObject goBtnOK = KUtil.FindGameObjectByName(gameObject, "btn_ok");
        UIEventListener.Get(goBtnOK).onClick = OnClickBuy;

        UILabel labMsg = KUtil.FindComponentByName<UILabel>(gameObject, "msg");
        labMsg.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3008);

        return true;
    }

    public void SetPresetIndex(int idx)
    {
        m_presetIndex = idx;

        // The same index keys the slot shop table both here and in OnClickBuy.
        KSlotShopData slotData = KMonoSingletonGeneratable<KDataManager>.Instance.GetSlotShopData(m_presetIndex);
        m_labPrice.text = KString.FormatSubstring("{0:N}", ".", slotData.m_price);

        m_labHave.text = KString.FormatSubstring("{0:N}", ".", KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond);
    }

    void OnClickBuy(GameObject go)
    {
        // The price is read again and checked against the current diamonds on the client. If the
        // user is short, a message box is shown and nothing is sent.
        KSlotShopData slotData = KMonoSingletonGeneratable<KDataManager>.Instance.GetSlotShopData(m_presetIndex);

        if (slotData.m_price > KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(17), null);

            return;
        }

        // The window is popped right after the request is sent, so the result is not shown here.
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_PRESET(m_presetIndex);

        KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(this);
    }

}
