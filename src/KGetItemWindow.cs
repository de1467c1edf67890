/*
 * Shows received items one at a time in a grid. AddGetItemInfo queues an item index and count, and
 * one coroutine drains that queue. For each item it clones a cell, fills the icon and count,
 * repositions the grid, then waits half a second. The m_isPrinting flag stops a second coroutine
 * from starting, and the running loop picks up any items queued while it works.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KGetItemWindow : KWindow
{
    UIGrid m_grid;

    public KGetItemWindow()
    {
    }

    public override bool Init()
    {
        base.Init();

        m_grid = KUtil.FindComponentByName<UIGrid>(base.gameObject, "grid");

        // Removes any cells already under the grid, so only queued items appear.
        NGUITools.DestroyChildren(m_grid.transform);

        return true;
    }

    public void AddGetItemInfo(int itemIdx, int itemCount)
    {
        KGetItemInfo info = new KGetItemInfo();
        info.m_itemIdx = itemIdx;
        info.m_count = itemCount;
        
        m_getItemInfos.Add(info);

        if (!m_isPrinting)
        {
            // The coroutine is started by its name string, so renaming the method breaks this
            // call.
            StartCoroutine( "CoPrinitGetItemInfo" );
        }
    }

    IEnumerator CoPrinitGetItemInfo()
    {
        m_isPrinting = true;

        while( m_getItemInfos.Count > 0 )
        {
            GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_getitem_info");

            KUtil.AttachNodeIdentity(m_grid.gameObject, go);

            KGetItemInfo info = m_getItemInfos [0];

            KItemData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(info.m_itemIdx);

            UITexture texIcon      = KUtil.FindComponentByName<UITexture>(go, "icon");

            texIcon.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", data.m_image )) as Texture;
            
            UILabel labCount    = KUtil.FindComponentByName<UILabel>(go, "count");
            labCount.text = KString.Format("x {0}", info.m_count );


            // The entry is removed only after its cell is filled, so the loop condition stays true
            // for it until then.
            m_getItemInfos.RemoveAt(0);

            m_grid.Reposition();

            yield return new WaitForSeconds( 0.5f );
        }

        m_isPrinting = false;
    }


    private List<KGetItemInfo> m_getItemInfos   = new List<KGetItemInfo>(); 
    private bool m_isPrinting;

    class KGetItemInfo
    {
        public int m_itemIdx;
        public int m_count;
    }
}
