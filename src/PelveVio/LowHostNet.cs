/*
 * Handles the packets the host server sends to the client and applies each one to the client's
 * shared singletons: the user and champion data, chat, mail, tutorials and GUI windows. The
 * HS_C_Receiver is built with this object as its handler, so it calls these RPC_HS2C_ methods back
 * once a packet is decoded. The cipher-key packet comes first in the session: it decrypts the
 * session key, builds the encrypt and decrypt Arc4 modules, and then starts either a first login
 * or a re-login. Later handlers read and update the state that login leaves behind, such as the
 * game token and host room ID.
 */
using System.Collections.Generic;

namespace PelveVio
{
	public partial class LowHostNet : TcpNetManager, HS_C_Packet.HS_C_ReceiveHandle
	{
		/// <summary>
		/// Built with this instance as its handler, so decoded packets arrive at the RPC_HS2C_
		/// methods below.
		/// </summary>
		private HS_C_Packet.HS_C_Receiver		m_receiver;

		/// <summary>
		/// Both modules are created in RPC_HS2C_CIPHER_KEY from the same decrypted key. They are
		/// separate instances so that the stateful Arc4 streams for outgoing and incoming data
		/// advance independently.
		/// </summary>
		private Arc4							m_encryptModule;
		private Arc4							m_decryptModule;
		
		/// <summary>
		/// Set to true by RPC_HS2C_SESSION_KICKED through the KNetwork host connection, just before
		/// the kick message box is shown.
		/// </summary>
		public bool								m_isKicked = false;

		protected volatile int					m_sequenceNumber;

		//  .:: Packet Handler

		public LowHostNet() : base()
		{
			m_receiver = new HS_C_Packet.HS_C_Receiver(this);
		}

		// HS_C -> C_HS
		public void RPC_HS2C_KEEP_ALIVE()
		{
			// Answers the server's keep-alive by sending the current KNetwork time, cast to ulong,
			// back on the host connection.
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send( new HS_C_Packet.SND_C2HS_KEEP_ALIVE((ulong)KMonoSingletonGeneratable<KNetwork>.Instance.GetTime()));
		}

		// HS_C -> C_HS
		public void RPC_HS2C_USER_KEEP_ALIVE()
		{
			// Stores the tick count of the last user keep-alive; Environment.TickCount is in
			// milliseconds and wraps to negative after about 24.9 days, so comparisons against it
			// should use differences.
			KMonoSingletonGeneratable<KNetwork>.Instance.lastRecvKeepAliveTime = System.Environment.TickCount;
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("Recv Keep Alive R : {0}", KMonoSingletonGeneratable<KNetwork>.Instance.lastRecvKeepAliveTime));

		}

		// HS_C -> C_HS
		public void RPC_HS2C_CHECK_VERSION( ref HS_C_Packet.PKT_HS2C_CHECK_VERSION pkt )
		{

			// Only runs on the first connection. The current scene is cast directly to
			// KTitleScene, so this throws InvalidCastException if a different scene is active at
			// that moment.
			if (KMonoSingletonGeneratable<KNetwork>.Instance.isSecondConnect == false)
			{
				KTitleScene titelScene = (KTitleScene)KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentScene();

				titelScene.OffWaitCafe();
			}	
		}

