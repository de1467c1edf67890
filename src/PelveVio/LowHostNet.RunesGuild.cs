/*
 * Handles server responses for gambling, rune combining and equipping, event rewards, mercenaries,
 * holy item books and guilds. Each handler casts the packet's m_result to that packet's Result
 * enum, updates shared player or guild state through the KMy and KGuildManager singletons,
 * refreshes whichever KGUI windows exist, and plays a sound or shows a message box. Every message
 * box uses text 200 as its first string and a per-result text index as its second. Guild state
 * arrives in steps: base or full guild info clears the stored member list, and member packets then
 * append to it, so member packets must follow the info packet.
 */
using UnityEngine;
using System;
using HS_C_Packet;
using TypeDefine;

namespace PelveVio
{
	public partial class LowHostNet : TcpNetManager , HS_C_ReceiveHandle
	{
		/// <summary>
		/// Handles the result of a gamble request; the gamble type in the packet selects how the
		/// won items are shown.
		/// </summary>
		public void RPC_HS2C_GAMBLE_ITEM( ref PKT_HS2C_GAMBLE_ITEM pkt )
		{
            // This runs before the switch, so it happens on every result, failures included.
            KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KGambleSelectWindow));
    
            switch ((PKT_HS2C_GAMBLE_ITEM.Result)pkt.m_result)
			{
				// A duplicate response only refreshes the gamble window and the goods display; no
				// result window is built, so a resent packet does not show its items again.
				case PKT_HS2C_GAMBLE_ITEM.Result.DUPULICATE_PACKET:
					if(null != KMonoSingletonGeneratable<KGUI>.Instance.GambleWindow)
					{
						KMonoSingletonGeneratable<KGUI>.Instance.GambleWindow.UpdateWindow();
					}
					if(null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
					{
						KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
					}
					break;
				case PKT_HS2C_GAMBLE_ITEM.Result.SUCCESS:
					// Type 1 is passed as a whole, by ref, to GambleItem instead of being handled
					// here.
					if(1 == pkt.m_gambleType)
					{
						GambleItem(ref pkt);
					}
					else if(2 == pkt.m_gambleType)
					{
						// The result window is created before the loop because the loop writes
						// into GambleResultWindow; with an empty m_items the window is still
						// created, the sound still plays and the update shows nothing added.
						KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGambleResult();
						
						for(int i = 0;i<pkt.m_items.Count;i++)
						{
							W2SimpleItem item = pkt.m_items[i];
							// Type 2 keeps only each item's index, cast to int.
							KMonoSingletonGeneratable<KGUI>.Instance.GambleResultWindow.AddGambleRuneIndex((int)item.m_itemIndex);
						}
						KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_rare");
						// The update comes once, after every item has been added, so the window
						// redraws with the full list.
						KMonoSingletonGeneratable<KGUI>.Instance.GambleResultWindow.UpdateWindow();
					}
					else if(3 == pkt.m_gambleType)
					{
						KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGambleResult();
						
						for(int i = 0;i<pkt.m_items.Count;i++)
						{
							W2SimpleItem item = pkt.m_items[i];
							// Type 3 passes the whole W2SimpleItem, unlike type 2, which passes only
							// its index.
							KMonoSingletonGeneratable<KGUI>.Instance.GambleResultWindow.AddGambleItemIndex(item);
						}
						KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_rare");
						KMonoSingletonGeneratable<KGUI>.Instance.GambleResultWindow.UpdateWindow();
					}
					
					// These refreshes run for every successful gamble, including a gamble type
					// other than 1, 2 or 3, which skips straight to here.
					if(null != KMonoSingletonGeneratable<KGUI>.Instance.GambleWindow)
					{
						KMonoSingletonGeneratable<KGUI>.Instance.GambleWindow.UpdateWindow();
					}
					if(null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
					{
						KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
					}
					break;
				// Unlike the duplicate and success paths, this and the default path leave the
				// gamble and lobby windows as they are and only show a message.
				case PKT_HS2C_GAMBLE_ITEM.Result.NOT_MONEY:
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(6), null);
					break;
				default:
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(99), null);
					break;
			}
		}

		/// <summary>
		/// Sends a chat request with the local user's name and fixed text 177; the first argument
		/// to REQ_CHAT_MESSAGE is passed as 0.
		/// </summary>
		public void RPC_HS2C_NOTICE_FIRST_FINDED_RUNE(ref PKT_HS2C_NOTICE_FIRST_FINDED_RUNE pkt)
		{
            KRunewordData rpData = KMonoSingletonGeneratable<KDataManager>.Instance.GetRunewordData(pkt.m_buffIndex);
            KMonoSingletonGeneratable<KNetwork>.Instance.REQ_CHAT_MESSAGE(0,
                KMonoSingletonGeneratable<KMy>.Instance.User.m_name,
                KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(177));
		}

		/// <summary>
		/// Handles the result of combining runes into an item; success and duplicate share one
		/// path, so a resent response plays the same message, sound and item display.
		/// </summary>
		public void RPC_HS2C_COMBINATION_RUNE_ITEM( ref PKT_HS2C_COMBINATION_RUNE_ITEM pkt )
		{
			switch ((PKT_HS2C_COMBINATION_RUNE_ITEM.Result)pkt.m_result) 
			{
				case PKT_HS2C_COMBINATION_RUNE_ITEM.Result.SUCCESS:
				case PKT_HS2C_COMBINATION_RUNE_ITEM.Result.DUPULICATE_PACKET:
				{
					// The combined item is found in local player data by the id the server sent,
					// and its m_index then selects the static item data used for the name.
					KItem item = KMonoSingletonGeneratable<KMy>.Instance.GetItemByItemID(pkt.m_itemId);				
					KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);
					
					// The item name is wrapped in a markup prefix and shown as the detail line
					// under text 146.
					KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(146), KString.Format("[ff00ff]{0}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(itemData.m_index)));
					KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_legend");
					if(null != KMonoSingletonGeneratable<KGUI>.Instance.CubeWindow)
					{
						// The mix slots are cleared before the update, so the cube window redraws
						// with them empty.
						KMonoSingletonGeneratable<KGUI>.Instance.CubeWindow.ClearRuneMixItem();
						KMonoSingletonGeneratable<KGUI>.Instance.CubeWindow.UpdateWindow();
					}

					// CreateUIItem runs first so that ItemWindow exists before VisibleItem is
					// called on it.
					KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
					KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem(item);
				}
					break;
				// On this failure the item with the sent id is still removed from the warehouse,
				// and the cube window is cleared as on success, but with a fail message and fail
				// sound.
				case PKT_HS2C_COMBINATION_RUNE_ITEM.Result.NOT_FOUND_COMBINATION_TABLE:
					{
						KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouseByItemID(pkt.m_itemId);
						KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(147), string.Empty);
						KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_enchant_fail");
						if(null != KMonoSingletonGeneratable<KGUI>.Instance.CubeWindow)
						{
							KMonoSingletonGeneratable<KGUI>.Instance.CubeWindow.ClearRuneMixItem();
							KMonoSingletonGeneratable<KGUI>.Instance.CubeWindow.UpdateWindow();
						}
					}	
					break;
				// The remaining failures only show a message; the cube window keeps its slots.
				case PKT_HS2C_COMBINATION_RUNE_ITEM.Result.NOT_HAVE_ITEM:
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(102), null);
					break;
				case PKT_HS2C_COMBINATION_RUNE_ITEM.Result.NOT_HAVE_RUNE:
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(96), null);
					break;
				case PKT_HS2C_COMBINATION_RUNE_ITEM.Result.ERROR_ITEM_TYPE:
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(103), null);
					break;
				default:
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(98), null);
					break;
			}
		}

		/// <summary>
		/// Handles an attendance reward; results other than success and duplicate do nothing.
		/// </summary>
		public void RPC_HS2C_REWARD_ATTEND_EVENT( ref PKT_HS2C_REWARD_ATTEND_EVENT pkt )
		{
			switch((PKT_HS2C_REWARD_ATTEND_EVENT.Result)pkt.m_result) 
			{
				case PKT_HS2C_REWARD_ATTEND_EVENT.Result.SUCCESS:
				case PKT_HS2C_REWARD_ATTEND_EVENT.Result.DUPULICATE_PACKET:
					// The pending reward index is reset to 0 before anything else, so it is
					// cleared even when no reward data is found.
					KMonoSingletonGeneratable<KMy>.Instance.User.m_attendRewardIndex = 0;
					
					KAccumRewardData rpData = KMonoSingletonGeneratable<KDataManager>.Instance.GetAccumRewardData(pkt.m_rewardIndex);
					// With no reward data for the sent index the message is skipped, but the goods
					// display below is still refreshed.
					if(null != rpData)
					{
						KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(105), rpData.m_itemCount), null);
					}					
					if(null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow )
					{
						KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
					}
					break;
			}
		}

		/// <summary>
		/// Refreshes the event window if it exists and then shows text 60; other results do
		/// nothing.
		/// </summary>
		public void RPC_HS2C_REWARD_FACEBOOK_EVENT( ref PKT_HS2C_REWARD_FACEBOOK_EVENT pkt )
		{
			switch((PKT_HS2C_REWARD_FACEBOOK_EVENT.Result)pkt.m_result) 
			{
				case PKT_HS2C_REWARD_FACEBOOK_EVENT.Result.SUCCESS:
				case PKT_HS2C_REWARD_FACEBOOK_EVENT.Result.DUPULICATE_PACKET:
					if(null != KMonoSingletonGeneratable<KGUI>.Instance.EventWindow )
					{
						KMonoSingletonGeneratable<KGUI>.Instance.EventWindow.UpdateWindow();
					}
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(60), null);
					break;
			}

		}

		/// <summary>
		/// Stores the language code from the server in both the language manager and the settings.
		/// </summary>
		public void RPC_HS2C_UPDATE_LANGUAGE_CODE( ref PKT_HS2C_UPDATE_LANGUAGE_CODE pkt )
		{
            KMonoSingletonGeneratable<KLanguageManager>.Instance.SetLanguage(pkt.m_languageCode);
            KMonoSingletonGeneratable<KSettingManager>.Instance.Language = pkt.m_languageCode;
            KScene currentScene = KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentScene();
            // Only on the title scene does the scene move on to the NICKNAME state; the cast holds
            // because the scene type was just checked.
            if (currentScene.GetSceneType() == eSCENE_TYPE.TITLE)
            { ((KTitleScene)currentScene).SetNextSate(eTITLE_STATE.NICKNAME); }
		}

		/// <summary>
		/// Refreshes goods, character and mercenary windows after an enchant; other results do
		/// nothing.
		/// </summary>
		public void RPC_HS2C_ENCHANT_MERCENARY( ref PKT_HS2C_ENCHANT_MERCENARY pkt )
		{
			switch((PKT_HS2C_ENCHANT_MERCENARY.Result)pkt.m_result) 
			{
				case PKT_HS2C_ENCHANT_MERCENARY.Result.SUCCESS:
				case PKT_HS2C_ENCHANT_MERCENARY.Result.DUPULICATE_PACKET:
                if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
                }
                // The cast to bool serves as the existence check here, in place of the null
                // comparison used for LobbyWindow just above.
                if ((bool)KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
                }
                KMonoSingletonGeneratable<KGUI>.Instance.MercenaryWindow.UpdateWindow();
					break;
			}
		}

		/// <summary>
		/// Refreshes the character window if it exists and the mercenary window; other results do
		/// nothing.
		/// </summary>
		public void RPC_HS2C_CREATE_MERCENARY( ref PKT_HS2C_CREATE_MERCENARY pkt )
		{
			switch((PKT_HS2C_CREATE_MERCENARY.Result)pkt.m_result) 
			{
				case PKT_HS2C_CREATE_MERCENARY.Result.SUCCESS:
				case PKT_HS2C_CREATE_MERCENARY.Result.DUPULICATE_PACKET:
					if(null != KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
					{
						KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
					}
                KMonoSingletonGeneratable<KGUI>.Instance.MercenaryWindow.UpdateWindow();
					break;
			}
		}

		/// <summary>
		/// On success the equipped rune leaves the warehouse list and the champion's abilities are
		/// rebuilt from its Index before the windows update.
		/// </summary>
		public void RPC_HS2C_EQUIP_RUNE_ITEM( ref PKT_HS2C_EQUIP_RUNE_ITEM pkt )
		{
			switch((PKT_HS2C_EQUIP_RUNE_ITEM.Result)pkt.m_result) 
            {
		    case PKT_HS2C_EQUIP_RUNE_ITEM.Result.SUCCESS:
                    // 끼는 데이타가 Warhouse에서 삭제해준다.
				KMonoSingletonGeneratable<KMy>.Instance.User.RemoveItemInWareHouse(pkt.m_tryEquipItemId);
                    // Ability다시 셋팅해준다.
                    KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Index);
				KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");
                // The rune window is refreshed only if it exists, then the rune item window is
                // popped.
                if ((bool)KMonoSingletonGeneratable<KGUI>.Instance.RuneNewWindow)
				{
                    KMonoSingletonGeneratable<KGUI>.Instance.RuneNewWindow.UpdateWindow();	
				}		
                KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KRuneItemWindow));
		    break;
			// These two failures show different texts; any other result does nothing.
			case PKT_HS2C_EQUIP_RUNE_ITEM.Result.EXISTS_SAME_RUNE:
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(97), null);
		    break;
            case PKT_HS2C_EQUIP_RUNE_ITEM.Result.NOT_EMPTY_SLOT:
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(187), null);
		    break;
			}
		}

		/// <summary>
		/// Mirrors the equip handler, but removes the item from the champion's equipped runes
		/// instead of from the warehouse; other results do nothing.
		/// </summary>
		public void RPC_HS2C_UNEQUIP_RUNE_ITEM( ref PKT_HS2C_UNEQUIP_RUNE_ITEM pkt )
		{
			switch((PKT_HS2C_UNEQUIP_RUNE_ITEM.Result)pkt.m_result) 
			{
            case PKT_HS2C_UNEQUIP_RUNE_ITEM.Result.SUCCESS:
					// The ability rebuild below comes after this removal, with the same Index
					// argument used by the equip handler.
					KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.RemoveEquipRuneItem(pkt.m_tryUnEquipItemId);
                // Ability다시 셋팅해준다.
					KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Index);
		    	KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");
                if ((bool)KMonoSingletonGeneratable<KGUI>.Instance.RuneNewWindow)
				{
                    KMonoSingletonGeneratable<KGUI>.Instance.RuneNewWindow.UpdateWindow();	
				}		
                KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KRuneItemWindow));
                break;
			}
		}

		/// <summary>
		/// Adds each collected book entry in packet order; nothing is cleared here first.
		/// </summary>
		public void RPC_HS2C_GET_HOLY_ITEM_LIST( ref PKT_HS2C_GET_HOLY_ITEM_LIST pkt )
		{
			for(int i= 0;i<pkt.m_itemBook.Count;i++)
			{
				KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.AddCollectedItemBookInfo(pkt.m_itemBook[i]);
			}
		}

		/// <summary>
		/// Applies an item to the holy item book; only success and LOCKED_ITEM have an effect.
		/// </summary>
		public void RPC_HS2C_APLLY_ITEM_BOOK( ref PKT_HS2C_APLLY_ITEM_BOOK pkt )
		{
			if(pkt.m_result == (int)PKT_HS2C_APLLY_ITEM_BOOK.Result.SUCCESS)
			{
				KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.AddCollectedItemBookInfo(pkt.m_itemBook);

				// The applied item is removed from the warehouse by the item id stored in the book
				// entry.
				KMonoSingletonGeneratable<KMy>.Instance.User.RemoveItemInWareHouse(pkt.m_itemBook.m_itemID);
				KMonoSingletonGeneratable<KGUI>.Instance.HolyWindow.UpdateWindow();

				KChampion champion = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;

				// The ability rebuild takes ChampionInfo.m_index here, where the rune handlers
				// pass Chamion.Index.
				champion.InitAbility(champion.ChampionInfo.m_index);

                KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");
				// The holy item window is popped only when it is open.
				if(null != KMonoSingletonGeneratable<KGUI>.Instance.HolyItemWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KHolyItemWindow));
				}

				// The book index selects holy item data, whose item index gives the name and whose
				// option index gives the option data for the message.
				KHolyItemData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetHolyItemData(pkt.m_itemBook.m_bookIndex);

				string itemName = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(data.m_itemIndex);

				KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(data.m_optionIndex);
				
				string text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetOptionText(optionData.m_type);
				// Each comma-separated piece is formatted with m_min[0] and the results are joined
				// with no separator; for example "A {0},B {0}" with m_min[0] = 5 gives "A 5B 5".
				string[] temp = text.Split(',');
				
				string optionBuffText = string.Empty;
				for(int i = 0; i< temp.Length;i++)
				{
					optionBuffText += KString.Format(temp[i],optionData.m_min[0]);
				}

				// Text 172 takes the item name as argument 0 and the joined option text as
				// argument 1.
				string msg = KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(172),itemName,optionBuffText);
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), msg, null);
			}
			else if(pkt.m_result == (int)PKT_HS2C_APLLY_ITEM_BOOK.Result.LOCKED_ITEM)
			{
				// A locked item only shows text 159; book, warehouse and ability state are left
				// unchanged.
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(159), null);
			}
		}

		/// <summary>
		/// Clears the stored guild info, member list and guild dungeon ranking before storing the
		/// new base info.
		/// </summary>
		public void RPC_HS2C_GUILD_MY_BASE_GUILD_INFO( ref PKT_HS2C_GUILD_MY_BASE_GUILD_INFO pkt )
		{
			KMonoSingletonGeneratable<KMy>.Instance.ClearGuildInfo();
			KMonoSingletonGeneratable<KGuildManager>.Instance.ClearMyGuildUserInfo();
			KMonoSingletonGeneratable<KGuildManager>.Instance.GuildDungeonRankClear();
			// Setting comes last so the clears above cannot wipe the newly stored base info.
			KMonoSingletonGeneratable<KMy>.Instance.SetMyGuildBaseInfo(pkt.m_guildInfo);
		}

		/// <summary>
		/// Clears only the member list before storing the full guild info; members added before
		/// this packet are dropped.
		/// </summary>
		public void RPC_HS2C_GUILD_MY_GUILD_INFO( ref PKT_HS2C_GUILD_MY_GUILD_INFO pkt )
		{
			KMonoSingletonGeneratable<KGuildManager>.Instance.ClearMyGuildUserInfo();
			KMonoSingletonGeneratable<KMy>.Instance.SetMyGuildInfo(pkt.m_guildInfo);
        }

        /// <summary>
        /// Appends each member in packet order to the list the two info handlers above clear.
        /// </summary>
        public void RPC_HS2C_GUILD_MY_GUILD_USER_INFO(ref PKT_HS2C_GUILD_MY_GUILD_USER_INFO pkt)
		{
			for (int i = 0; i < pkt.m_userInfos.Count; i++)
			{
				W2GuildUserInfo userInfo = pkt.m_userInfos[i];
				KMonoSingletonGeneratable<KGuildManager>.Instance.AddMyGuildUserInfo(userInfo);
			}

		}

		public void SND_HS2C_GUILD_HOLY_ITEM_INFO( ref PKT_HS2C_GUILD_HOLY_ITEM_INFO pkt )
		{
		}

		/// <summary>
		/// On success the action depends on whether the local player has joined a guild: without
		/// one it requests recommended guilds, otherwise it opens or refreshes the guild window.
		/// </summary>
		public void RPC_HS2C_GUILD_GET_GUILD_INFO( ref PKT_HS2C_GUILD_GET_GUILD_INFO pkt )
		{
			switch((PKT_HS2C_GUILD_GET_GUILD_INFO.Result)pkt.m_result)
			{
				case PKT_HS2C_GUILD_GET_GUILD_INFO.Result.SUCCESS:
				{
					if(false == KMonoSingletonGeneratable<KMy>.Instance.IsJoinGuild())
					{
						KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RECOMMEND_GUILD();
					}
					else
					{
						// A new guild window is created only when none exists; an existing one is
						// refreshed.
						if(null == KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow)
						{
							KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGuild();
						}
						else
						{
							KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.UpdateWindow();
						}																	
					}					
				}
				break;
				// Every non-success result shows text 228.
				default:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(228), null);
				}
				break;
			}
		}

		/// <summary>
		/// Success shows the guild rank window; UNKNOWN_ERROR closes the guild windows; any other
		/// result does nothing.
		/// </summary>
		public void RPC_HS2C_GUILD_REFRESH_USER( ref PKT_HS2C_GUILD_REFRESH_USER pkt )
		{
			switch((PKT_HS2C_GUILD_REFRESH_USER.Result)pkt.m_result)
			{
				case PKT_HS2C_GUILD_REFRESH_USER.Result.SUCCESS:
				{
					if(null != KMonoSingletonGeneratable<KGUI>.Instance.GuildRankWindow )
					{
						KMonoSingletonGeneratable<KGUI>.Instance.GuildRankWindow.UpdateWindow();
					}
					else
					{
						// A newly created rank window is also updated at once, so both branches
						// end with an updated window.
						KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGuildRank();
						KMonoSingletonGeneratable<KGUI>.Instance.GuildRankWindow.UpdateWindow();
					}
				}
				break;
				// The rank, dungeon and guild windows are closed in that order, each only if it
				// exists, before text 261 is shown.
				case PKT_HS2C_GUILD_REFRESH_USER.Result.UNKNOWN_ERROR:
				{
					if(null != KMonoSingletonGeneratable<KGUI>.Instance.GuildRankWindow )
					{
						KMonoSingletonGeneratable<KGUI>.Instance.GuildRankWindow.Close();
					}
					if(null != KMonoSingletonGeneratable<KGUI>.Instance.GuildDungeonWindow)
					{
						KMonoSingletonGeneratable<KGUI>.Instance.GuildDungeonWindow.Close();
					}
					if(null != KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow )
					{
						KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.Close();
					}
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(261), null);									
				}
				break;
			}
		}

		/// <summary>
		/// Each result of creating a guild shows its own text; only success also refreshes the
		/// goods display.
		/// </summary>
		public void RPC_HS2C_GUILD_CREATE_GUILD( ref PKT_HS2C_GUILD_CREATE_GUILD pkt )
		{
			switch((PKT_HS2C_GUILD_CREATE_GUILD.Result)pkt.m_result)
			{
				case PKT_HS2C_GUILD_CREATE_GUILD.Result.SUCCESS:
				{
					if(null != KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow )
					{
						KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.UpdateWindow();
					}					
					if(null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow )
					{
						KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
					}
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(201), null);
								
				}
				break;
				// An existing guild also refreshes the guild window, but leaves goods unchanged.
				case PKT_HS2C_GUILD_CREATE_GUILD.Result.DUPULICATE_GUILD:
				{
					if(null != KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow )
					{
						KMonoSingletonGeneratable<KGUI>.Instance.GuildWindow.UpdateWindow();
					}
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(203), null);
				}
				break;
				// These failures and the default show a message and change no window or state.
				case PKT_HS2C_GUILD_CREATE_GUILD.Result.DUPULICATE_GUILD_NAME:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(202), null);									
				}
				break;
				case PKT_HS2C_GUILD_CREATE_GUILD.Result.ERROR_ACTION_POINT:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(17), null);									
				}
				break;
				case PKT_HS2C_GUILD_CREATE_GUILD.Result.ERROR_GUILD_NAME:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(204), null);									
				}
				break;
				default:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(205), null);									
				}
				break;
			}
		}
		/// <summary>
		/// Each result of asking to join a guild maps to one message text; no player or guild state
		/// changes here.
		/// </summary>
		public void RPC_HS2C_GUILD_JOIN_WAITING( ref PKT_HS2C_GUILD_JOIN_WAITING pkt )
		{
			switch((PKT_HS2C_GUILD_JOIN_WAITING.Result)pkt.m_result)
			{
				case PKT_HS2C_GUILD_JOIN_WAITING.Result.SUCCESS:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(206), null);
				}
				break;
				case PKT_HS2C_GUILD_JOIN_WAITING.Result.AlREADY_WAITING_GUILD:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(207), null);
				}
				break;
				case PKT_HS2C_GUILD_JOIN_WAITING.Result.DUPULICATE_GUILD:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(208), null);
				}
				break;
				case PKT_HS2C_GUILD_JOIN_WAITING.Result.USER_COUNT_OVER:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(209), null);
				}
				break;
				default:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(210), null);
				}
				break;
			}
		}
	}
}
