/*
 * Server-to-client packet handlers on LowHostNet cover notices, packages, item cubes, buffs, item
 * locks, gamble fever boxes, instance worlds, newbie and climbing rewards, and PvP challenges.
 * Most handlers cast the packet's integer m_result to that packet's Result enum and branch on it.
 * Results are applied to shared singletons: KMy for the player's own data, KChallengeManager for
 * the opponent, and KDragonWorldManager for instance-world counts. After that, KGUI windows are
 * refreshed or opened, or KSceneManager switches scenes. Several features arrive as a run of list
 * packets that append entries, followed by an _END packet that finalises them, so the list
 * handlers must run before their matching END handler.
 */
using System.Net.Sockets;
using HS_C_Packet;

namespace PelveVio
{
    public partial class LowHostNet : TcpNetManager, HS_C_Packet.HS_C_ReceiveHandle
    {
        public void RPC_HS2C_NEW_FEATURE_MSG_END()
        {
            // The notice window is created on demand, so the first notice packet still has a
            // window to show in.
            if (null == KGUI.Instance.NoticeInfoWindow)
            {
                KGUI.Instance.CreateUINoticeInfoWindow();
            }

            // The property is read again so that a window created just above is also updated. If
            // creation left it unset, the update is skipped.
            if (KGUI.Instance.NoticeInfoWindow)
            {
                KGUI.Instance.NoticeInfoWindow.UpdateWindow();
            }
        }

        /// <summary>
        /// Only the mercenary package calls EquipCat. The lobby refreshes for every package ID.
        /// </summary>
        public void RPC_HS2C_ACTIVE_PACKAGE(ref PKT_HS2C_ACTIVE_PACKAGE pkt)
        {
            // The server sends a package ID, but the mercenary check compares the package's index.
            // The ID is mapped to an index through KPackageManager before the comparison.
            int packageIndex = KPackageManager.Instance.GetPackageIndexByID(pkt.m_packageID);
            if (packageIndex == (int)ePACKAGE_TYPE.PGI_BUY_MERCENARY)
            {
                KMy.Instance.ChampInfo.EquipCat();
            }

            if (null != KGUI.Instance.LobbyWindow)
            {
                KGUI.Instance.LobbyWindow.UpdateWindow();
            }
        }

        public void RPC_HS2C_ITEM_CUBE(ref PKT_HS2C_ITEM_CUBE pkt)
        {
            // Every result other than SUCCESS calls SetBlockUIInput(false). SUCCESS does not, so
            // input stays blocked on that path within this handler.
            PKT_HS2C_ITEM_CUBE.Result result = (PKT_HS2C_ITEM_CUBE.Result)pkt.m_result;
            switch (result)
            {
                // A duplicate reply closes the cube window as well as unblocking input, instead of
                // applying the result twice.
                case PKT_HS2C_ITEM_CUBE.Result.DUPULICATE_PACKET:
                    KGUI.Instance.PopWindow(typeof(KCubeWindow));
                    KGUI.Instance.SetBlockUIInput(false);
                    break;

                case PKT_HS2C_ITEM_CUBE.Result.SUCCESS:
                    {
                        // Each consumed item ID in m_useItemIds is removed from the warehouse one
                        // by one. With an empty list, nothing is removed, but the result item is
                        // still recorded below.
                        for (int i = 0; i < pkt.m_useItemIds.Count; ++i)
                        {
                            KMy.Instance.User.RemoveWarehouseByItemID(pkt.m_useItemIds[i]);
                        }

                        // The resulting item ID goes both to the open cube window and to
                        // KIOSystem.SaveItemID, so it is kept beyond the window.
                        KGUI.Instance.CubeWindow.SetMixItemID(pkt.m_getItemId);
                        KIOSystem.Instance.SaveItemID(pkt.m_getItemId);
                    }
                    break;

                case PKT_HS2C_ITEM_CUBE.Result.USE_NOT_EQUIP_ITEM:
                    KGUI.Instance.SetBlockUIInput(false);
                    break;

                case PKT_HS2C_ITEM_CUBE.Result.USE_NOT_ITEM:
                    KGUI.Instance.SetBlockUIInput(false);
                    break;

                case PKT_HS2C_ITEM_CUBE.Result.CHECK_ITEM_COUNT:
                    KGUI.Instance.SetBlockUIInput(false);
                    break;

                case PKT_HS2C_ITEM_CUBE.Result.CHECK_ITEM_TYPE_AND_CLASS:
                    KGUI.Instance.SetBlockUIInput(false);
                    break;

                default:
                    KGUI.Instance.SetBlockUIInput(false);
                    break;
            }
        }

