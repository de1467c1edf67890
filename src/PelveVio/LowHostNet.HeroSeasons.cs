/*
 * Handles server replies on the LowHostNet partial class for season rewards, votes, item quests,
 * nickname and preset changes, hero info, special items, runes, dungeon quick rewards and
 * gambling. Most RPC_HS2C_ methods cast the packet's m_result to that packet's Result enum and
 * switch on it. Success paths update the local player data held by the KMy singleton and then
 * refresh whichever KGUI windows are currently open. Many failure paths show a localized OK
 * message box. Every handler reaches shared state only through the
 * KMonoSingletonGeneratable<T>.Instance singletons, and the HYPER_DEBUG symbol defined here
 * applies to this file only.
 */
#define HYPER_DEBUG

using System;
 
 
 
using System.Net.Sockets;
 

using UnityEngine;



namespace PelveVio
{
	public partial class LowHostNet : TcpNetManager, HS_C_Packet.HS_C_ReceiveHandle
	{                 
        //============================================================================ 
        // RPC 
        public void	RPC_HS2C_REWARD_PREV_SEASON_PVP(ref HS_C_Packet.PKT_HS2C_REWARD_PREV_SEASON_PVP pkt) 
        {
            // The raw m_result is cast to the packet's Result enum so the switch can name its
            // cases; a value that matches no named case goes to default.
            HS_C_Packet.PKT_HS2C_REWARD_PREV_SEASON_PVP.Result result = (HS_C_Packet.PKT_HS2C_REWARD_PREV_SEASON_PVP.Result)pkt.m_result;
            switch (result)
            {
                case HS_C_Packet.PKT_HS2C_REWARD_PREV_SEASON_PVP.Result.SUCCESS:
                // DUPULICATE_PACKET falls through into the SUCCESS body, so a repeated reply runs
                // the same steps again: the flag is set again and AddGetItemInfo is called again
                // with the packet's amounts.
                case HS_C_Packet.PKT_HS2C_REWARD_PREV_SEASON_PVP.Result.DUPULICATE_PACKET:
                    {                        
                        // Sets the PvP info's m_rewardFlag on the local user to 1 before any popup
                        // entries are added.
                        KMonoSingletonGeneratable<KMy>.Instance.User.m_pvpInfo.m_rewardFlag = 1;

                        // Only positive amounts produce an entry. With m_diamond 0 and m_gold 500,
                        // one call is made, with code 900002 and amount 500.
                        if (0 < pkt.m_diamond)
                        {
                            KMonoSingletonGeneratable<KGetItemPopupSystem>.Instance.AddGetItemInfo(900001, pkt.m_diamond);
                        }

                        if (0 < pkt.m_gold)
                        {
                            KMonoSingletonGeneratable<KGetItemPopupSystem>.Instance.AddGetItemInfo(900002, pkt.m_gold);
                        }

                        // Adds one entry per element of m_getItems, in list order, and none when
                        // the list is empty; m_itemIndex is narrowed to int for the call.
                        for (int i = 0; i < pkt.m_getItems.Count; ++i)
                        {
                            TypeDefine.W2SimpleItem info = pkt.m_getItems[i];
                            // m_itemIndex 에는 itemcode
                            KMonoSingletonGeneratable<KGetItemPopupSystem>.Instance.AddGetItemInfo((int)info.m_itemIndex, info.m_itemCount);                      
                        }


                        // LobbyWindow can be null when the lobby is not open, so its goods display
                        // is refreshed only when it exists.
                        if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
                        {
                            KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
                        }
                    }
                    break;
                // Any other result, including values outside the enum, shows one OK box with the
                // PvP reward error text and changes no local state.
                default:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.PVP_REWARD_ERR),
                        null,
                        null, false);
                    break;
            }
        }

        //============================================================================ 
        // KIND LIST 
        public void	RPC_HS2C_INSERT_KIND_PLAYER(ref HS_C_Packet.PKT_HS2C_INSERT_KIND_PLAYER pkt) 
        {
            // Each named result maps to its own KIND_VOTE_RESULT text, numbered 1 to 6, and any
            // other value uses text 7.
            HS_C_Packet.PKT_HS2C_INSERT_KIND_PLAYER.Result result = (HS_C_Packet.PKT_HS2C_INSERT_KIND_PLAYER.Result)pkt.m_result;
            switch (result)
            {
                // A duplicate reply only closes the vote window, without the confirmation box that
                // SUCCESS shows.
                case HS_C_Packet.PKT_HS2C_INSERT_KIND_PLAYER.Result.DUPULICATE_PACKET:
                    KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KKindVoteWindow));
                    break;
                case HS_C_Packet.PKT_HS2C_INSERT_KIND_PLAYER.Result.SUCCESS:
                    // On success the vote window is popped first and the KIND_VOTE_RESULT_1 box is
                    // shown after it; the failure cases below show a box but do not pop the
                    // window.
                    KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KKindVoteWindow));
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.KIND_VOTE_RESULT_1),
                        null,
                        null, false);
                    break;
                // This case and the four below it only show their message box and leave local
                // state untouched.
                case HS_C_Packet.PKT_HS2C_INSERT_KIND_PLAYER.Result.UNKNOWN_PLAYER:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.KIND_VOTE_RESULT_2),
                        null,
                        null, false);
                    break;
                case HS_C_Packet.PKT_HS2C_INSERT_KIND_PLAYER.Result.FULL_INSERT_PLAYER:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.KIND_VOTE_RESULT_3),
                        null,
                        null, false);
                    break;
                case HS_C_Packet.PKT_HS2C_INSERT_KIND_PLAYER.Result.NOT_PICK_YOUR_SELF :
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.KIND_VOTE_RESULT_4),
                        null,
                        null, false);
                    break;
                case HS_C_Packet.PKT_HS2C_INSERT_KIND_PLAYER.Result.LEVEL_CONDITION_FAIL :
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.KIND_VOTE_RESULT_5),
                        null,
                        null, false);
                    break;
                case HS_C_Packet.PKT_HS2C_INSERT_KIND_PLAYER.Result.DUPLUCATE_VOTE :
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.KIND_VOTE_RESULT_6),
                        null,
                        null, false);
                    break;
                // Results without their own case, including unknown values, show
                // KIND_VOTE_RESULT_7.
                default:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.KIND_VOTE_RESULT_7),
                        null,
                        null, false);
                    break;
            }

        }

        //============================================================================         
        public void	RPC_HS2C_TOWER_BATTLE_INFO(ref HS_C_Packet.PKT_HS2C_TOWER_BATTLE_INFO pkt) 
        {
        }

        //============================================================================ 
        // RPC 
        public void	RPC_HS2C_REWARD_PREV_SEASON_TOWER(ref HS_C_Packet.PKT_HS2C_REWARD_PREV_SEASON_TOWER pkt) 
        {
            // Follows the same steps as the PvP season reward handler, but sets the flag on
            // m_prevInfo and uses TOWER_REWARD_ERR for failures.
            HS_C_Packet.PKT_HS2C_REWARD_PREV_SEASON_TOWER.Result result = (HS_C_Packet.PKT_HS2C_REWARD_PREV_SEASON_TOWER.Result)pkt.m_result;
            switch (result)
            {
                case HS_C_Packet.PKT_HS2C_REWARD_PREV_SEASON_TOWER.Result.SUCCESS:
                // As in the PvP handler, a duplicate reply repeats the whole success body,
                // including the popup entries.
                case HS_C_Packet.PKT_HS2C_REWARD_PREV_SEASON_TOWER.Result.DUPULICATE_PACKET:
                    {                        
                        // The reward flag set here is on m_prevInfo, not on m_pvpInfo.
                        KMonoSingletonGeneratable<KMy>.Instance.User.m_prevInfo.m_rewardFlag = 1;

                        // A zero or negative diamond or gold amount adds no entry.
                        if (0 < pkt.m_diamond)
                        {
                            KMonoSingletonGeneratable<KGetItemPopupSystem>.Instance.AddGetItemInfo(900001, pkt.m_diamond);
                        }

                        if (0 < pkt.m_gold)
                        {
                            KMonoSingletonGeneratable<KGetItemPopupSystem>.Instance.AddGetItemInfo(900002, pkt.m_gold);
                        }

                        // One entry per element of m_getItems; an empty list adds nothing.
                        for (int i = 0; i < pkt.m_getItems.Count; ++i)
                        {
                            TypeDefine.W2SimpleItem info = pkt.m_getItems[i];
                            // m_itemIndex 에는 itemcode
                            KMonoSingletonGeneratable<KGetItemPopupSystem>.Instance.AddGetItemInfo((int)info.m_itemIndex, info.m_itemCount);                      
                        }


                        // The goods refresh is skipped when no lobby window is open.
                        if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
                        {
                            KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
                        }
                    }
                    break;
                default:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.TOWER_REWARD_ERR),
                        null,
                        null, false);
                    break;
            }
        }

        //============================================================================ 
        // 퀘스트		
        public void	RPC_HS2C_QUESTION_REWARD_ITEM_QUEST(ref HS_C_Packet.PKT_HS2C_QUESTION_REWARD_ITEM_QUEST pkt) 
        {
            // There is no default case here, so IMPOSSIBLE and any unlisted result leave
            // everything unchanged.
            HS_C_Packet.PKT_HS2C_QUESTION_REWARD_ITEM_QUEST.Result result = (HS_C_Packet.PKT_HS2C_QUESTION_REWARD_ITEM_QUEST.Result)pkt.m_result;
            switch (result)
            {
                // A duplicate reply closes KItemWindow and refreshes the character window if it is
                // open, and it leaves m_isEvo as it is.
                case HS_C_Packet.PKT_HS2C_QUESTION_REWARD_ITEM_QUEST.Result.DUPULICATE_PACKET:
                    KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));

                    if (null != KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
                    }
                    break;
                case HS_C_Packet.PKT_HS2C_QUESTION_REWARD_ITEM_QUEST.Result.SUCCESS:                    
                    // Looks up pkt.m_itemId among the champion's equipped items; a null result
                    // skips both the flag change and the refresh.
                    KItem itemInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipItem(pkt.m_itemId);
                    if (null != itemInfo)
                    {
                        // Sets m_isEvo to true here; the success case of
                        // RPC_HS2C_REWARD_ITEM_QUEST sets it back to false for the same item id.
                        itemInfo.m_isEvo = true;

                        // ItemWindow is refreshed only when it is open.
                        if (null != KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow)
                        {
                            KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.UpdateWindow();
                        }                        
                    }
                    break;
                // IMPOSSIBLE takes no action.
                case HS_C_Packet.PKT_HS2C_QUESTION_REWARD_ITEM_QUEST.Result.IMPOSSIBLE:                    
                    break;
            }
        }

        //============================================================================ 
        // 퀘스트 		
        public void	RPC_HS2C_REWARD_ITEM_QUEST(ref HS_C_Packet.PKT_HS2C_REWARD_ITEM_QUEST pkt) 
        {
            // Unlike the question handler, this one has a default case, so unknown results show an
            // error box.
            HS_C_Packet.PKT_HS2C_REWARD_ITEM_QUEST.Result result = (HS_C_Packet.PKT_HS2C_REWARD_ITEM_QUEST.Result)pkt.m_result;
            switch (result)
            {
                // A duplicate reply closes KItemWindow and refreshes the character window without
                // clearing m_isEvo.
                case HS_C_Packet.PKT_HS2C_REWARD_ITEM_QUEST.Result.DUPULICATE_PACKET:
                    KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));

                    if (null != KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
                    }
                    break;
                case HS_C_Packet.PKT_HS2C_REWARD_ITEM_QUEST.Result.SUCCESS:
                    {
                        // If the item id is not among the equipped items, the return skips the
                        // flag change, the completion message and the refresh; since nothing
                        // follows the switch, it leaves the method just as break would.
                        KItem itemInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipItem(pkt.m_itemId);
                        if (null == itemInfo)
                        {
                            return;
                        }
                        // Clears the m_isEvo flag that RPC_HS2C_QUESTION_REWARD_ITEM_QUEST set on
                        // success.
                        itemInfo.m_isEvo = false;

                        // The first GetText result goes as AddSimpleMessage's first argument and
                        // the quest text as its second.
                        KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.EQUIP_ITEM_QUEST_COMPLETE), 
                            KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.EQUIP_ITEM_QUEST)
                            );

                        if (null != KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow)
                        {
                            KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.UpdateWindow();
                        }
                    }
                    break;
                // CONDITION_FAIL_COUNT uses the _TITLE text key; every other failure uses
                // NOT_ENOUGH_EQUIP_ITEM_QUEST.
                case HS_C_Packet.PKT_HS2C_REWARD_ITEM_QUEST.Result.CONDITION_FAIL_COUNT:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                    KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                    KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.NOT_ENOUGH_EQUIP_ITEM_QUEST_TITLE),
                    null,
                    null, false);                        
                    break;
                // Unknown and unlisted results fall here.
                default:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                    KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                    KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.NOT_ENOUGH_EQUIP_ITEM_QUEST),
                    null,
                    null, false);
                    break;
            }
        }


        //============================================================================ 
        // 닉네임 바꾸기 		
        public void	RPC_HS2C_UPDATE_NICK_NAME(ref HS_C_Packet.PKT_HS2C_UPDATE_NICK_NAME pkt) 
        {
            // Only SUCCESS writes the new nickname into local user data; every other result leaves
            // m_name unchanged.
            HS_C_Packet.PKT_HS2C_UPDATE_NICK_NAME.Result result = (HS_C_Packet.PKT_HS2C_UPDATE_NICK_NAME.Result)pkt.m_result;
            switch (result)
            {
                // A duplicate reply closes the nickname window and refreshes the lobby, but does
                // not copy pkt.m_nickName into m_name.
                case HS_C_Packet.PKT_HS2C_UPDATE_NICK_NAME.Result.DUPULICATE_PACKET:
                    KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KChangeNickWindow));

                    if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateWindow();
                    }
                    break;
                case HS_C_Packet.PKT_HS2C_UPDATE_NICK_NAME.Result.SUCCESS:
                    // On success the lobby refresh runs first, then m_name is replaced, then the
                    // window is closed and the message is added.
                    if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateWindow();
                    }
                    // The local user's m_name is overwritten with the nickname the server sent
                    // back.
                    KMonoSingletonGeneratable<KMy>.Instance.User.m_name = pkt.m_nickName;
                    KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KChangeNickWindow));                    
                    // The completion message is added with string.Empty as its first argument.
                    KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(string.Empty, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.CHANGE_TRAINER_NICKNAME_COMPLETE));                    
                    break;
                // The same-nickname reply gets its own error text.
                case HS_C_Packet.PKT_HS2C_UPDATE_NICK_NAME.Result.DUPULICATE_NICKNAME:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                    KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                    KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.CHANGE_TRAINER_NICKNAME_SAME_ERR),
                    null,
                    null, false);                        
                    break;
                // A nickname rejected by the server gets its own error text as well.
                case HS_C_Packet.PKT_HS2C_UPDATE_NICK_NAME.Result.NOT_USE_NICKNAME:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                    KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                    KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.CHANGE_TRAINER_NICKNAME_NOT_USE_NICKNAME),
                    null,
                    null, false);                        
                    break;
                // Unlisted and unknown results show the general nickname change error.
                default:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                    KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                    KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.CHANGE_TRAINER_NICKNAME_ERR),
                    null,
                    null, false);                        
                    break;
            }
        }

        //============================================================================ 
        public void	RPC_HS2C_SELECT_PRESET_INDEX(ref HS_C_Packet.PKT_HS2C_SELECT_PRESET_INDEX pkt) 
        {
            // SUCCESS and DUPULICATE_PACKET rebuild the champion and mannequin from ChampInfo, but
            // only SUCCESS first stores the new preset index.
            HS_C_Packet.PKT_HS2C_SELECT_PRESET_INDEX.Result result = (HS_C_Packet.PKT_HS2C_SELECT_PRESET_INDEX.Result)pkt.m_result;
            switch (result)
            {
                // A duplicate reply reruns the visual rebuild from the ChampInfo already held,
                // without touching PresetIndex.
                case HS_C_Packet.PKT_HS2C_SELECT_PRESET_INDEX.Result.DUPULICATE_PACKET:
                    // Abilities are initialized from the champion index, then parts are changed
                    // using lawmaker index, current equipment and equipped skin, and then the
                    // costume is updated from the same skin index.
                    KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_index);
                    KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.ChangeParts(
                                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_lawMakerIndex,
                                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.CurrentEquipItems,
                                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipedSkinIndex);
                    KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.UpdateCostume(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipedSkinIndex);
                    // The mannequin is optional; when it exists it gets the same parts, but with 0
                    // as the third argument in place of the skin index.
                    if (null != KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin)
                    {
                        KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.Avatar.ChangeParts(
                            KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_lawMakerIndex, 
                            KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.CurrentEquipItems, 
                            0);
    
                        // The mannequin's game object is set to the layer named "RTT" with the
                        // flag true, after its parts have been changed.
                        KUtil.SetLayer(
                            KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.gameObject, 
                            LayerMask.NameToLayer("RTT"), 
                            true);
                        
                    }

                    // The character window is refreshed only when it is open.
                    if (null != KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
                    }
                    break;
                case HS_C_Packet.PKT_HS2C_SELECT_PRESET_INDEX.Result.SUCCESS:
                    // PresetIndex is assigned before the rebuild so that every ChampInfo read
                    // below happens after the change.
                    KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.PresetIndex = pkt.m_presetIndex;                    

                    KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_index);
                    KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.ChangeParts(
                                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_lawMakerIndex,
                                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.CurrentEquipItems,
                                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipedSkinIndex);
                    KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.UpdateCostume(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipedSkinIndex);
                    // As in the duplicate case, the mannequin gets skin argument 0 and is set to
                    // the "RTT" layer.
                    if (null != KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin)
                    {
                        KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.Avatar.ChangeParts(
                            KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_lawMakerIndex, 
                            KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.CurrentEquipItems, 
                            0);
    
                        KUtil.SetLayer(
                            KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.gameObject, 
                            LayerMask.NameToLayer("RTT"), 
                            true);
                        
                    }

                    if (null != KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
                    }
                    break;
                // CURRENT_PRESET and NOT_HAVE_PRESET are ignored silently; neither shows a box.
                case HS_C_Packet.PKT_HS2C_SELECT_PRESET_INDEX.Result.CURRENT_PRESET:
                    break;
                case HS_C_Packet.PKT_HS2C_SELECT_PRESET_INDEX.Result.NOT_HAVE_PRESET:                                        
                    break;
                // Only results without a case of their own show the preset change error.
                default:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.PRESET_INDEX_CHANGE_ERR),
                        null,
                        null, false);
                    
                    break;
            }

        }

        //============================================================================ 
        public void	RPC_HS2C_UPDATE_HERO_INFO(ref HS_C_Packet.PKT_HS2C_UPDATE_HERO_INFO pkt) 
        {
            // m_totalExp is overwritten with the server's value on every packet, whether or not
            // the level changed.
            KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_totalExp = pkt.m_currentExp;
            
            // The status is updated only when the level differs. Level 10 to 10 updates only the
            // exp; level 10 to 11 also sets the level, stores pkt.m_statusInfo and calls
            // ApplyStatus.
            if(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level != pkt.m_heroLevel)
            {
                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level = pkt.m_heroLevel;
                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.SetStatus(pkt.m_statusInfo);
                                
                // ApplyStatus is called after SetStatus has stored the packet's status values.
                KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ApplyStatus();                
            }
        }

        //============================================================================ 
        public void	RPC_HS2C_USE_SPECIAL_ITEM(ref HS_C_Packet.PKT_HS2C_USE_SPECIAL_ITEM pkt) 
        {
            // There is no default case, so unlisted results do nothing.
            HS_C_Packet.PKT_HS2C_USE_SPECIAL_ITEM.Result result = (HS_C_Packet.PKT_HS2C_USE_SPECIAL_ITEM.Result)pkt.m_result;
            switch (result)
            {
                case HS_C_Packet.PKT_HS2C_USE_SPECIAL_ITEM.Result.SUCCESS:
                // SUCCESS and DUPULICATE_PACKET share one body.
                case HS_C_Packet.PKT_HS2C_USE_SPECIAL_ITEM.Result.DUPULICATE_PACKET:
                    {
                        // KItemWindow is popped only when ItemWindow is non-null.
                        if (null != KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow)
                        {
                            KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));
                        }

                        // When the game window is open, fast game speed is turned on first and
                        // then the window is refreshed.
                        if(null != KMonoSingletonGeneratable<KGUI>.Instance.GameWindow)
                        {
                            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.ActiveFastGameSpeed();
                            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateWindow();
                        }
                    }
                    break;
                // DUPULICATE_USE takes no action.
                case HS_C_Packet.PKT_HS2C_USE_SPECIAL_ITEM.Result.DUPULICATE_USE:
                    break;
            } // switch (pkt.m_result)

        }


        //============================================================================ 
        public void	RPC_HS2C_RESET_ITEM_LIST() 
        {
            // Clears every item held by the local user through ClearAllItem.
            KMonoSingletonGeneratable<KMy>.Instance.User.ClearAllItem();
        }



        //============================================================================ 
        public void	RPC_HS2C_RESET_DROP_ITEM_LIST() 
        {
            // Clears monster info on both TalreLorManager and KDragonWorldManager, in that order.
            KMonoSingletonGeneratable<TalreLorManager>.Instance.ClearMonsterInfo();
            KMonoSingletonGeneratable<KDragonWorldManager>.Instance.ClearMonsterInfo();
        }


        //============================================================================ 
        public void	RPC_HS2C_COMBINATION_RUNE(ref HS_C_Packet.PKT_HS2C_COMBINATION_RUNE pkt) 
        {
            // Whatever the result, the rune window is refreshed after the switch if it is open.
            HS_C_Packet.PKT_HS2C_COMBINATION_RUNE.Result result = (HS_C_Packet.PKT_HS2C_COMBINATION_RUNE.Result)pkt.m_result;
            switch (result)
            {
                case HS_C_Packet.PKT_HS2C_COMBINATION_RUNE.Result.SUCCESS:
                case HS_C_Packet.PKT_HS2C_COMBINATION_RUNE.Result.DUPULICATE_PACKET:
                    {
                        // Looks up the combined item in the user's items by the id the server
                        // returned.
                        KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(pkt.m_itemId);
                        
                        // CreateUIRuneItem runs before RuneItemWindow is accessed on the next
                        // line.
                        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIRuneItem();                        
                        KMonoSingletonGeneratable<KGUI>.Instance.RuneItemWindow.VisibleNewItem(item);  
                              
                        // RuneNewWindow is refreshed and the sound is played after the new item
                        // has been shown.
                        KMonoSingletonGeneratable<KGUI>.Instance.RuneNewWindow.UpdateWindow();
                        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_legend");

                    }
                    break;
                // NOT_HAVE_RUNE uses text ERR_1.
                case HS_C_Packet.PKT_HS2C_COMBINATION_RUNE.Result.NOT_HAVE_RUNE:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.COMBINATION_RUNE_ITEM_ERR_1),
                        null,
                        null, false);
                    break;
                // NOT_HAVE_INVENTORY shows no message.
                case HS_C_Packet.PKT_HS2C_COMBINATION_RUNE.Result.NOT_HAVE_INVENTORY:
                    break;
                // NOT_FOUND_COMBINATION_TABLE uses text ERR_3.
                case HS_C_Packet.PKT_HS2C_COMBINATION_RUNE.Result.NOT_FOUND_COMBINATION_TABLE:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.COMBINATION_RUNE_ITEM_ERR_3),
                        null,
                        null, false);
                    break;
                // Unknown and unlisted results show the same ERR_3 text as
                // NOT_FOUND_COMBINATION_TABLE.
                default:
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                       KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                       KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.COMBINATION_RUNE_ITEM_ERR_3),
                       null,
                       null, false);
                       break;
            }// switch (pkt.m_result)

            // Runs after every branch of the switch, so the rune window is refreshed on failures
            // too.
            if (null != KMonoSingletonGeneratable<KGUI>.Instance.RuneWindow)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.RuneWindow.UpdateWindow();
            }
        }

        //============================================================================ 
        public void	RPC_HS2C_QUICK_REWARD_LEVEL_DUNGEON(ref HS_C_Packet.PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON pkt) 
        {
            // Only SUCCESS and DUPULICATE_PACKET act; there is no default case, so other results
            // do nothing.
            HS_C_Packet.PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON.Result result = (HS_C_Packet.PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON.Result)pkt.m_result;
            switch (result)
            {
                case HS_C_Packet.PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON.Result.SUCCESS:
                case HS_C_Packet.PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON.Result.DUPULICATE_PACKET:
                    // Open lobby and level dungeon windows are refreshed before the reward box is
                    // shown.
                    if(null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateWindow();
                    }
                    if(null != KMonoSingletonGeneratable<KGUI>.Instance.LevelDungeonWindow)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.LevelDungeonWindow.UpdateWindow();
                    }
                    // record holds the numeric format "{0:N}" and the "." string, which are passed
                    // with m_getExp to KString.FormatSubstring.
                    string[] record = { "{0:N}", "." };
                    string getExp = KString.FormatSubstring(record[0], record[1], pkt.m_getExp);
                    // The formatted exp text and m_levelUpCount become the two arguments of the
                    // DUNGEON_QUICK_REWARD text.
                    string msg = KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.DUNGEON_QUICK_REWARD), getExp, pkt.m_levelUpCount);
                    // The reward text is shown as the body of an OK box under the ERROR title
                    // text.
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(KLanguageManager.CONTENT_KEY.ERROR),
                        msg,
                        null,
                        null, false);
                    break;
            }
        }
            

        //============================================================================ 
        public void	RPC_HS2C_GET_ITEM_RUNES(ref HS_C_Packet.PKT_HS2C_GET_ITEM_RUNES pkt) 
        {
            // Syncs each rune entry from the server into the local user's rune list, updating,
            // removing or adding as needed.
            for (int i = 0; i < pkt.m_items.Count; i++)
            {
                TypeDefine.W2RuneElementInfo info = pkt.m_items[i];
                // Item data is fetched for every entry, but it is used only when a new rune item
                // is built below.
                KItemData runeItemInfo = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(info.m_runeIndex);
                KItem runeItem = KMonoSingletonGeneratable<KMy>.Instance.User.GetRune(info.m_runeIndex);
                // For a rune already held, a count of 0 removes it and any other count replaces
                // the held count rather than adding to it. Holding 3 and receiving 5 leaves 5.
                if (null != runeItem)
                {
                    if (0 == info.m_itemCount)
                        KMonoSingletonGeneratable<KMy>.Instance.User.RemoveRune(runeItem);
                    else
                        runeItem.m_count = info.m_itemCount;

                    // Existing runes never reach the creation code below.
                    continue;
                }
                else
                {
                    // An entry that is not held and has count 0 is skipped, so no empty rune is
                    // created.
                    if (0 == info.m_itemCount)
                        continue;
                }

                // A new rune is built as a consumable of normal class, with item ID and champion
                // ID 0, unequipped, identified and unlocked.
                KItem consumableItemInfo = new KConsumableItem();

                consumableItemInfo.m_ID = 0;
                consumableItemInfo.m_type = eITEM_TYPE.CONSUMABLE;
                consumableItemInfo.m_class = eITEM_CLASS.NORMAL;
                consumableItemInfo.m_champID = 0;
                consumableItemInfo.m_index = info.m_runeIndex;
                consumableItemInfo.m_count = info.m_itemCount;
                consumableItemInfo.m_equiped = false;
                consumableItemInfo.m_identify = true;
                consumableItemInfo.m_isLock = false;
                // InitItem is called with the table data after the fields above are assigned.
                consumableItemInfo.InitItem(runeItemInfo);

                // The finished item is added through AddRune.
                KMonoSingletonGeneratable<KMy>.Instance.User.AddRune(consumableItemInfo);
            }

        }


        //============================================================================ 
        private void GambleItem(ref HS_C_Packet.PKT_HS2C_GAMBLE_ITEM pkt)
        {
            // A single item takes the effect path on GambleWindow. Any other count, zero included,
            // takes the result window path.
            if (1 == pkt.m_items.Count)
            {
                ulong itemId = pkt.m_items[0].m_itemId;
                // A boast request is sent to the server for the gambled item before its result
                // effect plays.
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GAMBLE_BOAST(itemId);
                KMonoSingletonGeneratable<KGUI>.Instance.GambleWindow.PlayEnchantResultFx(itemId);
            }
            else
            {                
                // The result window is created before the loop adds item ids to it.
                KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGambleResult();

                // Scores the batch: each LEGEND item adds 1 and each SET item adds 2. Two legends
                // give 2, one set gives 2, and one legend gives 1.
                int rare = 0;
                for (int i = 0; i < pkt.m_items.Count; i++)
                {
                    ulong itemId = pkt.m_items[i].m_itemId;
                    // A boast request is sent for every item in the batch.
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GAMBLE_BOAST(itemId);

                    KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(itemId);
                    if (eITEM_CLASS.LEGEND == item.m_class)
                        ++rare;
                    else if (eITEM_CLASS.SET == item.m_class)
                        rare += 2;

                    // Each item id is added to the result window in packet order.
                    KMonoSingletonGeneratable<KGUI>.Instance.GambleResultWindow.AddGambleItemID(itemId);
                }

                // A score of 2 or more plays the legend sound; 0 or 1 plays the rare sound.
                if (1 < rare)
                {
                    KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_legend");
                }
                else
                {
                    KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_rare");
                }
					

                // The result window is refreshed once, after all items have been added.
                KMonoSingletonGeneratable<KGUI>.Instance.GambleResultWindow.UpdateWindow();                  
            }

            // Both paths end here: the fever box count is stored, the gamble window is refreshed,
            // and the lobby goods are refreshed if the lobby is open.
            KMonoSingletonGeneratable<KMy>.Instance.m_gambleFeverCount = pkt.m_feverBoxCount;
            KMonoSingletonGeneratable<KGUI>.Instance.GambleWindow.UpdateWindow();

            if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();					
            }
        }
	} // class LowHostNet
} // namespace PelveVio
