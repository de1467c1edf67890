/*
 * Shows events as a scrolling column of tabs and, for the selected event, one KEventItem cell per
 * day. UpdateWindow rebuilds the tabs from EventInfos, naming each tab after its event id, then
 * calls SetCategory with m_currentEventID, which Init seeds with the first event. A tab click
 * parses the name back and reselects. UpdateEventList clears the grid, adds a special cell while
 * the user lacks IsGoodFacebook, then groups the event's items by m_dayIndex to decide how many
 * day cells to make.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class KEventWindow : KWindow
{
    private ulong m_currentEventID;
    private List<UIButton> m_tabs = new List<UIButton>();
    private UIGrid m_grid;
    private UIGrid m_gridTab;
    private UIScrollView m_svTab;

    public override bool Init()
    {
        base.Init();
        m_grid = KUtil.FindComponentByName<UIGrid>( gameObject, "grid" );
        m_gridTab = KUtil.FindComponentByName<UIGrid>( gameObject, "grid_tab" );
        m_svTab = KUtil.FindComponentByName<UIScrollView>( gameObject, "sv_tab" );

        m_currentEventID = KMonoSingletonGeneratable<KEventManager>.Instance.GetFirstEventID();

        return true;
    }

    public override void UpdateWindow()
    {
        // 탭을 구성한다.
        NGUITools.DestroyChildren( m_gridTab.transform );
        for ( int index = 0 ; index < KMonoSingletonGeneratable<KEventManager>.Instance.EventInfos.Count ; index++ )
        {
            KEventData currData = KMonoSingletonGeneratable<KEventManager>.Instance.EventInfos[index];
            GameObject category = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( "gui/cell_event_tab" );
            KUtil.AttachNodeIdentity( m_gridTab.gameObject, category );
            UIButton cate = category.GetComponent<UIButton>();
                       // The tab name holds the event id that OnClickTab parses back.
                       cate.name = currData.m_info.m_eventId.ToString();
            cate.gameObject.SetActive( true );

            // The "new" marker follows IsNewEvent for this event.
            bool isNew = KMonoSingletonGeneratable<KEventManager>.Instance.IsNewEvent( currData.m_info.m_eventId );

                GameObject freeAlert = KUtil.FindGameObjectByName(cate.gameObject, "new", true);
                freeAlert.SetActive(isNew);
            UILabel label = cate.GetComponentInChildren<UILabel>();
            DateTime begin = DateTime.Parse(currData.m_info.m_beginTime);
            DateTime end = DateTime.Parse(currData.m_info.m_endTime);

            // A positive m_eventTitleIndex takes the title from server text; otherwise the raw
            // m_eventTitle is shown. The begin and end times go on the following lines.
            if ( 0 < currData.m_info.m_eventTitleIndex )
                label.text = KString.Format( "{0}\n({1}\n~ {2})", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetServerText( currData.m_info.m_eventTitleIndex )
                    , begin, end);
            else
                label.text = KString.Format( "{0}\n({1}\n~ {2})", currData.m_info.m_eventTitle
                    , begin, end);

            UIEventListener.Get( category ).onClick = OnClickTab;
            // UIDragScrollView lets a drag that starts on a tab scroll m_svTab.
            UIDragScrollView scrollView = KUtil.AddComponet<UIDragScrollView>( category );
            scrollView.scrollView = m_svTab;
        }
        m_svTab.ResetPosition();        
        m_gridTab.Reposition();

        SetCategory( m_currentEventID );
    }

    private void SetCategory( ulong eventID )
    {
        m_currentEventID = eventID;
        UpdateEventList();
    }

    public void UpdateEventList()
    {
        NGUITools.DestroyChildren( m_grid.transform );

        if(!KMonoSingletonGeneratable<KMy>.Instance.User.IsGoodFacebook())
        {
            GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( "gui/cell_event" );
            KUtil.AttachNodeIdentity( m_grid.gameObject, go );

            KEventItem item1 = go.AddComponent<KEventItem>();
            // The special cell is initialised with id 0, day 0 and isSpecial set, which shows the
            // move button instead of the receive button.
            item1.Init( 0, 0, true );
        }
        // Groups items by m_dayIndex; only the number of groups is used below, because each
        // KEventItem loads its own items through GetEventItems.
        Dictionary<int, List<TypeDefine.W2EventItem>> items = new Dictionary<int, List<TypeDefine.W2EventItem>>();

        KEventData baseData = KMonoSingletonGeneratable<KEventManager>.Instance.GetEventData( m_currentEventID );
        if(baseData != null)
        {
            if(null != baseData.m_items)
            {
                for(int idx = 0;idx < baseData.m_items.Count;idx++)
                {
                    TypeDefine.W2EventItem item = baseData.m_items[idx];
                    List<TypeDefine.W2EventItem> list;
                    if(true == items.TryGetValue(item.m_dayIndex, out list))
                    {
                        list.Add(item);
                    }
                    else
                    {
                        items.Add(item.m_dayIndex, new List<TypeDefine.W2EventItem>());
                        list = items[item.m_dayIndex];
                        list.Add(item);
                    }
                }
            }

            // Cells are made for days 1 to items.Count, so day indices must run from 1 without
            // gaps; a missing key throws KeyNotFoundException.
            for (int currIndex = 1; currIndex <= items.Count; currIndex++)
            {
                List<TypeDefine.W2EventItem> curr = items[currIndex];
                GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( "gui/cell_event" );
                KUtil.AttachNodeIdentity( m_grid.gameObject, go );

                KEventItem item = go.AddComponent<KEventItem>();
                item.Init( (int)baseData.m_info.m_eventId, currIndex, false );
            }
        }

        m_grid.Reposition();
    }

    private void OnClickTab( GameObject go )
    {
        // int.Parse throws OverflowException for ids above int.MaxValue, before the ulong cast is
        // reached.
        int eventID = int.Parse( go.name );
        SetCategory( (ulong)eventID );
    }
}