        /// <summary>
        /// Global buffs are appended to the same KMy user buff collection as user buffs. Nothing is
        /// cleared first, so how a repeated buff ID is treated depends on AddBuffInfo.
        /// </summary>
        public void RPC_HS2C_GET_GLOBAL_BUFF_LIST(ref PKT_HS2C_GET_GLOBAL_BUFF_LIST pkt)
        {
            for(int i = 0; i < pkt.m_buffInfos.Count; ++i)
            {
                KMy.Instance.User.AddBuffInfo(pkt.m_buffInfos[i]);
            }
        }

        /// <summary>
        /// The closing packet of the global buff list needs no work because each list packet has
        /// already applied its entries.
        /// </summary>
        public void RPC_HS2C_GET_GLOBAL_BUFF_LIST_END()
        {

        }

        /// <summary>
        /// User buff packets feed the same AddBuffInfo call as the global list, so both kinds end
        /// up in one collection.
        /// </summary>
        public void RPC_HS2C_GET_USER_BUFF_LIST(ref PKT_HS2C_GET_USER_BUFF_LIST pkt)
        {
            for (int i = 0; i < pkt.m_buffInfos.Count; ++i)
            {
                KMy.Instance.User.AddBuffInfo(pkt.m_buffInfos[i]);
            }
        }

        /// <summary>
        /// Nothing is finalised when the user buff list ends; the entries were stored as they
        /// arrived.
        /// </summary>
        public void RPC_HS2C_GET_USER_BUFF_LIST_END()
        {

        }

        public void RPC_HS2C_CHANGE_STATE_ITEM_LOCK(ref PKT_HS2C_CHANGE_STATE_ITEM_LOCK pkt)
        {
            PKT_HS2C_CHANGE_STATE_ITEM_LOCK.Result result = (PKT_HS2C_CHANGE_STATE_ITEM_LOCK.Result)pkt.m_result;
            switch (result)
            {
                // On a duplicate reply, the item window is closed and the character window is
                // redrawn from the state it already holds.
                case PKT_HS2C_CHANGE_STATE_ITEM_LOCK.Result.DUPULICATE_PACKET:
                    KGUI.Instance.PopWindow(typeof(KItemWindow));
                    if (KGUI.Instance.CharacterWindow)
                    {
                        KGUI.Instance.CharacterWindow.UpdateWindow();
                    }
                    break;

                case PKT_HS2C_CHANGE_STATE_ITEM_LOCK.Result.SUCCESS:
                    {
                        KItem item = KMy.Instance.GetItemByItemID(pkt.m_itemId);
                        // The lock flag is true only when m_currentState equals DO_LOCK. Any other
                        // state value leaves the item unlocked.
                        item.m_isLock = pkt.m_currentState == (int)eITEM_LOCK_STATE.DO_LOCK;
                    }
                    break;

                // ALREADY_STATE changes nothing. Results not listed in this switch are also
                // ignored, because there is no default case.
                case PKT_HS2C_CHANGE_STATE_ITEM_LOCK.Result.ALREADY_STATE:
                    break;
            }
        }

