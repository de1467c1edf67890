/*
 * Shows the champion's inventory as pages of fixed slots, with a page counter and the picked-up
 * gold. Init binds the slot widgets once and reads the page count. UpdateWindow replays the open
 * tween and redraws, and the arrow handlers move m_page with wraparound and redraw. UpdateBag is
 * the only drawing path, and it reads the inventory fresh from the KMy singleton each time.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBagWindow : KWindow
{
    /// <summary>
    /// Holds the widgets of one slot. As a struct it is copied out of m_things, and writing through
    /// a copy still works because every field refers to a scene component.
    /// </summary>
    private struct KThing
    {
        public UISprite m_imageBG;
        public UITexture m_image;
        public UILabel m_count;
    }

    private UIButton m_btnL;
    private UIButton m_btnR;
    private UILabel m_bagNumber;
    private UILabel m_gold;
    private TweenScale m_ts;

    private List<KThing> m_things = new List<KThing>();

    /// <summary>
    /// One-based current page. m_maxPage is read from the champion's m_maxBagCount only in Init, so
    /// a later change there is not seen until Init runs again.
    /// </summary>
    private int m_page = 1;
    private int m_maxPage = 1;

    public KBagWindow()
    {

    }

    public override bool Init()
    {
        base.Init();
        m_ts = gameObject.GetComponentInChildren<TweenScale>();

        m_bagNumber = KUtil.FindComponentByName< UILabel >(gameObject, "bag_number");
        m_gold = KUtil.FindComponentByName< UILabel >(gameObject, "gold_count");

        m_btnL = KUtil.FindComponentByName< UIButton >(gameObject, "btn_l");
        m_btnR = KUtil.FindComponentByName< UIButton >(gameObject, "btn_r");

        UIEventListener.Get(m_btnL.gameObject).onClick = OnClickLeft;
        UIEventListener.Get(m_btnR.gameObject).onClick = OnClickRight;


        // Slots are found by the names item_0 through item_{BAG_SLOT_MAX_COUNT-1}, so list
        // position i maps to widget item_i.
        for (int i = 0; i < DEFINE.BAG_SLOT_MAX_COUNT; ++i)
        {
            KThing thing;
            thing.m_imageBG = KUtil.FindComponentByName< UISprite >(gameObject, KString.Format("item_{0}",i));
            thing.m_image = KUtil.FindComponentByName< UITexture >(thing.m_imageBG.gameObject, "img");
            thing.m_count = KUtil.FindComponentByName< UILabel >(thing.m_imageBG.gameObject, "count");

            m_things.Add(thing);
        }


        m_page = 1;
        m_maxPage = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_maxBagCount;
        return true;
    }

    public override void UpdateWindow()
    {
        m_ts.ResetToBeginning();
        m_ts.enabled = true;

        UpdateBag();
    }

    public void OnClickLeft(GameObject go)
    {
        --m_page;
        // Wraps around, so going left from page 1 lands on the last page.
        if (m_page < 1)
        {
            m_page = m_maxPage;
        }

        UpdateBag();
    }

    public void OnClickRight(GameObject go)
    {
        ++m_page;
        if (m_page > m_maxPage)
        {
            m_page = 1;
        }

        UpdateBag();
    }

    public void UpdateBag()
    {
        m_bagNumber.text = KString.Format("{0} / {1}", m_page, m_maxPage);

        for (int i = 0; i < m_things.Count; ++i)
        {
            // Every slot is hidden first, so slots past the end of the inventory stay empty on a
            // short last page.
            m_things[i].m_imageBG.gameObject.SetActive(false);
        }

        // With N slots per page, page 3 starts at inventory index 2N and fills slot i - 2N.
        int startIndex = (m_page - 1) * DEFINE.BAG_SLOT_MAX_COUNT;
        int count = DEFINE.BAG_SLOT_MAX_COUNT;
        for(int i = startIndex; i < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count; ++i)
        {
            KItem item = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory[i];

            KThing thing = m_things[i - startIndex];
            thing.m_imageBG.gameObject.SetActive(true);

            KDropItemData dropData = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType(item.m_type);

            thing.m_image.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", dropData.m_imageName)) as Texture;

            thing.m_imageBG.color = KItem.GetItemColor(item.m_class);

            if(item.m_type == eITEM_TYPE.CONSUMABLE)
            {
                thing.m_count.gameObject.SetActive(true);
                thing.m_count.text = item.m_count.ToString();
            }
            else
            {
                thing.m_count.gameObject.SetActive(false);
            }

            // Stops after N items so that i - startIndex never passes the last slot.
            --count;
            if (count == 0)
            {
                break;
            }
        }

        m_gold.text = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_pickupGold.ToString();
    }
}
