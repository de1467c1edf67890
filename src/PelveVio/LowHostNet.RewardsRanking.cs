/*
 * Handles server replies for item transfer, achievements, rankings, events, item decomposition,
 * package rewards, mastery enchanting, mercenaries, coupons, quests, refining and notices. Most
 * handlers first check m_result, then write the new state into shared singletons such as KMy,
 * KRankManager, KEventManager and KQuestManager. They then refresh only those KGUI windows that
 * currently exist, so a reply that arrives while a window is closed still updates the stored
 * state. Event data comes in as a sequence of list, items and recompense packets, and the END
 * packet opens the event UI. Results 0 and 2 often share a path, but only result 0 adds the popup,
 * message or sound.
 */
using UnityEngine;

namespace PelveVio
{
	public partial class LowHostNet : TcpNetManager, HS_C_Packet.HS_C_ReceiveHandle
	{
		/// <summary>
		/// Result 2 does not touch the inventory: it closes the inventory window by type and
		/// refreshes the character window. Result 0 removes every listed item id from the champion
		/// inventory and refreshes the UI. Any other result is ignored.
		/// </summary>
		public void RPC_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref HS_C_Packet.PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM pkt)
		{
			if( pkt.m_result == 2 )
			{
				KGUI.Instance.PopWindow( typeof(KInventoryWindow) );
				if( KGUI.Instance.CharacterWindow )
					KGUI.Instance.CharacterWindow.UpdateWindow();
				return;
			}

			if( pkt.m_result != 0 )
				return;

			for( int i=0; i<pkt.m_itemIds.Count; ++i )
				KMy.Instance.ChampInfo.RemoveInventory( pkt.m_itemIds[i] );

			if( KGUI.Instance.InventoryWindow )
			{
				// The selection is cleared before the redraw so that no removed item stays
				// selected.
				KGUI.Instance.InventoryWindow.ClearAllSelectedItem();
				KGUI.Instance.InventoryWindow.UpdateWindow();
			}

			// For example, moving the last 3 items leaves Count at 0, so the inventory window is
			// closed. This check runs even if the window was not open.
			if( KMy.Instance.ChampInfo.m_inventory.Count < 1 )
				KGUI.Instance.PopWindow( KGUI.Instance.InventoryWindow );

			if( KGUI.Instance.CharacterWindow )
				KGUI.Instance.CharacterWindow.UpdateWindow();

			// The tutorial only advances on a successful transfer. The result 2 path never reaches
			// this line.
			KTutorialManager.Instance.NextStep();
			KSoundManager.Instance.PlaySoundFx( "kfx_equip_0001" );
		}