		// HS_C -> C_HS
		public void RPC_HS2C_CIPHER_KEY(ref HS_C_Packet.PKT_HS2C_CIPHER_KEY pkt )
		{
			// The packet carries only an index; the key bytes come from Arc4SpecialKey, and the
			// bootstrap cipher uses Arc4SpecialKey.size bytes of them.
			byte[] specialKey = Arc4SpecialKey.Get(pkt.m_specialkeyIndex);

			Arc4 cryptoInit					= new Arc4( ref specialKey, Arc4SpecialKey.size );

			// ToArray copies the packet's key list, so decrypting in place (same buffer as source
			// and target) leaves pkt unchanged.
			byte[] cipherKey				= pkt.m_cipherKey.ToArray();
			// Decrypts exactly m_cipherKey.Count bytes from offset 0; the resulting plaintext is
			// the session key.
			cryptoInit.Decrypt(ref cipherKey, ref cipherKey, 0, pkt.m_cipherKey.Count);
			
			// Init modules
			m_encryptModule					= new Arc4(ref cipherKey, pkt.m_cipherKey.Count);
			// Each module gets its own Arc4 state from the same key, so encrypting never shifts
			// the decrypt stream.
			m_decryptModule					= new Arc4(ref cipherKey, pkt.m_cipherKey.Count);
			
			// On a reconnect the client re-logs in with the stored host room ID, account id and
			// game token; RPC_HS2C_USER_RE_LOGIN handles the reply. On a first connect it resets
			// the keep-alive time, marks the network as ready, and creates a UserLoginTask from
			// the account id, OTP key, host room ID and ADID.
			if (KMonoSingletonGeneratable<KNetwork>.Instance.isSecondConnect == true)
			{
				KUser me						= KMonoSingletonGeneratable<KMy>.Instance.User;
				KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_USER_RE_LOGIN(me.m_hostRoomID, KMonoSingletonGeneratable<KNetwork>.Instance.accountId, me.m_gameToken));
			}
			else
			{
				KUser me						= KMonoSingletonGeneratable<KMy>.Instance.User;
				KMonoSingletonGeneratable<KNetwork>.Instance.lastRecvKeepAliveTime = System.Environment.TickCount;
				Singleton<TransactionTaskManager>.Instance.m_isInitedNetwork = true;
				UserLoginTask loginTask = new UserLoginTask(KMonoSingletonGeneratable<KNetwork>.Instance.accountId, KMonoSingletonGeneratable<KNetwork>.Instance.otpKey, KMonoSingletonGeneratable<KNetwork>.Instance.m_hostRoomId, KMonoSingletonGeneratable<KMy>.Instance.User.m_ADID);
			}
			// Reset on both paths once the handshake has produced working cipher modules.
			KMonoSingletonGeneratable<KNetwork>.Instance.disconnectedCount	= 0;
		}

		// HS_C -> C_HS
		public void RPC_HS2C_SESSION_KICKED( ref HS_C_Packet.PKT_HS2C_SESSION_KICKED pkt)
		{
			// The indicator is forced off and the kicked flag is set before any dialog appears, so
			// nothing else waits on the indicator while the box is up.
			KMonoSingletonGeneratable<KIndicator>.Instance.ForcedDeactive();
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isKicked = true;

			// If the data manager has text for the code, that text is shown; otherwise the raw
			// numeric code is shown. In either case, pressing OK quits the app.
			string kickCode = KMonoSingletonGeneratable<KDataManager>.Instance.GetKickcode( pkt.m_kickCode );
			if (!string.IsNullOrEmpty(kickCode))
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(612), KString.Format("{0}", kickCode), delegate (UnityEngine.GameObject sender)
				{
					KMonoSingleton<KApp>.Instance.Quit();
				});
			}
			else
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(612), KString.Format("KickCold : {0}", pkt.m_kickCode), delegate (UnityEngine.GameObject sender)
				{
					KMonoSingleton<KApp>.Instance.Quit();
				});
			}
		}

		// HS_C -> C_HS
		public void RPC_HS2C_USER_LOGIN( ref HS_C_Packet.PKT_HS2C_USER_LOGIN pkt )
		{
			// Result 0 stores the token and host room ID and then creates a GetMyInfoTask. Result
			// 4 stores the same values, sets m_isPrologue and moves the title scene to the
			// LANGUAGE state. Any other result changes nothing.
			if (pkt.m_result == 0)
			{
				KMonoSingletonGeneratable<KMy>.Instance.User.m_gameToken    = pkt.m_gameToken;
				KMonoSingletonGeneratable<KMy>.Instance.User.m_hostRoomID   = pkt.m_hostRoomId;

				GetMyInfoTask getMyInfoTask = new GetMyInfoTask();
			}
			else if (pkt.m_result == 4)
			{
				KMonoSingletonGeneratable<KMy>.Instance.User.m_gameToken    = pkt.m_gameToken;
				KMonoSingletonGeneratable<KMy>.Instance.User.m_hostRoomID   = pkt.m_hostRoomId;
				KMonoSingletonGeneratable<KMy>.Instance.User.m_isPrologue   = true;

				// Same direct cast as in RPC_HS2C_CHECK_VERSION: this assumes the title scene is
				// current.
				KTitleScene titelScene = (KTitleScene)KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentScene();
				titelScene.SetNextSate(eTITLE_STATE.LANGUAGE);
			}
			else if(pkt.m_result == 3)
			{
            }
		}

		 
		// HS_C -> C_HS
		public void RPC_HS2C_USER_RE_LOGIN( ref HS_C_Packet.PKT_HS2C_USER_RE_LOGIN pkt)
		{
			// Only the token is refreshed on re-login; m_hostRoomID keeps the value sent in the
			// re-login request.
			KMonoSingletonGeneratable<KMy>.Instance.User.m_gameToken					= pkt.m_gameToken;
			

			// The flag is set before ReStart, so the transaction manager already sees the network
			// as ready when it resumes.
			Singleton<TransactionTaskManager>.Instance.m_isInitedNetwork					= true;			
			Singleton<TransactionTaskManager>.Instance.ReStart();
		}



		// HS_C -> C_HS
		public void RPC_HS2C_COMPLETE_TUTORIAL( ref HS_C_Packet.PKT_HS2C_COMPLETE_TUTORIAL pkt )
		{
			// Adds to the existing completed set without clearing it, unlike
			// RPC_HS2C_GET_MY_ACCOUNT_INFO. Index 0 is skipped.
			for( int i = 0 ; i < pkt.m_tutorialIndex.Count ; ++i )
			{
				uint idx = pkt.m_tutorialIndex[i];
				if (idx == 0)
					continue;

				KMonoSingletonGeneratable<KTutorialManager>.Instance.AddCompleteTutorialIndex(idx);
			}
		}

		// HS_C -> C_HS
		public void RPC_HS2C_INIT_NEW_VI( ref HS_C_Packet.PKT_HS2C_INIT_NEW_VI pkt )
		{
			if( pkt.m_result == 0 )//success
			{
				KMonoSingletonGeneratable<KGUI>.Instance.PopWindow( typeof(KNicknameWindow) );

				// After a successful result the nickname window is closed and the account info is
				// requested again, so the new state reaches the client.
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GETMYINFO();
			}
			else if( pkt.m_result == 3 )//name error
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(45) );
			}
		}

		// HS_C -> C_HS
		public void RPC_HS2C_ENTER_COMMUNITY( ref HS_C_Packet.PKT_HS2C_ENTER_COMMUNITY pkt )
		{
			// GUILD leaves the current channel as it is and shows localized text in place of a
			// number. CHANNEL and every other type set the channel to the community number as a
			// string. For example, community 7 posts "[FF00FF]<7> [FFFFFF]" followed by the
			// localized text.
			switch((eCHATTING_TYPE)pkt.m_communityType)
			{
				case eCHATTING_TYPE.CHANNEL:
					KMonoSingletonGeneratable<KChattingManager>.Instance.SetChannel(pkt.m_communityNumber.ToString());
					KMonoSingletonGeneratable<KChattingManager>.Instance.AddChatMessage((eCHATTING_TYPE)pkt.m_communityType, 0, "System", KString.Format("[FF00FF]<{0}> [FFFFFF]{1}", pkt.m_communityNumber, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(500)), KChattingManager.GetLocalTimeStamp(), null);
					break;
				case eCHATTING_TYPE.GUILD:
					KMonoSingletonGeneratable<KChattingManager>.Instance.AddChatMessage((eCHATTING_TYPE)pkt.m_communityType, 0, "System", KString.Format("[FF00FF]<{0}> [FFFFFF]{1}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3077), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(500)), KChattingManager.GetLocalTimeStamp(), null);
					break;
				default:
					KMonoSingletonGeneratable<KChattingManager>.Instance.SetChannel(pkt.m_communityNumber.ToString());
					KMonoSingletonGeneratable<KChattingManager>.Instance.AddChatMessage((eCHATTING_TYPE)pkt.m_communityType, 0, "System", KString.Format("[FF00FF]<{0}> [FFFFFF]{1}", pkt.m_communityNumber, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(500)), KChattingManager.GetLocalTimeStamp(), null);
					break;
			}
		}

		// HS_C -> C_HS
		public void RPC_HS2C_SELECT_COMMUNITY( ref HS_C_Packet.PKT_HS2C_SELECT_COMMUNITY pkt )
		{
			// Only SUCCESS switches the channel. FULL_COMMUNITY posts localized text in a red
			// color tag without switching. Any other result is ignored.
			switch( (HS_C_Packet.PKT_HS2C_SELECT_COMMUNITY.Result)pkt.m_result )
			{
				case HS_C_Packet.PKT_HS2C_SELECT_COMMUNITY.Result.SUCCESS:
					KMonoSingletonGeneratable<KChattingManager>.Instance.SetChannel(pkt.m_communityNumber.ToString());
					KMonoSingletonGeneratable<KChattingManager>.Instance.AddChatMessage((eCHATTING_TYPE)pkt.m_communityType, 0, "System", KString.Format("[FF00FF]<{0}> [FFFFFF]{1}", pkt.m_communityNumber, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(500)), KChattingManager.GetLocalTimeStamp(), null);
					break;
				case HS_C_Packet.PKT_HS2C_SELECT_COMMUNITY.Result.FULL_COMMUNITY:
					KMonoSingletonGeneratable<KChattingManager>.Instance.AddChatMessage((eCHATTING_TYPE)pkt.m_communityType, 0, "System", KString.Format("[FF00FF]<{0}> [FF0000]{1}", pkt.m_communityNumber, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(501)), KChattingManager.GetLocalTimeStamp(), null);
					break;
			}
		}

		// HS_C -> C_HS
		public void RPC_HS2C_GET_RECOMMEND_COMMUNITY( ref HS_C_Packet.PKT_HS2C_GET_RECOMMEND_COMMUNITY pkt )
		{
		}

		// HS_C -> C_HS
		public void RPC_HS2C_OPEN_RANDOM_BOX_ITEM_LIST(ref HS_C_Packet.PKT_HS2C_OPEN_RANDOM_BOX_ITEM_LIST pkt)
		{
			// In the lobby, boxes are looked up in the user's warehouse, and a missing box aborts
			// the whole handler. Elsewhere, boxes are looked up in the champion inventory, and a
			// missing box is skipped.
			if (KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY)
			{
				// A single box shows its contents in the item window. Several boxes each go to the
				// get-item popup. In the several-box case, an abort partway leaves the earlier
				// boxes already removed and queued, and skips the window refresh.
				if (pkt.m_openBoxResult.Count == 1)
				{
					KItem inven = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(pkt.m_openBoxResult[0].m_boxId);
					if (inven == null)//서버/클라 동기화가 안됨.
					{
						KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KString.Format("{0} id = {1}" ,KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(55), pkt.m_openBoxResult[0].m_boxId));
						return;
					}

					KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(inven);

					// An opened item is always built as an identified consumable with required
					// level 1; only class, count and index come from the packet.
					KConsumableItem openedItem = new KConsumableItem();
					openedItem.m_class = (eITEM_CLASS)pkt.m_openBoxResult[0].m_item.m_itemClass;
					openedItem.m_count = (int)pkt.m_openBoxResult[0].m_item.m_itemCount;
					openedItem.m_index = (int)pkt.m_openBoxResult[0].m_item.m_itemIndex;
					openedItem.m_type = eITEM_TYPE.CONSUMABLE;
					openedItem.m_identify = true;
					openedItem.m_requireLevel = 1;

					KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
					KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem(openedItem);

					if (KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
						KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();

					if (KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
						KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
				}
				else
				{
					List<KItem> openresultItem = new List<KItem>();
					for (int i = 0; i < pkt.m_openBoxResult.Count; ++i)
					{
						KItem inven = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(pkt.m_openBoxResult[i].m_boxId);
						if (inven == null)//서버/클라 동기화가 안됨.
						{
							KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KString.Format("{0} id = {1}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(55), pkt.m_openBoxResult[i].m_boxId));
							return;
						}
						KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(inven);
						KItem openedItem = new KConsumableItem();
						openedItem.m_class = (eITEM_CLASS)pkt.m_openBoxResult[i].m_item.m_itemClass;
						openedItem.m_count = (int)pkt.m_openBoxResult[i].m_item.m_itemCount;
						openedItem.m_index = (int)pkt.m_openBoxResult[i].m_item.m_itemIndex;
						openedItem.m_type = eITEM_TYPE.CONSUMABLE;
						openedItem.m_identify = true;
						openedItem.m_requireLevel = 1;
						openresultItem.Add(openedItem);

						// Each opened item is queued to the popup separately, even when several
						// items share the same index.
						KMonoSingletonGeneratable<KGetItemPopupSystem>.Instance.AddGetItemInfo(openedItem.m_index, openedItem.m_count);
					}
					// The Unity object checks skip windows that are not open, so the refresh only
					// touches windows that exist.
					if (KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
						KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();

					if (KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
						KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
				}
			}
			else
			{
				List<KGetItemData> datas = new List<KGetItemData>();
				for (int i = 0; i < pkt.m_openBoxResult.Count; ++i)
				{
					KItem inven = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetItemByItemID(pkt.m_openBoxResult[i].m_boxId);
					if (inven != null)
					{
						KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.RemoveInventory(inven.m_ID);
					}
					// haveData stops a second datas entry for an item index that is already
					// present; in that case the count goes to the entry the inner loop finds.
					bool haveData = false;
					for (int j = 0; j < datas.Count; ++j )
					{
						KGetItemData item = datas[j];
						if (item.m_itemIdx == (int)pkt.m_openBoxResult[i].m_item.m_itemIndex )
						{
							item.m_count += pkt.m_openBoxResult[i].m_item.m_itemCount;
							haveData = true;
						}
					}
					if (haveData == false)
					{
						KGetItemData item = new KGetItemData();
						item.m_itemIdx = (int)pkt.m_openBoxResult[i].m_item.m_itemIndex;
						item.m_count = pkt.m_openBoxResult[i].m_item.m_itemCount;
						datas.Add(item);
					}
				}

				// The popup receives one call per distinct item index, after all boxes have been
				// processed.
				for (int i = 0; i < datas.Count; ++i)
				{
					KGetItemData item = datas[i];
					KMonoSingletonGeneratable<KGetItemPopupSystem>.Instance.AddGetItemInfo(item.m_itemIdx, item.m_count);
				}
				if (KMonoSingletonGeneratable<KGUI>.Instance.GameWindow)
					KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateWindow();
			}
		}

		// HS_C -> C_HS
		public void RPC_HS2C_CHAT_MSG( ref HS_C_Packet.PKT_HS2C_CHAT_MSG pkt )
		{
			string msg = string.Empty;

			// Chat type 2 also shows a simple GUI message and gets a magenta color tag in the chat
			// log. All other types are logged as received.
			if (pkt.m_chatMsg.m_chatType == 2)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage( string.Empty, pkt.m_chatMsg.m_chatMsg );
				msg = KString.Format("[FF00FF]{0}", pkt.m_chatMsg.m_chatMsg);
			}
			else
			{
				msg = pkt.m_chatMsg.m_chatMsg;
			}

			



			// The sender, kind count, timestamp and lawmaker flag are passed through unchanged; no
			// item is attached.
			KMonoSingletonGeneratable<KChattingManager>.Instance.AddChatMessage( (eCHATTING_TYPE)pkt.m_chatMsg.m_chatType, pkt.m_chatMsg.m_kindCount,  pkt.m_chatMsg.m_senderName, msg, pkt.m_chatMsg.m_timeStamp, null, pkt.m_chatMsg.m_W2LawmakerFlag); 
		}

		// HS_C -> C_HS
		public void RPC_HS2C_CHAT_MSG_ITEM( ref HS_C_Packet.PKT_HS2C_CHAT_MSG_ITEM pkt )
		{
			// Same as RPC_HS2C_CHAT_MSG except that the packet's item is attached in place of null
			// and type 2 gets no special handling.
			KMonoSingletonGeneratable<KChattingManager>.Instance.AddChatMessage((eCHATTING_TYPE)pkt.m_chatMsg.m_chatType, pkt.m_chatMsg.m_kindCount, pkt.m_chatMsg.m_senderName, pkt.m_chatMsg.m_chatMsg, pkt.m_chatMsg.m_timeStamp, pkt.m_item, pkt.m_chatMsg.m_W2LawmakerFlag);
		}

		// HS_C -> C_HS
		public void RPC_HS2C_GET_MY_ACCOUNT_INFO(ref HS_C_Packet.PKT_HS2C_GET_MY_ACCOUNT_INFO pkt)
		{
			// Overwrites the cached account fields on the shared KUser, which other windows read.
			KUser me						= KMonoSingletonGeneratable<KMy>.Instance.User;
			me.m_ID							= pkt.m_accountInfo.m_accountId;
			me.m_name						= pkt.m_accountInfo.m_name;
			me.m_diamond					= pkt.m_accountInfo.m_cash;
			me.m_honor						= pkt.m_accountInfo.m_honorPoint;
			me.m_gold						= pkt.m_accountInfo.m_gold;
			me.m_warehouseCount				= pkt.m_accountInfo.m_storageCount;
			// Stored divided by 100 and truncated, so a raw value of 250 becomes 2.
			me.m_vPoint						= (int)(pkt.m_accountInfo.m_vPoint/100);
			me.m_mPoint						= pkt.m_accountInfo.m_mileageRemainCount;
			me.m_recommanderStatus			= pkt.m_accountInfo.m_recommanderStatus;
            me.m_kindPlayerVoteFlag			= pkt.m_accountInfo.m_kindPlayerVoteFlag;

			me.m_kindCount = pkt.m_accountInfo.m_kindCount;
			me.m_runePageCount = pkt.m_accountInfo.m_runePageCount;
			me.m_attendRewardIndex			= pkt.m_accountInfo.m_attendRewardIndex;
			me.m_climbingRewardIndex		= pkt.m_accountInfo.m_ClimbingRewardIndex;
			me.m_isSeason1User				= pkt.m_accountInfo.m_isSeason1User;

			KMonoSingletonGeneratable<KLanguageManager>.Instance.SetLanguage(pkt.m_accountInfo.m_languageCode);			

			// A positive raw vPoint marks a paying user and turns on auto skill. A zero value does
			// not turn either setting back off.
			if (0 < pkt.m_accountInfo.m_vPoint)
			{
				me.m_paymentUser				= true;
				KMonoSingletonGeneratable<KSettingManager>.Instance.AutoSkillEnable = true;
			}

			KMonoSingletonGeneratable<KMy>.Instance.m_gambleFeverCount = pkt.m_accountInfo.m_gambleFeverCount;

			KMonoSingletonGeneratable<KQuestManager>.Instance.SetQuest(pkt.m_accountInfo.m_questIndex, pkt.m_accountInfo.m_questProgress);
			if (KMonoSingletonGeneratable<KGUI>.Instance.QuestWindow)
				KMonoSingletonGeneratable<KGUI>.Instance.QuestWindow.UpdateQuest();

			// The completed list is cleared first, so after this loop it matches the packet
			// exactly. Index 0 is skipped, as in RPC_HS2C_COMPLETE_TUTORIAL.
			KMonoSingletonGeneratable<KTutorialManager>.Instance.ClearCompleteInfo();
			for (int i = 0; i < pkt.m_accountInfo.m_completeTutorial.Count; ++i)
			{
				uint idx = pkt.m_accountInfo.m_completeTutorial[i];
				if (idx == 0)
					continue;

				KMonoSingletonGeneratable<KTutorialManager>.Instance.AddCompleteTutorialIndex(idx);
			}

			me.m_commonAccountContents		= pkt.m_accountInfo.m_commonAccountContents;
		}

		// HS_C -> C_HS
		public void RPC_HS2C_READ_MAILS(ref HS_C_Packet.PKT_HS2C_READ_MAILS pkt)
		{
			// SUCCESS and DUPULICATE_PACKET are handled the same way, so a repeated reply still
			// removes the listed mails locally. NOT_HAVE_SLOT only shows a message box. Other
			// results are ignored.
			HS_C_Packet.PKT_HS2C_READ_MAILS.Result	m_result	= (HS_C_Packet.PKT_HS2C_READ_MAILS.Result)pkt.m_result;
			
			switch(m_result)
			{
			case HS_C_Packet.PKT_HS2C_READ_MAILS.Result.SUCCESS:
			case HS_C_Packet.PKT_HS2C_READ_MAILS.Result.DUPULICATE_PACKET:
				{
					for( int i = 0 ; i < pkt.m_mailIDs.Count ; ++i)
					{
						KMonoSingletonGeneratable<KMailManager>.Instance.RemoveMail( pkt.m_mailIDs[i] );
					}
					if( KMonoSingletonGeneratable<KGUI>.Instance.MailWindow )
					{
						KMonoSingletonGeneratable<KGUI>.Instance.MailWindow.UpdateMailList();

					}
					if( KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow )
					{
						KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateWindow();

					}
					break;
				}
			case HS_C_Packet.PKT_HS2C_READ_MAILS.Result.NOT_HAVE_SLOT:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(54), null, null, true);
					break;
				}
			}
		}


		// HS_C -> C_HS
		public void RPC_HS2C_COSTUME_STATUS_INFO(ref HS_C_Packet.PKT_HS2C_COSTUME_STATUS_INFO pkt)
		{
			for( int i =0 ; i < pkt.m_costumeInfos.Count ; ++i )
			{
				// Each costume entry is passed to the user's AddSkinInfo in packet order.
				TypeDefine.W2CostumeInfo costume = pkt.m_costumeInfos[i];

				KMonoSingletonGeneratable<KMy>.Instance.User.AddSkinInfo( costume );
			}				
		}
		// HS_C -> C_HS
		public void RPC_HS2C_GET_COSTUME_STATUS_INFO(ref HS_C_Packet.PKT_HS2C_GET_COSTUME_STATUS_INFO pkt)
		{
			switch((HS_C_Packet.PKT_HS2C_GET_COSTUME_STATUS_INFO.Result)pkt.m_result)
			{
			case HS_C_Packet.PKT_HS2C_GET_COSTUME_STATUS_INFO.Result.SUCCESS:
			case HS_C_Packet.PKT_HS2C_GET_COSTUME_STATUS_INFO.Result.DUPULICATE_PACKET:
				{
					break;
				}
			}

		}

		// HS_C -> C_HS
		public void RPC_HS2C_GET_RUNE_FINDER_LIST(ref HS_C_Packet.PKT_HS2C_GET_RUNE_FINDER_LIST pkt)
		{
			for( int i = 0 ; i < pkt.m_finderInfos.Count ; ++i)
			{
				// Each finder entry is handed to TalreLorDataManager in packet order.
				TypeDefine.W2RuneFinderInfo runeInfo = pkt.m_finderInfos[i];
				
				KMonoSingletonGeneratable<TalreLorDataManager>.Instance.AddRuneFinderInfo( runeInfo );	
			}
		}

		// HS_C -> C_HS
		public void RPC_HS2C_GET_MY_ACHIEVEMENT_INFO(ref HS_C_Packet.PKT_HS2C_GET_MY_ACHIEVEMENT_INFO pkt)
		{
			for( int i = 0 ; i < pkt.m_achievementInfo.Count ; ++i )
			{
				TypeDefine.W2AchievementInfo achvInfo = pkt.m_achievementInfo[i];
			}
		}

		// HS_C -> C_HS
		public void RPC_HS2C_GET_MY_HERO_INFO(ref HS_C_Packet.PKT_HS2C_GET_MY_HERO_INFO pkt)
		{
			// The champion is looked up by hero ID and reused if present. Otherwise a new one is
			// created and registered first, so the fields below always land in the user's
			// dictionary entry.
			KUser me = KMonoSingletonGeneratable<KMy>.Instance.User;

			KChampionInfo heroInfo	= null;

			if (!me.m_champions.TryGetValue(pkt.m_heroInfo.m_heroId, out heroInfo))
			{
				heroInfo				= new KChampionInfo();

				me.m_champions.Add(pkt.m_heroInfo.m_heroId, heroInfo);
			}

			// The chained assignment sets the champion's m_ID and the user's current champion ID
			// to the same hero ID.
			me.m_currentChampID		=(heroInfo.m_ID = pkt.m_heroInfo.m_heroId);
			me.m_ID					= pkt.m_heroInfo.m_accountId;
			heroInfo.m_index		= (int)pkt.m_heroInfo.m_heroIndex;
			heroInfo.m_level		= pkt.m_heroInfo.m_heroLevel;
			heroInfo.EXP			= pkt.m_heroInfo.m_exp;
			heroInfo.m_presetCount	= pkt.m_heroInfo.m_presetCount;
			heroInfo.m_selectedPresetIndex = pkt.m_heroInfo.m_selectedPresetIndex;
			// The bag count is the slot count divided by BAG_SLOT_MAX_COUNT and truncated; a slot
			// count of two and a half times that constant gives 2. The raw slot count is kept in
			// m_bagSlotCount.
			heroInfo.m_maxBagCount	= (int)(pkt.m_heroInfo.m_travelBagSlotCount/DEFINE.BAG_SLOT_MAX_COUNT);
			heroInfo.m_bagSlotCount = pkt.m_heroInfo.m_travelBagSlotCount;

			heroInfo.m_remainStatCount = pkt.m_heroInfo.m_statPoint;
			heroInfo.m_portalFloor = pkt.m_heroInfo.m_worldInfo.m_portalFloor;
			heroInfo.m_clearFloorNumber = pkt.m_heroInfo.m_worldInfo.m_topFloor;
			heroInfo.m_currentFloor = pkt.m_heroInfo.m_worldInfo.m_currentFloor;

			// A current floor above DUGEON_MAX_FLOOR is reset to 0; values up to the maximum are
			// kept.
			if (heroInfo.m_currentFloor > DEFINE.DUGEON_MAX_FLOOR)
			{
				heroInfo.m_currentFloor = 0;
			}

			heroInfo.SetStatus(pkt.m_heroInfo.m_statusInfo);
			heroInfo.m_challegeAtkPreset = pkt.m_heroInfo.m_selectedPvPPresetIndex1;
			heroInfo.m_challegeDefPreset = pkt.m_heroInfo.m_selectedPvPPresetIndex2;
			heroInfo.m_lawMakerIndex = pkt.m_heroInfo.m_W2Lawmaker;
			// The shared current champion is replaced here, so the enchant and preset calls below
			// act on the champion that is now current.
			me.m_currentChampion	= heroInfo;


			heroInfo.SetEnchantLevel( eITEM_CATEGORY.WEAPON, pkt.m_heroInfo.m_enchantInfo.m_weaponMastery);
			heroInfo.SetEnchantLevel( eITEM_CATEGORY.WEAR, pkt.m_heroInfo.m_enchantInfo.m_armorMastery);
			heroInfo.SetEnchantLevel( eITEM_CATEGORY.ACCESSORY, pkt.m_heroInfo.m_enchantInfo.m_accessoryMastery);

			// Called last, after the preset count and selected indexes above have been set.
			heroInfo.InitPreset();
		}

		// HS_C -> C_HS
		public void RPC_HS2C_GET_MERCENARY_LIST(ref HS_C_Packet.PKT_HS2C_GET_MERCENARY_LIST pkt)
		{
			for( int i = 0 ; i < pkt.m_mercenaryList.Count ; ++i )
			{
				TypeDefine.W2MercenaryInfo info = pkt.m_mercenaryList[i];

				// Mercenaries are added to whichever champion KMy currently reports, which
				// RPC_HS2C_GET_MY_HERO_INFO sets.
				KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.AddMercenaryInfo( info );	
			}			
		}


		// HS_C -> C_HS
		public void RPC_HS2C_GET_MY_ITEMS(ref HS_C_Packet.PKT_HS2C_GET_MY_ITEMS pkt)
		{
			KChampionInfo ChampInfo	= KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;

			for( int i = 0 ; i < pkt.m_items.Count ; ++i )
			{
				TypeDefine.W2Item info = pkt.m_items[i];

				// Each item goes to exactly one place, checked in this order: equip slot, rune
				// slot, travel bag, item book, and storage for everything else. An item with an
				// equip slot that is also flagged as in the travel bag is stored only as equipped.
				if (info.m_equipSlot != 0)
				{
					KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.UpsertEquipItem(info);
				}
				else if (info.m_runeSlot != 0)
				{
					KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.UpSertEquipRuneItem( info );
				}
				else if (info.m_inTravelBag == 1)
				{
					KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.UpsertTravelBagItem(info);
				}
				else if (info.m_inItemBook == 1)
				{
					KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.AddCollectedItemDetailInfo(info);					
				}
				else
				{
					KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.UpSertStorageItem(info);
				}
			}
		}
	}
}
