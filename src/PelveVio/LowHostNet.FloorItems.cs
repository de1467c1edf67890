/*
 * Handles server replies about billing, world entry, floor progress, the lobby return, currency,
 * items, equipment, resurrection, achievements and rewarded ads. Each handler reads the result
 * code of a packet passed by ref and writes the server's values into the shared singletons: KMy
 * holds champion and user data, KActorManager the live actors, and KGUI the open windows. Several
 * handlers treat SUCCESS and DUPULICATE_PACKET the same way, so a repeated reply overwrites the
 * same values again. Where the two differ (random box, identify, equip, unequip), the duplicate
 * branch only refreshes the display and leaves item data unchanged. A few handlers send a
 * follow-up request: END_FLOOR asks for auto extraction, and BEGIN_AD reports the outcome of an ad
 * through callbacks.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

using HS_C_Packet;


namespace PelveVio
{
    public partial class LowHostNet : TcpNetManager, HS_C_ReceiveHandle
    {
        /// <summary>
        /// Passes the product id, with "_g" appended when it is non-empty, and the transaction id
        /// as a string to the billing system. Because pkt is passed by ref, the suffix is written
        /// back into the caller's packet. For example, "pack01" becomes "pack01_g" for both the
        /// caller and Purchase.
        /// </summary>
        public void RPC_HS2C_CREATE_BILL(ref PKT_HS2C_CREATE_BILL pkt)
        {
            // A null or empty product id skips the suffix and reaches Purchase unchanged.
            if (string.IsNullOrEmpty(pkt.m_productId) == false)
            {
                pkt.m_productId = pkt.m_productId + "_g";

            }
            // The debug line is written after the suffix is added, so it shows the id that
            // Purchase will receive.
            KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(string.Format("RPC_HS2C_CREATE_BILL = {0}", pkt.m_productId));
            KMonoSingletonGeneratable<KBillingSystem>.Instance.Purchase(pkt.m_productId, pkt.m_transactionId.ToString());
        }
        /// <summary>
        /// Does something only when the result is SUCCESS; any other result is ignored without a
        /// message.
        /// </summary>
        public void RPC_HS2C_ENTER_WORLD(ref PKT_HS2C_ENTER_WORLD pkt)
        {
            if (pkt.m_result == (byte)PKT_HS2C_ENTER_WORLD.Result.SUCCESS)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KDungeonWindow));
                // The cast to KLobbyScene below depends on this scene-type check; from any other
                // scene the dungeon window is still popped, but no sound plays and no portal
                // moves.
                if (KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY)
                {
                    KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_enter");

                    KLobbyScene scene = (KLobbyScene)KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentScene();
                    scene.MovePortal(false);
                }
            }
        }
        /// <summary>
        /// Passes each drop-info entry to TalreLorManager in list order; an empty list does
        /// nothing.
        /// </summary>
        public void RPC_HS2C_DROP_ITEM_COUNT(ref PKT_HS2C_DROP_ITEM_COUNT pkt)
        {
            for (int i = 0; i < pkt.m_dropItemInfo.Count; i++)
            {
                KMonoSingletonGeneratable<TalreLorManager>.Instance.AddMonsterInfo(pkt.m_dropItemInfo[i]);
            }
        }
		/// <summary>
		/// SUCCESS and a duplicate reply both apply the floor result. The handler stores the
		/// server's floor and EXP, resets the per-floor counters, moves the game to FLOOR_NEXT,
		/// asks for item auto-extraction and unlocks the bag. Any other result shows an OK message
		/// box whose callback quits the app, so there is no retry path.
		/// </summary>
		public void RPC_HS2C_END_FLOOR(ref PKT_HS2C_END_FLOOR pkt)
		{
            switch((PKT_HS2C_END_FLOOR.Result)pkt.m_result)
            {
                case PKT_HS2C_END_FLOOR.Result.SUCCESS:
                case PKT_HS2C_END_FLOOR.Result.DUPULICATE_PACKET:
                    {
                        // The floor number comes from the server rather than being incremented
                        // here, so a duplicate reply leaves the same value.
                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber = pkt.m_currentFloor;

                        // These per-floor counters are zeroed together with the monster kill list.
                        // m_pickupGold is not reset here; it is reset only on the return to the
                        // lobby.
                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorGainExp = 0;
                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_gainGold = 0;
                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearMonsterKillInfo();

                        // EXP is overwritten with the server total rather than added to, so
                        // applying the reply twice gives the same result.
                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.EXP = pkt.m_currentExp;
                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloorBlessing = pkt.m_useBlessingStone;

                        // The state change is queued before the auto-extract request and before
                        // the bag is unlocked.
                        KMonoSingletonGeneratable<TalreLorManager>.Instance.SetNextState(eGAME_STATE.FLOOR_NEXT);

                        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_AUTO_EXTRACT();

                        // The bag is unlocked last, after the new floor state and the extract
                        // request are in place.
                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.SetLockBag(false);
                    } break;
                // Also catches any result value the enum does not name. Only the callback of the
                // message box, not the handler, ends the app.
                default:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                            KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                            KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(276),
                            delegate(UnityEngine.GameObject sender)
                            {
                                KMonoSingleton<KApp>.Instance.Quit();
                            }
                        );
                    } break;
            }
		}
		/// <summary>
		/// Stores the server's top floor as given, with no comparison against the current value, so
		/// a lower number from the server replaces a higher one.
		/// </summary>
		public void RPC_HS2C_UPDATE_TOP_FLOOR(ref PKT_HS2C_UPDATE_TOP_FLOOR pkt)
		{
			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber = pkt.m_topFloor;
		}
        /// <summary>
        /// On SUCCESS or a duplicate reply, clears the per-run champion state (blessing, floor EXP,
        /// both gold counters, kill info), clears the user's m_updateWarehouse flag, switches to
        /// the lobby scene and unlocks the bag. Other results are ignored without any UI feedback.
        /// </summary>
        public void RPC_HS2C_RETURN_LOBBY(ref PKT_HS2C_RETURN_LOBBY pkt)
        {
            switch ((PKT_HS2C_RETURN_LOBBY.Result)pkt.m_result)
            {
                case PKT_HS2C_RETURN_LOBBY.Result.SUCCESS:
                case PKT_HS2C_RETURN_LOBBY.Result.DUPULICATE_PACKET:
                    {
                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloorBlessing = false;

                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorGainExp = 0;
                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_gainGold = 0;
                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_pickupGold = 0;
                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearMonsterKillInfo();

                        KMonoSingletonGeneratable<KMy>.Instance.User.m_updateWarehouse = false;

                        // The scene change comes after all per-run fields are cleared, so the
                        // lobby never sees values from the dungeon.
                        KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.LOBBY);

                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.SetLockBag(false);
                    } break;
            }
        }

        /// <summary>
        /// Overwrites all four user balances with the server's values: m_honorPoint goes to
        /// m_honor, m_cash to m_diamond, m_gold to m_gold and m_mileage to m_mPoint. No window is
        /// refreshed here, so a display picks up the new values only when it next reads them.
        /// </summary>
        public void RPC_HS2C_CURRENT_MONEY(ref PKT_HS2C_CURRENT_MONEY pkt)
        {
            KMonoSingletonGeneratable<KMy>.Instance.User.m_honor = pkt.m_honorPoint;
            KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond = pkt.m_cash;
            KMonoSingletonGeneratable<KMy>.Instance.User.m_gold = pkt.m_gold;
            KMonoSingletonGeneratable<KMy>.Instance.User.m_mPoint = pkt.m_mileage;
        }

        /// <summary>
        /// SUCCESS does nothing in this handler. A duplicate reply only redraws the lobby currency
        /// and the character window, each only if it exists; other results are ignored.
        /// </summary>
        public void RPC_HS2C_OPEN_RANDOM_BOX(ref PKT_HS2C_OPEN_RANDOM_BOX pkt)
        {
            switch ((PKT_HS2C_OPEN_RANDOM_BOX.Result)pkt.m_result)
            {
                case PKT_HS2C_OPEN_RANDOM_BOX.Result.SUCCESS:
                {
                } break;

                case PKT_HS2C_OPEN_RANDOM_BOX.Result.DUPULICATE_PACKET:
                    {
                        // Each window is tested as a bool before use, so a window that is not open
                        // is skipped instead of being dereferenced.
                        if (KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
                        {
                            KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
                        }
                        if (KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
                        {
                            KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
                        }
                    } break;
            }
        }
        /// <summary>
        /// A duplicate reply only clears the selection and redraws the character window. SUCCESS
        /// processes each returned item id. NOT_HAVE_SCROLL and every other result show a simple
        /// message with different text ids; the warehouse is left unchanged.
        /// </summary>
        public void RPC_HS2C_IDENTIFY_ITEM(ref PKT_HS2C_IDENTIFY_ITEM pkt)
        {
            switch ((PKT_HS2C_IDENTIFY_ITEM.Result)pkt.m_result)
            {
                case PKT_HS2C_IDENTIFY_ITEM.Result.DUPULICATE_PACKET:
                    {
                        if (KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
                        {
                            KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.ClearAllSelectedItem();
                            KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
                        }

                    } break;
                // The identify sound plays once per reply, before the loop, even when no listed id
                // is found.
                case PKT_HS2C_IDENTIFY_ITEM.Result.SUCCESS:
                    {
                        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_identify");
                        // Entries that are skipped (item not in the warehouse, or m_index 0) are
                        // not saved, do not touch the scroll count and do not refresh the UI or
                        // the tutorial.
                        for (int i = 0; i < pkt.m_itemIdS.Count; ++i)
                        {
                            ulong ItemID = pkt.m_itemIdS[i];
                            KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(ItemID);


                            if (item == null)
                            {
                                continue;
                            }


                            if (item.m_index == 0)
                            {
                                continue;
                            }


                            // The id is saved through KIOSystem before any UI update for this
                            // item.
                            KMonoSingletonGeneratable<KIOSystem>.Instance.SaveItemID(ItemID);

                            // The warehouse item with index 900005 takes the absolute
                            // pkt.m_scrollCount, and the same value is written again on every loop
                            // pass. At zero or below, the item is removed from the warehouse.
                            KItem scrollItem = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(900005);
                            if (scrollItem != null)
                            {
                                scrollItem.m_count = pkt.m_scrollCount;
                                if (scrollItem.m_count <= 0)
                                {
                                    KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(scrollItem);
                                }
                            }

                            // Checks the size of the whole reply list, not how many entries were
                            // processed. If two ids arrive and one is skipped, no item window
                            // opens.
                            if (pkt.m_itemIdS.Count == 1)
                            {
                                KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
                                KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem(item);
                            }

                            // Runs for every processed item, so the tutorial's NextStep is called
                            // once per identified item while the character window is open. Three
                            // items mean three steps.
                            if (KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
                            {
                                KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.ClearAllSelectedItem();
                                KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();

                                KMonoSingletonGeneratable<KTutorialManager>.Instance.NextStep();
                            }
                        }

                    } break;
                case PKT_HS2C_IDENTIFY_ITEM.Result.NOT_HAVE_SCROLL:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(
                            KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                            KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(4));
                    } break;

                default:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(
                            KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                            KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(169));
                    } break;
            }
        }
        /// <summary>
        /// On SUCCESS or a duplicate reply, the server level and status go into both the stored
        /// champion data (ChampInfo) and the live actor (Chamion). Other results are ignored.
        /// </summary>
        public void RPC_HS2C_LEVEL_UP(ref PKT_HS2C_LEVEL_UP pkt)
        {
            switch ((PKT_HS2C_LEVEL_UP.Result)pkt.m_result)
            {
                case PKT_HS2C_LEVEL_UP.Result.SUCCESS:
                case PKT_HS2C_LEVEL_UP.Result.DUPULICATE_PACKET:
                    {
                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level = pkt.m_level;
                        // The stored status is set before the actor's ApplyStatus call, and the
                        // actor's level is set just before it too, so ApplyStatus runs with both
                        // already updated.
                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.SetStatus(pkt.m_statusInfo);

                        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_level = pkt.m_level;
                        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ApplyStatus();

                        // The HP and MP bars are redrawn only when the in-game window exists, for
                        // example not in the lobby.
                        if (KMonoSingletonGeneratable<KGUI>.Instance.GameWindow)
                        {
                            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHP();

                            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();
                        }
                    } break;
            }
        }

		/// <summary>
		/// Only SUCCESS changes anything. The used item is looked up in the warehouse by id and its
		/// count set to the server's count. The matching potion counter is redrawn if needed, the
		/// item is removed when the count drops below 1, and the warehouse view and item window are
		/// updated. An item that is not found, DUPULICATE_USE and any other result leave everything
		/// unchanged.
		/// </summary>
		public void RPC_HS2C_USE_ITEM(ref PKT_HS2C_USE_ITEM pkt)
		{
			switch ((PKT_HS2C_USE_ITEM.Result)pkt.m_result)
			{
                case PKT_HS2C_USE_ITEM.Result.SUCCESS:
				{
                    KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(pkt.m_usedObject.m_itemId);
                    if (item != null)
                    {
                        // The count is assigned rather than decremented, so a repeated reply
                        // cannot subtract twice.
                        item.m_count = pkt.m_usedObject.m_itemCount;                        
                        // Only indexes 900004 and 900006 have a HUD counter to refresh; other
                        // items skip straight to the removal check. Each refresh runs only when
                        // GameWindow is not null.
                        switch (item.m_index)
						{
                            case 900004:
                                {
                                    if(null != KMonoSingletonGeneratable<KGUI>.Instance.GameWindow)
                                        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHpPotionCount();

                                } break;
                            case 900006:
                                {
                                    if (null != KMonoSingletonGeneratable<KGUI>.Instance.GameWindow)
                                        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMpPotionCount();
                                    
                                } break;
						}
                        // A count of 0 or less removes the item. The potion counter above has
                        // already been redrawn by this point.
                        if(item.m_count < 1)
                            KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(item);

                        if (KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
                        {
                            KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWarehouse();
                        }

                        // The item window is closed rather than refreshed after a successful use.
                        if (KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow)
                        {
                            KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));
                        }

                    }
				} break;
                case PKT_HS2C_USE_ITEM.Result.DUPULICATE_USE:
                    {
                    }break;
			}
		}
		public void RPC_HS2C_SELL_ITEM(ref PKT_HS2C_SELL_ITEM pkt)
		{
            // A refused sale closes the open item-related windows, refreshes the lobby currency
            // display and returns. Result values other than EXITS_LOCKED_ITEM and SUCCESS change
            // nothing.
            if(pkt.m_result == (byte)PKT_HS2C_SELL_ITEM.Result.EXITS_LOCKED_ITEM)
            {
                if (KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));

                    KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
                }
                if (KMonoSingletonGeneratable<KGUI>.Instance.GambleWindow)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));
                }
                if (KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KInventoryWindow));
                }
                if (KMonoSingletonGeneratable<KGUI>.Instance.RuneItemWindow)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KRuneItemWindow));
                }

                if (KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
                }

                return;
            }

            // On SUCCESS, each sold id is looked up in the user warehouse first. If it is not
            // there, it is looked up in the champion inventory and removed from there by its m_ID.
            // The windows are then refreshed and the gold popup and sound play.
            if(pkt.m_result == (byte)PKT_HS2C_SELL_ITEM.Result.SUCCESS)
            {
                // An empty id list removes nothing, but the windows are still refreshed and the
                // gold popup still appears.
                for(int i = 0; i < pkt.m_itemIds.Count; i++)
                {
                    KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(pkt.m_itemIds[i]);
                    if(item != null)
                        KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(item);
                    else
                    {
                        item = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetItemByItemID(pkt.m_itemIds[i]);
                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.RemoveInventory(item.m_ID);
                    }
                }

				// The item window is popped inside this check and again right after it, so it is
				// closed whether or not the character window exists.
				if (KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
				{
                    KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));

					KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
				}
				KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));
				if (KMonoSingletonGeneratable<KGUI>.Instance.RuneItemWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KRuneItemWindow));
				}

				// The inventory's selection is cleared before the redraw, so no entry stays
				// selected once its item has been removed.
				if (KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow.ClearAllSelectedItem();
					KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow.UpdateWindow();

                    // Closes the inventory window when the sale left the champion inventory empty.
                    // For example, selling the last carried item closes it.
                    if (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count < 1)
	                {
                        KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow);
	                }
				}

                // The currency display is refreshed here; the gold popup below then shows
                // pkt.m_getGold as the gold item, followed by the coin sound.
                if (KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
                {
					KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
                }

				// GAIN GOLD
                KMonoSingletonGeneratable<KGetItemPopupSystem>.Instance.AddGetItemInfo((int)KItemInfo.eBASIC.GOLD_900002, pkt.m_getGold);
				KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_moeny");
            }
		}
		/// <summary>
		/// On SUCCESS, moves a warehouse item into a slot and swaps the item returned by Equip back
		/// into the warehouse. A duplicate reply only rebuilds visuals and abilities from the
		/// current equipment; other results do nothing.
		/// </summary>
		public void RPC_HS2C_EQUIP_ITEM(ref PKT_HS2C_EQUIP_ITEM pkt)
		{
            switch ((PKT_HS2C_EQUIP_ITEM.Result)pkt.m_result)
            {
                case PKT_HS2C_EQUIP_ITEM.Result.SUCCESS:
                    {
                        // The server slot number is one-based. Subtracting 1 maps server slot 1 to
                        // eITEM_SLOT value 0.
                        eITEM_SLOT slot = (eITEM_SLOT)(pkt.m_equipItem.m_equipSlot - 1);

                        KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(pkt.m_equipItem.m_itemBase.m_itemId);
                        // If the item is not in the warehouse, only the item window is closed. The
                        // break leaves the switch, so nothing is equipped and the tutorial does
                        // not advance.
                        if (item == null)
                        {
							KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));
                            break;
                        }

						// The preset index is copied onto the item before Equip is called.
						item.m_presetIndex = pkt.m_equipItem.m_presetIndex;
                        KItem eqItem = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.Equip(slot, item);

                        // Runs after Equip, because the avatar is rebuilt from CurrentEquipItems.
                        // Called earlier, it would show the old parts.
                        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.ChangeParts(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_lawMakerIndex, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.CurrentEquipItems, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipedSkinIndex);
                        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.UpdateCostume(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipedSkinIndex);
                        // The mannequin is rebuilt with skin index 0 and put on the "RTT" layer
                        // each time, and only when a mannequin exists.
                        if (KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin)
                        {
                            KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.Avatar.ChangeParts(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_lawMakerIndex, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.CurrentEquipItems, 0);
                            UnityEngine.GameObject temp = KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.gameObject;
                            KUtil.SetLayer(temp, UnityEngine.LayerMask.NameToLayer("RTT"), true);
                        }

                        // The warehouse swap runs after the visuals. The equipped item leaves the
                        // warehouse and the item returned by Equip is added.
                        KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(item);
                        KMonoSingletonGeneratable<KMy>.Instance.User.AddWarehouse(eqItem);
                        // Abilities are recomputed from the champion index after the change to the
                        // equipment.
                        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_index);

                        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");
						KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));

                        // The tutorial advances only on a successful equip, not on a duplicate
                        // reply.
                        KMonoSingletonGeneratable<KTutorialManager>.Instance.NextStep();
                    } break;
                // No item moves between warehouse and slots here. The handler redraws the avatars,
                // recomputes abilities, plays the sound and closes the item window.
                case PKT_HS2C_EQUIP_ITEM.Result.DUPULICATE_PACKET:
                    {
                        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.ChangeParts(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_lawMakerIndex, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.CurrentEquipItems, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipedSkinIndex);
                        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.UpdateCostume(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipedSkinIndex);
                        if (KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin)
                        {
                            KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.Avatar.ChangeParts(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_lawMakerIndex, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.CurrentEquipItems, 0);
                            UnityEngine.GameObject temp = KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.gameObject;
                            KUtil.SetLayer(temp, UnityEngine.LayerMask.NameToLayer("RTT"), true);
                        }
                        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_index);

                        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");
						KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));
                    } break;
            }
		}
		/// <summary>
		/// A duplicate reply is handled first and returns early, so it never reaches the default
		/// message below. In that branch the champion's avatar gets skin index 0 while
		/// UpdateCostume gets the equipped skin index.
		/// </summary>
		public void RPC_HS2C_UNEQUIP_ITEM(ref PKT_HS2C_UNEQUIP_ITEM pkt)
		{
            if(pkt.m_result == (byte)PKT_HS2C_UNEQUIP_ITEM.Result.DUPULICATE_PACKET)
            {
                KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.ChangeParts(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_lawMakerIndex, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.CurrentEquipItems, 0);
                KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.UpdateCostume(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipedSkinIndex);
                if (KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin)
                {
                    KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.Avatar.ChangeParts(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_lawMakerIndex, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.CurrentEquipItems, 0);
                    UnityEngine.GameObject temp = KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.gameObject;
                    KUtil.SetLayer(temp, UnityEngine.LayerMask.NameToLayer("RTT"), true);
                }
                KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_index);

                KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");
                KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));
                
                return;
            }

			// On SUCCESS, the equipped item is found by id, unequipped, the visuals are rebuilt
			// and the item is put back into the warehouse. NOT_HAVE_STORAGE and any other result
			// show different OK messages.
			switch ((PKT_HS2C_UNEQUIP_ITEM.Result)pkt.m_result)
			{
                case PKT_HS2C_UNEQUIP_ITEM.Result.SUCCESS:
                    {
                        KItem eqItem = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipItem(pkt.m_itemId);
                        // If no equipped item matches the id, the handler stops without a sound, a
                        // window change or a message.
                        if (eqItem == null)
                            break;

                        // Unequip runs before the avatar rebuild, so CurrentEquipItems no longer
                        // lists the item when the parts are rebuilt.
                        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.Unequip(eqItem);

                        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.ChangeParts(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_lawMakerIndex, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.CurrentEquipItems, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipedSkinIndex);
                        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.UpdateCostume(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipedSkinIndex);
						if (KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin)
						{
							KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.Avatar.ChangeParts(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_lawMakerIndex, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.CurrentEquipItems, 0);
                            UnityEngine.GameObject temp = KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.gameObject;
                            KUtil.SetLayer(temp, UnityEngine.LayerMask.NameToLayer("RTT"), true);
						}

                        // The item goes back into the warehouse before abilities are recomputed.
                        KMonoSingletonGeneratable<KMy>.Instance.User.AddWarehouse(eqItem);
                        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_index);

                        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");
                        KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));
					} break;
                case PKT_HS2C_UNEQUIP_ITEM.Result.NOT_HAVE_STORAGE:
					{
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                            KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                            KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(16));
					} break;
                default:
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                            KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                            KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(57));
                    } break;
			}
		}

        /// <summary>
        /// On SUCCESS or a duplicate reply, the champion is moved to its RESURRECTION state and
        /// monster rage mode is switched off; other results are ignored.
        /// </summary>
        public void RPC_HS2C_RESURRECTION(ref PKT_HS2C_RESURRECTION pkt)
        {
            switch ((PKT_HS2C_RESURRECTION.Result)pkt.m_result)
            {
                case PKT_HS2C_RESURRECTION.Result.SUCCESS:
                case PKT_HS2C_RESURRECTION.Result.DUPULICATE_PACKET:
                    {
                        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState(eUNIT_STATE.RESURRECTION);
                        KMonoSingletonGeneratable<KActorManager>.Instance.SetMonsterRageMode(false);
                    } break;
            }
        }

		/// <summary>
		/// Passes the achievement info straight to the achievement manager, without checking a
		/// result code.
		/// </summary>
		public void RPC_HS2C_UPDATE_ACHIEVEMENT_DATA(ref PKT_HS2C_UPDATE_ACHIEVEMENT_DATA pkt)
		{
            KMonoSingletonGeneratable<KAchievementManager>.Instance.AddAchievement(pkt.m_userAchievementInfo);
		}
		/// <summary>
		/// On SUCCESS, shows an ad and reports the outcome with a REQ_END_AD request: the SUCCESS
		/// code when the ad completes, and 1 when it fails. NOT_HAVE_TICKET shows a message, and
		/// other results are ignored.
		/// </summary>
		public void RPC_HS2C_BEGIN_AD(ref PKT_HS2C_BEGIN_AD pkt)
		{
            if(pkt.m_result == (byte)PKT_HS2C_BEGIN_AD.Result.SUCCESS)
            {
                // The shop index is copied into a local because C# anonymous methods cannot
                // capture a ref parameter. Both callbacks read this copy.
                int adType = pkt.m_shopIdx;
                KTask task = new KTask();
                task.DoSuccess = delegate()
                {
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_END_AD(adType, (int)PKT_C2HS_END_AD.Result.SUCCESS);
                };
                task.DoFailed = delegate()
                {
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_END_AD(adType, 1);
                };
                KMonoSingletonGeneratable<KAdsManager>.Instance.ShowAD(task);
            }
            else if(pkt.m_result == (byte)PKT_HS2C_BEGIN_AD.Result.NOT_HAVE_TICKET)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                    KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                    KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(152));
            }
		}
		/// <summary>
		/// FAILED returns silently. SUCCESS shows text 58 formatted with the remaining ticket
		/// count, and every other value shows text 59.
		/// </summary>
		public void RPC_HS2C_END_AD(ref PKT_HS2C_END_AD pkt)
		{
			if (pkt.m_result == (int)PKT_HS2C_END_AD.Result.FAILED)
				return;

			if (pkt.m_result == (int)PKT_HS2C_END_AD.Result.SUCCESS)
			{
				// string.Format inserts m_remainADTicket into the format placeholders of the
				// localized text.
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
					KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
					string.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(58), pkt.m_remainADTicket));
			}
			else
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
					KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
					KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(59));
			}
		}
    }
}