        public void RPC_HS2C_OPEN_GAMBLE_FEVER_BOX(ref PKT_HS2C_OPEN_GAMBLE_FEVER_BOX pkt)
        {
            PKT_HS2C_OPEN_GAMBLE_FEVER_BOX.Result result = (PKT_HS2C_OPEN_GAMBLE_FEVER_BOX.Result)pkt.m_result;
            switch (result)
            {
                // A duplicate reply only redraws the gamble window. The fever count and effect are
                // left as they are.
                case PKT_HS2C_OPEN_GAMBLE_FEVER_BOX.Result.DUPULICATE_PACKET:
                    {
                        if (KGUI.Instance.GambleWindow)
                        {
                            KGUI.Instance.GambleWindow.UpdateWindow();
                        }
                    }
                    break;

                case PKT_HS2C_OPEN_GAMBLE_FEVER_BOX.Result.SUCCESS:
                    {
                        // The fever count is stored before the window is touched, so UpdateWindow
                        // reads the new count.
                        KMy.Instance.m_gambleFeverCount = pkt.m_gambleFeverCount;

                        if (KGUI.Instance.GambleWindow)
                        {
                            // The result effect is played for the returned item before the window
                            // refreshes. Both steps are skipped when no gamble window exists, but
                            // the count is still stored.
                            KGUI.Instance.GambleWindow.PlayEnchantResultFx(pkt.m_itemId);
                            KGUI.Instance.GambleWindow.UpdateWindow();
                        }
                    }
                    break;

                // NOT_FEVER and ERROR_TOP_FLOOR each show an OK box built from language text 200
                // and their own text (68 and 69). Other unlisted results are silent.
                case PKT_HS2C_OPEN_GAMBLE_FEVER_BOX.Result.NOT_FEVER:
                    {
                        KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                            KLanguageManager.Instance.GetText(200),
                            KLanguageManager.Instance.GetText(68));
                    }
                    break;

                case PKT_HS2C_OPEN_GAMBLE_FEVER_BOX.Result.ERROR_TOP_FLOOR:
                    {
                        KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                            KLanguageManager.Instance.GetText(200),
                            KLanguageManager.Instance.GetText(69));
                    }
                    break;
            }
        }

        public void RPC_HS2C_OPEN_INSTANCE_WORLD(ref PKT_HS2C_OPEN_INSTANCE_WORLD pkt)
        {
            PKT_HS2C_OPEN_INSTANCE_WORLD.Result result = (PKT_HS2C_OPEN_INSTANCE_WORLD.Result)pkt.m_result;
            switch (result)
            {
                // On a duplicate, the ticket is not removed again; only the character window is
                // redrawn.
                case PKT_HS2C_OPEN_INSTANCE_WORLD.Result.DUPULICATE_PACKET:
                    if (null != KGUI.Instance.CharacterWindow)
                    {
                        KGUI.Instance.CharacterWindow.UpdateWindow();
                    }
                    break;

                case PKT_HS2C_OPEN_INSTANCE_WORLD.Result.SUCCESS:
                    {
                        // Opening a world consumes the ticket. It is removed from the local
                        // warehouse by m_ticketItemId before the window is redrawn, so the redraw
                        // no longer shows it.
                        KMy.Instance.User.RemoveWarehouseByItemID(pkt.m_ticketItemId);

                        if (null != KGUI.Instance.CharacterWindow)
                        {
                            KGUI.Instance.CharacterWindow.UpdateWindow();
                        }
                    }
                    break;

                // ALREADY_OPEN and NOT_HAVE_TICKET show texts 70 and 71 with text 200. They change
                // no local state.
                case PKT_HS2C_OPEN_INSTANCE_WORLD.Result.ALREADY_OPEN:
                    {
                        KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                            KLanguageManager.Instance.GetText(200),
                            KLanguageManager.Instance.GetText(70));
                    }
                    break;

                case PKT_HS2C_OPEN_INSTANCE_WORLD.Result.NOT_HAVE_TICKET:
                    {
                        KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                            KLanguageManager.Instance.GetText(200),
                            KLanguageManager.Instance.GetText(71));
                    }
                    break;
            }
        }

        public void RPC_HS2C_OPENED_WORLD(ref PKT_HS2C_OPENED_WORLD pkt)
        {
            // The world ID is stored even when no matching info is found, so m_instanceWorldId is
            // always updated.
            KMy.Instance.m_instanceWorldId = pkt.m_instanceWorldId;

            var info = KMy.Instance.GetInstanceWorldInfoByID(pkt.m_instanceWorldId);
            // The announcement is shown only for a world already known through
            // AddInstanceWorldInfo. It fills text 142 with the owner from that info.
            if (null != info)
            {
                KGUI.Instance.AddSimpleMessage(KLanguageManager.Instance.GetText(141),
                    KString.Format(KLanguageManager.Instance.GetText(142),
                    info.m_ownerUser));
            }
        }

        public void RPC_HS2C_CLOSED_WORLD(ref PKT_HS2C_CLOSED_WORLD pkt)
        {
            // The closed world's info is removed first, so the lobby's dungeon name is rebuilt
            // from the remaining worlds.
            KMy.Instance.RemoveInstanceWorldInfo(pkt.m_instanceWorldId);

            if (null != KGUI.Instance.LobbyWindow)
            {
                KGUI.Instance.LobbyWindow.UpdateSecretDungeonName();
            }
        }

        public void RPC_HS2C_ENTER_INSTANCE_WORLD(ref PKT_HS2C_ENTER_INSTANCE_WORLD pkt)
        {
            PKT_HS2C_ENTER_INSTANCE_WORLD.Result result = (PKT_HS2C_ENTER_INSTANCE_WORLD.Result)pkt.m_result;
            switch (result)
            {
                // Only SUCCESS enters the instance world scene. Every other result,
                // DUPULICATE_PACKET included, shows text 72 and leaves the scene unchanged.
                case PKT_HS2C_ENTER_INSTANCE_WORLD.Result.SUCCESS:
                    KSceneManager.Instance.ChangeScene(eSCENE_TYPE.DRAGONWORLD);
                    break;

                default:
                    {
                        KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                            KLanguageManager.Instance.GetText(200),
                            KLanguageManager.Instance.GetText(72));
                    }
                    break;
            }
        }

        public void RPC_HS2C_READY_INSTANCE_WORLD(ref PKT_HS2C_READY_INSTANCE_WORLD pkt)
        {
            // The result is read through the ENTER_INSTANCE_WORLD result enum. SUCCESS and
            // DUPULICATE_PACKET stay silent, and any other value shows the same text 72 as a
            // failed entry.
            switch ((PKT_HS2C_ENTER_INSTANCE_WORLD.Result)pkt.m_result)
            {
                case PKT_HS2C_ENTER_INSTANCE_WORLD.Result.SUCCESS:
                case PKT_HS2C_ENTER_INSTANCE_WORLD.Result.DUPULICATE_PACKET:
                    break;

                default:
                    {
                        KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                            KLanguageManager.Instance.GetText(200),
                            KLanguageManager.Instance.GetText(72));
                    }
                    break;
            }
        }

        public void RPC_HS2C_ENTERED_WORLD_INFO(ref PKT_HS2C_ENTERED_WORLD_INFO pkt)
        {
            // The entered world ID and entry count are passed together to KDragonWorldManager in
            // one call.
            KDragonWorldManager.Instance.SetEnteredInstanceWorldID(pkt.m_enteredInfo.m_dragonWorldEnteredID, pkt.m_enteredInfo.m_enteredCount);
        }

        public void RPC_HS2C_INSTANCE_WORLD_DROP_ITEM_COUNT(ref PKT_HS2C_INSTANCE_WORLD_DROP_ITEM_COUNT pkt)
        {
            // Each drop entry is handed to KDragonWorldManager.AddMonsterInfo in packet order.
            // Nothing is cleared first.
            for(int i = 0; i < pkt.m_dropItemInfo.Count; ++i)
            {
                KDragonWorldManager.Instance.AddMonsterInfo(pkt.m_dropItemInfo[i]);
            }
        }

        public void RPC_HS2C_INSTANCE_WORLD_INFOS(ref PKT_HS2C_INSTANCE_WORLD_INFOS pkt)
        {
            // Every world in the packet is added to KMy's instance world infos. The lobby is then
            // refreshed once after the loop, not once per entry.
            for (int i = 0; i < pkt.m_landInfo.Count; ++i)
            {
                TypeDefine.W2InstanceWorldInfo info = pkt.m_landInfo[i];
                KMy.Instance.AddInstanceWorldInfo(info);
            }

            if (null != KGUI.Instance.LobbyWindow)
            {
                KGUI.Instance.LobbyWindow.UpdateSecretDungeonName();
            }
        }

        public void RPC_HS2C_INSTANCE_WORLD_BATTLE_INFO(ref PKT_HS2C_INSTANCE_WORLD_BATTLE_INFO pkt)
        {

        }

        /// <summary>
        /// Only SUCCESS or DUPULICATE_PACKET return the player to the lobby. Any other result
        /// leaves the scene and the bag lock unchanged.
        /// </summary>
        public void RPC_HS2C_LEAVE_INSTANCE_WORLD(ref PKT_HS2C_LEAVE_INSTANCE_WORLD pkt)
        {
            if (pkt.m_result == (int)PKT_HS2C_LEAVE_INSTANCE_WORLD.Result.SUCCESS ||
                pkt.m_result == (int)PKT_HS2C_LEAVE_INSTANCE_WORLD.Result.DUPULICATE_PACKET)
            {
                KSceneManager.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
                // The bag is unlocked together with the scene change back to the lobby.
                KMy.Instance.ChampInfo.SetLockBag(false);
            }
        }

        public void RPC_HS2C_REWARD_NEWVI_USER(ref PKT_HS2C_REWARD_NEWVI_USER pkt)
        {
            PKT_HS2C_REWARD_NEWVI_USER.Result result = (PKT_HS2C_REWARD_NEWVI_USER.Result)pkt.m_result;
            switch(result)
            {
                case PKT_HS2C_REWARD_NEWVI_USER.Result.SUCCESS:
                    {
                        // The reward status is set to REWARDED before the box is shown, so screens
                        // refreshed afterwards see it as claimed.
                        KMy.Instance.User.m_recommanderStatus = (int)eNEWBIE_REWARD_STATUS.REWARDED;

                        KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                                KLanguageManager.Instance.GetText(200),
                                KLanguageManager.Instance.GetText(75),
                                null,
                                null,
                                true);
                    }
                    break;

                // A duplicate reward reply is ignored without a message. Every other non-success
                // result shows text 76.
                case PKT_HS2C_REWARD_NEWVI_USER.Result.DUPULICATE_PACKET:
                    break;

                default:
                    {
                        KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                                KLanguageManager.Instance.GetText(200),
                                KLanguageManager.Instance.GetText(76),
                                null,
                                null,
                                false);
                    }
                    break;
            }
        }

        public void RPC_HS2C_REWARD_CLIMBING(ref PKT_HS2C_REWARD_CLIMBING pkt)
        {
            PKT_HS2C_REWARD_CLIMBING.Result result = (PKT_HS2C_REWARD_CLIMBING.Result)pkt.m_result;
            switch (result)
            {
                case PKT_HS2C_REWARD_CLIMBING.Result.SUCCESS:
                // SUCCESS and DUPULICATE_PACKET share this path, so a repeated reply still stores
                // the index and shows the message.
                case PKT_HS2C_REWARD_CLIMBING.Result.DUPULICATE_PACKET:
                    {
                        KMy.Instance.User.m_climbingRewardIndex = pkt.m_currentRewardIndex;

                        // The loop searches the climbing reward table for the entry whose
                        // m_rewardIndex equals the packet's index. For example, index 3 matching
                        // an entry with m_conditionFloor 30 formats 30 into text 164. It then
                        // refreshes the lobby and dungeon windows and stops at that first match.
                        // With no match, the index is still stored, but no message or refresh
                        // happens.
                        for (int i = 0; i < KDataManager.Instance.m_climbingRewardDatas.Count; ++i)
                        {
                            KClimbingRewardData _data = KDataManager.Instance.m_climbingRewardDatas[i];
                            if (_data.m_rewardIndex == pkt.m_currentRewardIndex)
                            {
                                KGUI.Instance.AddSimpleMessage(KLanguageManager.Instance.GetText(200),
                                KString.Format(KLanguageManager.Instance.GetText(164), _data.m_conditionFloor));

                                if (KGUI.Instance.LobbyWindow)
                                {
                                    KGUI.Instance.LobbyWindow.UpdateWindow();
                                }

                                if (KGUI.Instance.DungeonWindow)
                                {
                                    KGUI.Instance.DungeonWindow.UpdateWindow();
                                }

                                break;
                            }
                        }
                    }
                    break;

                // A full inventory shows text 14. Other unlisted results change nothing.
                case PKT_HS2C_REWARD_CLIMBING.Result.NOT_EXISTS_EMPTY_INVENTORY:
                    {
                        KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                            KLanguageManager.Instance.GetText(200),
                            KLanguageManager.Instance.GetText(14));
                    }
                    break;
            }
        }

        public void RPC_HS2C_REWARD_RECOMMANDER(ref PKT_HS2C_REWARD_RECOMMANDER pkt)
        {
        }

        public void RPC_HS2C_PVP_PREV_SEASON_REWARD_INFO(ref PKT_HS2C_PVP_PREV_SEASON_REWARD_INFO pkt)
        {
            // The previous season's reward info replaces the stored value outright.
            KMy.Instance.User.m_pvpInfo = pkt.m_rewardInfo;
        }

        public void RPC_HS2C_ENTER_PVP_WAITING_ROOM(ref PKT_HS2C_ENTER_PVP_WAITING_ROOM pkt)
        {
            PKT_HS2C_ENTER_PVP_WAITING_ROOM.Result result = (PKT_HS2C_ENTER_PVP_WAITING_ROOM.Result)pkt.m_result;
            switch(result)
            {
                // Entering the waiting room, or a duplicate of it, stores the current season info
                // and then requests the first page of the challenge ranking. Only
                // CONDITION_FAIL_LEVEL shows a message; other results are ignored.
                case PKT_HS2C_ENTER_PVP_WAITING_ROOM.Result.SUCCESS:
                case PKT_HS2C_ENTER_PVP_WAITING_ROOM.Result.DUPULICATE_PACKET:
                    {
                        KMy.Instance.User.m_pvpCurrentInfo = pkt.m_currSeasonInfo;
                        KNetwork.Instance.REQ_RANK(eRANK_TYPE.RANK_CHALLENGE, 1);
                    }
                    break;

                case PKT_HS2C_ENTER_PVP_WAITING_ROOM.Result.CONDITION_FAIL_LEVEL:
                    {
                        KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                            KLanguageManager.Instance.GetText(200),
                            KLanguageManager.Instance.GetText(77));
                    }
                    break;
            }
        }

        public void RPC_HS2C_GET_MATCHING_LIST(ref PKT_HS2C_GET_MATCHING_LIST pkt)
        {
            // Each matching entry is appended to KChallengeManager. Sorting and display wait for
            // the END packet.
            for(int i = 0; i < pkt.m_matchingList.Count; ++i)
            {
                KMonoSingletonGeneratable<KChallengeManager>.Instance.AddMatchingUserInfo(pkt.m_matchingList[i]);
            }
        }

        public void RPC_HS2C_GET_MATCHING_LIST_END()
        {
            // The list is sorted before the window is created or updated, so the window shows it
            // in sorted order.
            KMonoSingletonGeneratable<KChallengeManager>.Instance.SortMatchingList();

            if( null == KGUI.Instance.ChallengeReadyWindow)
            {
                KGUI.Instance.CreateUIChallengeReady();
            }
            else
            {
                KGUI.Instance.ChallengeReadyWindow.UpdateWindow();
            }

            // The tutorial is advanced every time a matching list completes, whether the window
            // was created or only updated.
            KMonoSingletonGeneratable<KTutorialManager>.Instance.NextStep();
        }

        public void RPC_HS2C_OTHER_PLAYER_HERO_INFO(ref PKT_HS2C_OTHER_PLAYER_HERO_INFO pkt)
        {
            // The opponent's data is written into the manager's existing EnemyInfo object in
            // place, so other code holding that object sees the new values.
            KChampionInfo target = KMonoSingletonGeneratable<KChallengeManager>.Instance.EnemyInfo;
            target.m_ID = pkt.m_heroInfo.m_heroId;
            target.m_index = (int)pkt.m_heroInfo.m_heroIndex;
            target.m_level = pkt.m_heroInfo.m_heroLevel;

            target.SetStatus(pkt.m_heroInfo.m_statusInfo);
            // The opponent's active preset is taken from m_selectedPvPPresetIndex2 only.
            target.m_selectedPresetIndex = pkt.m_heroInfo.m_selectedPvPPresetIndex2;

            target.SetEnchantLevel(eITEM_CATEGORY.WEAPON, pkt.m_heroInfo.m_enchantInfo.m_weaponMastery);
            target.SetEnchantLevel(eITEM_CATEGORY.WEAR, pkt.m_heroInfo.m_enchantInfo.m_armorMastery);
            target.SetEnchantLevel(eITEM_CATEGORY.ACCESSORY, pkt.m_heroInfo.m_enchantInfo.m_accessoryMastery);

            // Mercenaries are cleared before refilling, so the list holds only those in this
            // packet. Equipment below is upserted instead and is not cleared.
            target.m_mercenarys.Clear();
            for (int i = 0; i < pkt.m_equipMercenary.Count; ++i)
            {
                TypeDefine.W2MercenaryInfo info = pkt.m_equipMercenary[i];
                target.m_mercenarys.Add(info);
            }
        }

        public void RPC_HS2C_OTHER_PLAYER_EQUIP_INFOS(ref PKT_HS2C_OTHER_PLAYER_EQUIP_INFOS pkt)
        {
            KChampionInfo target = KMonoSingletonGeneratable<KChallengeManager>.Instance.EnemyInfo;

            for(int i = 0; i < pkt.m_items.Count; ++i)
            {
                TypeDefine.W2Item item = pkt.m_items[i];
                // An item with an equip slot is treated as equipment even if it also has a rune
                // slot. Items with neither slot set are skipped.
                if(item.m_equipSlot != (int)ePART_CODE.NONE)
                {
                    target.UpsertEquipItem(item);
                }
                else if(item.m_runeSlot != (int)ePART_CODE.NONE)
                {
                    target.UpSertEquipRuneItem(item);
                }
            }
        }

        public void RPC_HS2C_OTHER_PLAYER_EQUIP_COSTUME(ref PKT_HS2C_OTHER_PLAYER_EQUIP_COSTUME pkt)
        {
            KChampionInfo target = KMonoSingletonGeneratable<KChallengeManager>.Instance.EnemyInfo;
            // Only the costume index is copied to the opponent as its equipped skin.
            target.m_equipedSkinIndex = pkt.m_costume.m_costumeIndex;
        }

        public void RPC_HS2C_PVP_BEGIN_BATTLE(ref PKT_HS2C_PVP_BEGIN_BATTLE pkt)
        {
            PKT_HS2C_PVP_BEGIN_BATTLE.Result result = (PKT_HS2C_PVP_BEGIN_BATTLE.Result)pkt.m_result;
            switch (result)
            {
                case PKT_HS2C_PVP_BEGIN_BATTLE.Result.TIME_OVER:
                    {
                        KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                            KLanguageManager.Instance.GetText(200),
                            KLanguageManager.Instance.GetText(78));
                    }
                    break;
                // On NOT_SAME_RANK, nothing changes until the player presses OK. Then the ready
                // window is closed, the challenge data is cleared, and a new
                // GetPvPMatchingListTask is built.
                case PKT_HS2C_PVP_BEGIN_BATTLE.Result.NOT_SAME_RANK:
                    {
                        KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                            KLanguageManager.Instance.GetText(200),
                            KLanguageManager.Instance.GetText(154),
                            delegate (UnityEngine.GameObject sender)
                            {
                                KGUI.Instance.PopWindow(typeof(KChallengeReadyWindow));
                                KMonoSingletonGeneratable<KChallengeManager>.Instance.Clear();

                                // The task is kept only in a local that is not used afterwards, so
                                // whatever it does must start from its construction.
                                GetPvPMatchingListTask getMatchingListTask = new GetPvPMatchingListTask();
                            },
                            null,
                            false);
                    }
                    break;
                case PKT_HS2C_PVP_BEGIN_BATTLE.Result.SUCCESS:
                    {
                        // Both challenge windows are closed before the switch to the challenge
                        // scene. Unlisted results, such as any not named here, do nothing.
                        KGUI.Instance.PopWindow(typeof(KChallengeReadyWindow));
                        KGUI.Instance.PopWindow(typeof(KChallengeWindow));
                        KSceneManager.Instance.ChangeScene(eSCENE_TYPE.CHALLENGE);
                    }
                    break;
            }
        }

        public void RPC_HS2C_PVP_END_BATTLE_INFO(ref PKT_HS2C_PVP_END_BATTLE_INFO pkt)
        {

        }

        public void RPC_HS2C_PVP_SELECT_PRESET_INDEX(ref PKT_HS2C_PVP_SELECT_PRESET_INDEX pkt)
        {
            PKT_HS2C_PVP_SELECT_PRESET_INDEX.Result result = (PKT_HS2C_PVP_SELECT_PRESET_INDEX.Result)pkt.m_result;
            switch (result)
            {
                case PKT_HS2C_PVP_SELECT_PRESET_INDEX.Result.SUCCESS:
                case PKT_HS2C_PVP_SELECT_PRESET_INDEX.Result.DUPULICATE_PACKET:
                    {
                        // Preset index 1 is stored as the attack preset and index 2 as the defence
                        // preset, matching the order used when the opponent's preset is read.
                        KMy.Instance.ChampInfo.m_challegeAtkPreset = pkt.m_selectedPvPPresetIndex1;
                        KMy.Instance.ChampInfo.m_challegeDefPreset = pkt.m_selectedPvPPresetIndex2;

                        if(KActorManager.Instance.Mannequin)
                        {
                            // If a mannequin exists, it is re-dressed with the defence equipment.
                            // Its layer is set to "RTT" after ChangeParts, so the layer is applied
                            // to the mannequin in its re-dressed state.
                            KActorManager.Instance.Mannequin.Avatar.ChangeParts(KMy.Instance.ChampInfo.m_lawMakerIndex, KMy.Instance.ChampInfo.DefenceEquipItems);
                            KUtil.SetLayer(KActorManager.Instance.Mannequin.gameObject, UnityEngine.LayerMask.NameToLayer("RTT"));
                        }
                    }
                    break;

                // CURRENT_PRESET and NOT_HAVE_PRESET are silent. Any other failure shows text 79.
                case PKT_HS2C_PVP_SELECT_PRESET_INDEX.Result.CURRENT_PRESET:
                case PKT_HS2C_PVP_SELECT_PRESET_INDEX.Result.NOT_HAVE_PRESET:
                    break;

                default:
                    {
                        KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                            KLanguageManager.Instance.GetText(200),
                            KLanguageManager.Instance.GetText(79));
                    }
                    break;
            }
        }

        public void RPC_HS2C_PVP_END_BATTLE(ref PKT_HS2C_PVP_END_BATTLE pkt)
        {
            // Season info is stored before the switch, so it is updated for every result,
            // including failures.
            KMy.Instance.User.m_pvpCurrentInfo = pkt.m_currSeasonInfo;
            switch ((PKT_HS2C_PVP_END_BATTLE.Result)pkt.m_result)
            {
                case PKT_HS2C_PVP_END_BATTLE.Result.SUCCESS:
                case PKT_HS2C_PVP_END_BATTLE.Result.DUPULICATE_PACKET:
                    {
                        KSceneManager.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
                    }
                    break;

                case PKT_HS2C_PVP_END_BATTLE.Result.YOU_LOSE:
                    {
                        KSceneManager.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
                    }
                    break;

                // Every result ends in the lobby. CHANGE_TARGET_RANK waits until the player
                // confirms text 80 before changing scene, while all the other results change scene
                // at once.
                case PKT_HS2C_PVP_END_BATTLE.Result.CHANGE_TARGET_RANK:
                    {
                        KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                            KLanguageManager.Instance.GetText(200),
                            KLanguageManager.Instance.GetText(80),
                            (UnityEngine.GameObject sender) =>
                            {
                                KSceneManager.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
                            },
                            null,
                            false);
                    }
                    break;

                default:
                    KSceneManager.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
                    break;
            }
        }

    }

}
