/*
 * Fills one event reward cell for a single day: a title or subtitle, a grid of reward item icons
 * with counts, and either a receive button or a move button depending on isSpecial. Init must run
 * once after the cell is cloned, since it finds every widget. It also uses the event's
 * m_recompense record and end time to decide whether the receive button is hidden, disabled or
 * given OnClickButton. OnClickButton sends the stored event id and day to the server, while
 * OnClickMove opens an external page chosen by language and sends REQ_FACEBOOK_GOOD.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class KEventItem : MonoBehaviour
{
    /// <summary>
    /// Kept for OnClickButton; Init widens the int id to ulong.
    /// </summary>
    private ulong m_eventID;
    private int m_dayIdx;
    private UILabel m_labTitle;
    private UILabel m_labSubTitle;
    private KButton m_btnReceive;
    private KButton m_btnMove;
    private UIGrid m_grid;

    public void Init( int eventID, int dayIdx, bool isSpecial = false )
    {
        m_eventID = (ulong)eventID;
        m_dayIdx = dayIdx;

        m_labTitle = KUtil.FindComponentByName<UILabel>( gameObject, "title" );
                // Language 1 places the UI text before the day number; other languages put the day
                // first.
                if(KMonoSingletonGeneratable<KSettingManager>.Instance.Language == 1)
                    m_labTitle.text = KString.Format("{0} {1}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText( 7040 ), dayIdx);
                else
                    m_labTitle.text = KString.Format("{0} {1}", dayIdx, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText( 7040 ));

        m_labSubTitle = KUtil.FindComponentByName<UILabel>( gameObject, "sub_title" );
        m_labSubTitle.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText( 3083 );

        m_grid = KUtil.FindComponentByName<UIGrid>( gameObject, "grid_item" );
        // Prefab children are cleared before filling so that only this day's items remain.
        NGUITools.DestroyChildren( m_grid.transform );
        // Items for this event and day; a null result falls through to a single fixed placeholder
        // cell.
        List<TypeDefine.W2EventItem> data = KMonoSingletonGeneratable<KEventManager>.Instance.GetEventItems( (ulong)eventID, dayIdx );
        if(null != data)
        {
            for(int i = 0;i < data.Count;i++)
            {
                GameObject item = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( "gui/cell_event_item" );
                KUtil.AttachNodeIdentity( m_grid.gameObject, item );
                TypeDefine.W2EventItem itemInfo = data[i];
                string itemImageName = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemImageName( (int)itemInfo.m_item.m_itemIndex,
                    (eITEM_TYPE)itemInfo.m_item.m_itemType );
                KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData( (int)itemInfo.m_item.m_itemIndex );
                var classSprite = KUtil.FindComponentByName<UISprite>( item, "class_frm" );
                string name, sName;
                // The frame sprite is picked from the item's class through GetSpriteNameByClass.
                KItem.GetSpriteNameByClass((eITEM_CLASS) itemInfo.m_item.m_itemClass, out name , out sName);
                if ( itemData != null )
                {
                    classSprite.spriteName = sName;
                }
                else
                {
                    classSprite.spriteName = sName;
                }

                // Icon and count go to the first UITexture and first UILabel found under the cell,
                // so the order of the prefab's children matters.
                item.GetComponentInChildren<UITexture>().mainTexture = Resources.Load(KString.Format("texture/icon/{0}", itemImageName)) as Texture;
                item.GetComponentInChildren<UILabel>().text = KString.FormatSubstring("{0:N}", ".", itemInfo.m_item.m_itemCount);
                item.SetActive(true);
            }
        }
        else
        {
            // With no item list, one cell with a fixed consumable item, a NORMAL class frame and a
            // fixed count is shown instead.
            GameObject item = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( "gui/cell_event_item" );
            KUtil.AttachNodeIdentity( m_grid.gameObject, item );
            string itemImageName = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemImageName( 900001,
                eITEM_TYPE.CONSUMABLE);
            KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData( 900001 );
            var classSprite = KUtil.FindComponentByName<UISprite>( item, "class_frm" );
            string name, sName;
            KItem.GetSpriteNameByClass(eITEM_CLASS.NORMAL, out name , out sName);
            if ( itemData != null )
            {
                classSprite.spriteName = sName;
            }
            else
            {
                classSprite.spriteName = sName;
            }

            item.GetComponentInChildren<UITexture>().mainTexture = Resources.Load(KString.Format("texture/icon/{0}", itemImageName)) as Texture;
            item.GetComponentInChildren<UILabel>().text = KString.FormatSubstring("{0:N}", ".", 2500);
            item.SetActive(true);
        }

        m_grid.Reposition();
        m_btnReceive = KUtil.FindComponentByName<KButton>( gameObject, "btn" );
        m_btnMove = KUtil.FindComponentByName<KButton>( gameObject, "btn_move" );

        // Special cells show the subtitle and the move button; normal cells show the day title and
        // the receive button.
        if(isSpecial)
        {
            m_labTitle.gameObject.SetActive(false);
            m_labSubTitle.gameObject.SetActive(true);
            m_btnReceive.gameObject.SetActive(false);
            m_btnMove.gameObject.SetActive(true);
        }
        else
        {
            m_labTitle.gameObject.SetActive(true);
            m_labSubTitle.gameObject.SetActive(false);
            m_btnReceive.gameObject.SetActive(true);
            m_btnMove.gameObject.SetActive(false);
        }

        // With no event data the receive button keeps its visibility and gets no handler.
        KEventData baseData = KMonoSingletonGeneratable<KEventManager>.Instance.GetEventData( (ulong)eventID );
        if(null != baseData)
        {
            // With no m_recompense yet, only day 1 is claimable, and only while the event's end
            // time has not passed; every other day hides the button.
            if(null == baseData.m_recompense)
            {
                if(dayIdx == 1)
                {
                    // DateTime.Parse throws FormatException if m_endTime is not a parsable date.
                    DateTime endtime = DateTime.Parse(baseData.m_info.m_endTime);
                    if(endtime.CompareTo(DateTime.Now) < 0)
                    {
                        m_btnReceive.gameObject.SetActive(false);
                    }
                    else
                    {
                        UIEventListener.Get( m_btnReceive.gameObject ).onClick = OnClickButton;
                    }
                }
                else
                {
                    m_btnReceive.gameObject.SetActive(false);
                }
            }
            else
            {
                DateTime time = DateTime.Parse(baseData.m_recompense.m_recvTime);
                // A day after the last received m_dayIndex can be claimed only if it is the very
                // next day and today differs from m_recvTime.
                if(dayIdx > baseData.m_recompense.m_dayIndex)
                {
                    DateTime today = DateTime.Now;
                    // Only the day-of-month is compared. For example, with day 2 last received on
                    // the 5th and the cell viewed on the 6th, day 3 gets a handler if the event
                    // has not ended, and day 4 is hidden.
                    if(today.Day != time.Day)
                    {
                        if(dayIdx == baseData.m_recompense.m_dayIndex + 1)
                        {
                            DateTime endtime = DateTime.Parse(baseData.m_info.m_endTime);
                            if(endtime.CompareTo(DateTime.Now) < 0)
                            {
                                m_btnReceive.gameObject.SetActive(false);
                            }
                            else
                            {
                                UIEventListener.Get( m_btnReceive.gameObject ).onClick = OnClickButton;
                            }
                        }
                        else
                        {
                            m_btnReceive.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        m_btnReceive.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // Days up to the last received one stay visible but are disabled through
                    // SetEnableButton.
                    m_btnReceive.SetEnableButton(false);
                }
            }
        }

        // The move button gets its handler in every case but is only visible on special cells.
        UIEventListener.Get( m_btnMove.gameObject ).onClick = OnClickMove;
        InitGlobal();
    }

    private void InitGlobal()
    {
        // For CurrentLangIndex 1 the price_count label is widened to 100.
        if ( KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 1 )
        {
            var textPrice = KUtil.FindComponentByName<UILabel>( this.gameObject, "price_count" );
            textPrice.width = 100;
        }
    }

    private void OnClickButton( GameObject go )
    {
        // Sends the event id and day kept by Init; the request carries no item data.
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_EVENT_REWARD( m_eventID, m_dayIdx );
    }
    private void OnClickMove( GameObject go )
    {
                // Languages 3 and 4 each open their own page and every other value opens the
                // default one; REQ_FACEBOOK_GOOD is sent after any branch.
                switch(KMonoSingletonGeneratable<KSettingManager>.Instance.Language)
                {
                    case 3:
                Application.OpenURL("https://wwww.facebook.com/ExampleGameTW");
                        break;
                    case 4:
                Application.OpenURL("https://wwww.facebook.com/ExampleGameJP");
                        break;
                    default:
                        Application.OpenURL("https://wwww.facebook.com/ExampleGameUS");
                        break;
                }
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_FACEBOOK_GOOD();
    }
}