		/// <summary>
		/// Results 0 and 2 both refresh the achievement and lobby windows. Only result 0 queues a
		/// popup for m_rewardDiamond under the fixed item index 900001.
		/// </summary>
		public void RPC_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref HS_C_Packet.PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE pkt)
		{
			if( pkt.m_result != 0 && pkt.m_result != 2 )
				return;

			if( pkt.m_result == 0 )
				KGetItemPopupSystem.Instance.AddGetItemInfo( 900001, pkt.m_rewardDiamond );

			if( KGUI.Instance.AchieveWindow )
				KGUI.Instance.AchieveWindow.UpdateWindow();

			if( KGUI.Instance.LobbyWindow )
				KGUI.Instance.LobbyWindow.UpdateWindow();
		}

		/// <summary>
		/// This handler has no result check. Every entry is added under the packet's single rank
		/// type, with the constant 1 as the fourth argument, in the order the entries arrive.
		/// </summary>
		public void RPC_HS2C_RANKING_LIST(ref HS_C_Packet.PKT_HS2C_RANKING_LIST pkt)
		{
			for( int i=0; i<pkt.m_rankInfos.Count; ++i )
			{
				TypeDefine.W2RankingInfo rankInfo = pkt.m_rankInfos[i];
				KRankManager.Instance.AddRank( (eRANK_TYPE)pkt.m_rankType, rankInfo.m_rank, 1, rankInfo.m_nickName, rankInfo.m_heroLevel, rankInfo.m_point );
			}
		}

		/// <summary>
		/// The player's own rank is stored before the window is created or refreshed, so the window
		/// sees it. Each current type shares its window with its BEFORE type. Any other type only
		/// stores the rank and plays the sound.
		/// </summary>
		public void RPC_HS2C_GET_RANKING(ref HS_C_Packet.PKT_HS2C_GET_RANKING pkt)
		{
			if( pkt.m_result != 0 )
				return;

			eRANK_TYPE rankType = (eRANK_TYPE)pkt.m_rankType;
			KRankManager.Instance.SetMyRank( rankType, pkt.m_playerRank.m_rank, 1, pkt.m_playerRank.m_nickName, pkt.m_playerRank.m_heroLevel, pkt.m_playerRank.m_point );

			switch( rankType )
			{
			case eRANK_TYPE.RANK_DUNGEON:
			case eRANK_TYPE.RANK_LEVEL:
				if( KGUI.Instance.RankWindow == null )
					KGUI.Instance.CreateUIRank();
				else
					KGUI.Instance.RankWindow.UpdateWindow();
				break;

			case eRANK_TYPE.RANK_TOWER_BEFORE:
			case eRANK_TYPE.RANK_TOWER:
				if( KGUI.Instance.TowerWindow == null )
					KGUI.Instance.CreateUITower();
				else
					KGUI.Instance.TowerWindow.UpdateWindow();
				break;

			case eRANK_TYPE.RANK_CHALLENGE_BEFORE:
			case eRANK_TYPE.RANK_CHALLENGE:
				if( KGUI.Instance.ChallengeWindow == null )
					KGUI.Instance.CreateUIChallenge();
				else
					KGUI.Instance.ChallengeWindow.UpdateWindow();
				break;
			}

			KSoundManager.Instance.PlaySoundFx( "kfx_ui_window_0002" );
		}

		/// <summary>
		/// Every base achievement is first seeded with zero current and received counts. The
		/// server's records are added after that, so an achievement the server did not send still
		/// gets an entry.
		/// </summary>
		public void RPC_HS2C_GET_ACHIEVEMENT_INFOS(ref HS_C_Packet.PKT_HS2C_GET_ACHIEVEMENT_INFOS pkt)
		{
			for( int i=0; i<KDataManager.Instance.m_baseAchievement.Count; ++i )
			{
				KAchievement baseAchievement = KDataManager.Instance.m_baseAchievement[i];

				TypeDefine.W2AchievementInfo info = new TypeDefine.W2AchievementInfo();
				info.m_achievementType	= (int)baseAchievement.m_type;
				info.m_currentCount		= 0;
				info.m_receivedCount	= 0;

				KAchievementManager.Instance.AddAchievement( info );
			}

			for( int i=0; i<pkt.m_userAchievementInfo.Count; ++i )
				KAchievementManager.Instance.AddAchievement( pkt.m_userAchievementInfo[i] );
		}

		public void RPC_HS2C_GET_ACHIEVEMENT_INFOS_END()
		{
		}

		/// <summary>
		/// Entries are added without clearing any earlier ones. This is one of the packets that
		/// arrive before RPC_HS2C_GET_EVENT_END.
		/// </summary>
		public void RPC_HS2C_GET_EVENT_LIST(ref HS_C_Packet.PKT_HS2C_GET_EVENT_LIST pkt)
		{
			for( int i=0; i<pkt.m_eventInfo.Count; ++i )
				KEventManager.Instance.AddEvent( pkt.m_eventInfo[i] );
		}

		public void RPC_HS2C_GET_EVENT_ITEMS(ref HS_C_Packet.PKT_HS2C_GET_EVENT_ITEMS pkt)
		{
			for( int i=0; i<pkt.m_eventItemList.Count; ++i )
				KEventManager.Instance.AddEventItem( pkt.m_eventItemList[i] );
		}

		public void RPC_HS2C_GET_EVENT_RECOMPENSE(ref HS_C_Packet.PKT_HS2C_GET_EVENT_RECOMPENSE pkt)
		{
			for( int i=0; i<pkt.m_eventRecompenseList.Count; ++i )
				KEventManager.Instance.AddRecompense( pkt.m_eventRecompenseList[i] );
		}

		/// <summary>
		/// The event window opens only in the lobby scene. In any other scene the event data
		/// received earlier stays stored and no UI is shown.
		/// </summary>
		public void RPC_HS2C_GET_EVENT_END()
		{
			if( KSceneManager.Instance.GetCurrentSceneType() != eSCENE_TYPE.LOBBY )
				return;

			KGUI.Instance.CreateUIEvent();
			KSoundManager.Instance.PlaySoundFx( "kfx_ui_window_0002" );
		}

		/// <summary>
		/// DUPULICATE_PACKET and SUCCESS both mark the event day as received and refresh the event
		/// window, but only SUCCESS shows a message. The error results show only their own text. A
		/// result not listed here does nothing.
		/// </summary>
		public void RPC_HS2C_GET_REWARD_EVENT_ITEM(ref HS_C_Packet.PKT_HS2C_GET_REWARD_EVENT_ITEM pkt)
		{
			KLanguageManager lang = KLanguageManager.Instance;

			switch( (HS_C_Packet.PKT_HS2C_GET_REWARD_EVENT_ITEM.Result)pkt.m_result )
			{
			case HS_C_Packet.PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.DUPULICATE_PACKET:
				KEventManager.Instance.SetReceiveEventData( pkt.m_eventId, pkt.m_dayIndex );
				if( KGUI.Instance.EventWindow )
					KGUI.Instance.EventWindow.UpdateWindow();
				break;

			case HS_C_Packet.PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.SUCCESS:
				KEventManager.Instance.SetReceiveEventData( pkt.m_eventId, pkt.m_dayIndex );
				if( KGUI.Instance.EventWindow )
					KGUI.Instance.EventWindow.UpdateWindow();
				KGUI.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, lang.GetText(200), lang.GetText(60), null, null, true );
				break;

			case HS_C_Packet.PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.OVER_MAX_MAIL:
				KGUI.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, lang.GetText(200), lang.GetText(47), null, null, false );
				break;

			case HS_C_Packet.PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.DUPULICATE_RECV_ERROR:
				KGUI.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, lang.GetText(200), lang.GetText(61), null, null, false );
				break;

			case HS_C_Packet.PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.END_EVENT:
				KGUI.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, lang.GetText(200), lang.GetText(62), null, null, false );
				break;

			case HS_C_Packet.PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.DAY_INDEX_ERROR:
				KGUI.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, lang.GetText(200), lang.GetText(63), null, null, false );
				break;
			}
		}

		/// <summary>
		/// Processing continues only on result 0 or DUPULICATE_PACKET. In both scene branches, each
		/// item gained from decomposition is queued as a popup.
		/// </summary>
		public void RPC_HS2C_DECOMPOSITION_ITEM(ref HS_C_Packet.PKT_HS2C_DECOMPOSITION_ITEM pkt)
		{
			HS_C_Packet.PKT_HS2C_DECOMPOSITION_ITEM.Result result = (HS_C_Packet.PKT_HS2C_DECOMPOSITION_ITEM.Result)pkt.m_result;
			if( result != HS_C_Packet.PKT_HS2C_DECOMPOSITION_ITEM.Result.DUPULICATE_PACKET && pkt.m_result != 0 )
				return;

			KSoundManager.Instance.PlaySoundFx( "kfx_identify" );

			if( KSceneManager.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY )
			{
				for( int i=0; i<pkt.m_itemIds.Count; ++i )
				{
					// In the lobby, each id is looked up in the user warehouse first. Only when it
					// is not found there is it looked up in the champion inventory, so an id is
					// removed from at most one place.
					KItem item = KMy.Instance.User.GetItemByItemID( pkt.m_itemIds[i] );
					if( item != null )
					{
						KMy.Instance.User.RemoveWarehouse( item );
					}
					else
					{
						item = KMy.Instance.ChampInfo.GetItemByItemID( pkt.m_itemIds[i] );
						if( item != null )
							KMy.Instance.ChampInfo.RemoveInventory( item.m_ID );
					}
				}

				if( KGUI.Instance.ItemWindow )
					KGUI.Instance.PopWindow( KGUI.Instance.ItemWindow );

				if( KGUI.Instance.CharacterWindow )
					KGUI.Instance.CharacterWindow.UpdateWindow();

				if( KGUI.Instance.InventoryWindow )
				{
					KGUI.Instance.InventoryWindow.ClearAllSelectedItem();
					KGUI.Instance.InventoryWindow.UpdateWindow();

					// Unlike the travel bag handler, the empty-inventory close here only happens
					// when the inventory window already exists.
					if( KMy.Instance.ChampInfo.m_inventory.Count < 1 )
						KGUI.Instance.PopWindow( KGUI.Instance.InventoryWindow );
				}

				if( KGUI.Instance.GambleResultWindow )
					KGUI.Instance.GambleResultWindow.UpdateWindow();

				for( int i=0; i<pkt.m_getItems.Count; ++i )
				{
					TypeDefine.W2Item getItem = pkt.m_getItems[i];
					KGetItemPopupSystem.Instance.AddGetItemInfo( (int)getItem.m_itemBase.m_itemIndex, getItem.m_itemBase.m_itemCount );
				}
			}
			else
			{
				// Outside the lobby, only the champion inventory is searched. Ids that are not
				// found there are skipped.
				for( int i=0; i<pkt.m_itemIds.Count; ++i )
				{
					KItem item = KMy.Instance.ChampInfo.GetItemByItemID( pkt.m_itemIds[i] );
					if( item != null )
						KMy.Instance.ChampInfo.RemoveInventory( item.m_ID );
				}

				for( int i=0; i<pkt.m_getItems.Count; ++i )
				{
					TypeDefine.W2Item getItem = pkt.m_getItems[i];
					KGetItemPopupSystem.Instance.AddGetItemInfo( (int)getItem.m_itemBase.m_itemIndex, getItem.m_itemBase.m_itemCount );
				}

				if( KGUI.Instance.GameWindow )
					KGUI.Instance.GameWindow.UpdateWindow();
			}
		}

		/// <summary>
		/// Results 0 and 2 both refresh the goods display and the package reward window. Only
		/// result 0 shows the confirmation message.
		/// </summary>
		public void RPC_HS2C_REWARD_PACKAGE(ref HS_C_Packet.PKT_HS2C_REWARD_PACKAGE pkt)
		{
			if( pkt.m_result != 0 && pkt.m_result != 2 )
				return;

			if( KGUI.Instance.LobbyWindow )
				KGUI.Instance.LobbyWindow.UpdateGoods();

			if( KGUI.Instance.PackageRewardWindow )
				KGUI.Instance.PackageRewardWindow.UpdatePackageReward();

			if( pkt.m_result == 0 )
				KGUI.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KLanguageManager.Instance.GetText(200), KLanguageManager.Instance.GetText(64), null, null, false );
		}

		/// <summary>
		/// Only result 0 writes the three mastery levels from m_slotInfo. Both results then refresh
		/// the items, the champion ability and the windows.
		/// </summary>
		public void RPC_HS2C_ENCHANT_SLOT(ref HS_C_Packet.PKT_HS2C_ENCHANT_SLOT pkt)
		{
			if( pkt.m_result != 0 && pkt.m_result != 2 )
				return;

			if( pkt.m_result == 0 )
			{
				KMy.Instance.ChampInfo.SetEnchantLevel( eITEM_CATEGORY.WEAPON, pkt.m_slotInfo.m_weaponMastery );
				KMy.Instance.ChampInfo.SetEnchantLevel( eITEM_CATEGORY.WEAR, pkt.m_slotInfo.m_armorMastery );
				KMy.Instance.ChampInfo.SetEnchantLevel( eITEM_CATEGORY.ACCESSORY, pkt.m_slotInfo.m_accessoryMastery );
			}

			// Keep this call and InitAbility after the SetEnchantLevel calls. On result 0 they
			// must run once the new levels are written.
			KMy.Instance.User.UpdateItems();
			KActorManager.Instance.Chamion.InitAbility( KMy.Instance.ChampInfo.m_index );

			if( KGUI.Instance.MasteryWindow )
				KGUI.Instance.MasteryWindow.UpdateWindow();

			if( KGUI.Instance.CharacterWindow )
				KGUI.Instance.CharacterWindow.UpdateWindow();

			if( KGUI.Instance.LobbyWindow )
				KGUI.Instance.LobbyWindow.UpdateGoods();

			if( pkt.m_result == 0 )
				KSoundManager.Instance.PlaySoundFx( "kfx_identify" );
		}

		/// <summary>
		/// Slot 2 deletes the existing battle pet before spawning its replacement. Every other slot
		/// spawns without deleting anything. The new pet is placed at the map's transform for that
		/// slot and starts with AutoAction off.
		/// </summary>
		public void RPC_HS2C_EQUIP_MERCENARY(ref HS_C_Packet.PKT_HS2C_EQUIP_MERCENARY pkt)
		{
			if( pkt.m_result != 0 && pkt.m_result != 2 )
				return;

			if( pkt.m_equipSlot == 2 )
				KActorManager.Instance.DeleteBattlePet();

			Transform petTransform = KMapManager.Instance.GetPetTransform( pkt.m_equipSlot );
			KPet pet = KActorManager.Instance.CreatePet( KMy.Instance.ChampInfo.GetEquipMercenaryInfo( pkt.m_equipSlot ), petTransform.position, petTransform.rotation );
			pet.AutoAction = false;

			if( KGUI.Instance.MercenaryWindow )
				KGUI.Instance.MercenaryWindow.UpdateWindow();
		}

		/// <summary>
		/// DUPULICATE_PACKET is handled silently. The default case catches every result that has no
		/// case of its own and shows a generic text.
		/// </summary>
		public void RPC_HS2C_USE_CUPON(ref HS_C_Packet.PKT_HS2C_USE_CUPON pkt)
		{
			KLanguageManager lang = KLanguageManager.Instance;

			switch( (HS_C_Packet.PKT_HS2C_USE_CUPON.Result)pkt.m_result )
			{
			case HS_C_Packet.PKT_HS2C_USE_CUPON.Result.DUPULICATE_PACKET:
				break;

			case HS_C_Packet.PKT_HS2C_USE_CUPON.Result.SUCCESS:
				KGUI.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, lang.GetText(200), lang.GetText(65), null, null, true );
				break;

			case HS_C_Packet.PKT_HS2C_USE_CUPON.Result.USED_CUPON:
				KGUI.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, lang.GetText(200), lang.GetText(156), null, null, false );
				break;

			case HS_C_Packet.PKT_HS2C_USE_CUPON.Result.PLYAER_USED_SAME_CUPON:
				KGUI.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, lang.GetText(200), lang.GetText(66), null, null, false );
				break;

			default:
				KGUI.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, lang.GetText(200), lang.GetText(67), null, null, false );
				break;
			}
		}

		/// <summary>
		/// Diamonds and gold are queued only when their amount is above zero. Each listed item is
		/// queued whatever its count.
		/// </summary>
		public void RPC_HS2C_REWARD_QUEST_GET_ITEMS(ref HS_C_Packet.PKT_HS2C_REWARD_QUEST_GET_ITEMS pkt)
		{
			if( pkt.m_getDiamond > 0 )
				KGetItemPopupSystem.Instance.AddGetItemInfo( 900001, pkt.m_getDiamond );

			if( pkt.m_getGold > 0 )
				KGetItemPopupSystem.Instance.AddGetItemInfo( 900002, pkt.m_getGold );

			for( int i=0; i<pkt.m_items.Count; ++i )
			{
				TypeDefine.W2SimpleItem item = pkt.m_items[i];
				KGetItemPopupSystem.Instance.AddGetItemInfo( (int)item.m_itemIndex, item.m_itemCount );
			}
		}

		/// <summary>
		/// Results 0 and 2 both move the quest to m_currQuestIndex with progress 0 and refresh the
		/// goods and potion displays. Only result 0 adds the simple message.
		/// </summary>
		public void RPC_HS2C_REWARD_QUEST(ref HS_C_Packet.PKT_HS2C_REWARD_QUEST pkt)
		{
			if( pkt.m_result != 0 && pkt.m_result != 2 )
				return;

			if( pkt.m_result == 0 )
				KGUI.Instance.AddSimpleMessage( KLanguageManager.Instance.GetText(139), KLanguageManager.Instance.GetText(140) );

			KQuestManager.Instance.SetQuest( pkt.m_currQuestIndex, 0 );

			if( KGUI.Instance.QuestWindow )
				KGUI.Instance.QuestWindow.UpdateQuest();

			if( KGUI.Instance.LobbyWindow != null )
				KGUI.Instance.LobbyWindow.UpdateGoods();

			if( KGUI.Instance.GameWindow != null )
			{
				KGUI.Instance.GameWindow.UpdateHpPotionCount();
				KGUI.Instance.GameWindow.UpdateMpPotionCount();
				KGUI.Instance.GameWindow.UpdatePortalCount();
			}

			if( KSceneManager.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY )
			{
				// The cast is made only after the scene type check confirms the lobby.
				KLobbyScene lobbyScene = (KLobbyScene)KSceneManager.Instance.GetCurrentScene();
				lobbyScene.CheckReview();
			}
		}

		/// <summary>
		/// This handler has no result check. The quest progress from the packet is written
		/// directly.
		/// </summary>
		public void RPC_HS2C_PROGRESS_QUEST(ref HS_C_Packet.PKT_HS2C_PROGRESS_QUEST pkt)
		{
			KQuestManager.Instance.SetQuest( pkt.m_questIndex, pkt.m_questprogress );

			if( KGUI.Instance.QuestWindow )
				KGUI.Instance.QuestWindow.UpdateQuest();
		}

		/// <summary>
		/// Result 2 refreshes the goods and character windows and closes the item and refine
		/// windows. Result 0 recomputes the champion ability and refreshes all four windows
		/// instead.
		/// </summary>
		public void RPC_HS2C_REFINE_ITEM(ref HS_C_Packet.PKT_HS2C_REFINE_ITEM pkt)
		{
			if( pkt.m_result == 2 )
			{
				if( KGUI.Instance.LobbyWindow )
					KGUI.Instance.LobbyWindow.UpdateGoods();

				if( KGUI.Instance.CharacterWindow )
					KGUI.Instance.CharacterWindow.UpdateWindow();

				KGUI.Instance.PopWindow( KGUI.Instance.ItemWindow );
				KGUI.Instance.PopWindow( KGUI.Instance.RefineWindow );
				return;
			}

			if( pkt.m_result != 0 )
				return;

			KActorManager.Instance.Chamion.InitAbility( KActorManager.Instance.Chamion.Index );

			if( KGUI.Instance.LobbyWindow != null )
				KGUI.Instance.LobbyWindow.UpdateGoods();

			if( KGUI.Instance.CharacterWindow != null )
				KGUI.Instance.CharacterWindow.UpdateWindow();

			if( KGUI.Instance.ItemWindow != null )
				KGUI.Instance.ItemWindow.UpdateWindow();

			if( KGUI.Instance.RefineWindow != null )
				KGUI.Instance.RefineWindow.UpdateWindow();

			KSoundManager.Instance.PlaySoundFx( "kfx_identify" );
		}

		/// <summary>
		/// Clearing first means the packet replaces the whole notice list rather than adding to it.
		/// StartCheckNotice runs only after the new list is filled.
		/// </summary>
		public void RPC_HS2C_NOTICE_MSG(ref HS_C_Packet.PKT_HS2C_NOTICE_MSG pkt)
		{
			KChattingManager.Instance.ClearNotice();

			for( int i=0; i<pkt.m_noticeDatas.Count; ++i )
				KChattingManager.Instance.AddNotice( pkt.m_noticeDatas[i] );

			if( KGUI.Instance.NoticeWindow != null )
				KGUI.Instance.NoticeWindow.UpdateNotice();

			KChattingManager.Instance.StartCheckNotice();
		}

		public void RPC_HS2C_NEW_FEATURE_MSG(ref HS_C_Packet.PKT_HS2C_NEW_FEATURE_MSG pkt)
		{
			KNoticeInfoManager.Instance.SetList( pkt.m_newFeature );
		}
	}
}
