/*
 * Handles the server's replies for costume equipping, mail, login follow-up, the challenge tower,
 * the shops, slot purchases and billing checks. Each handler casts pkt.m_result to its packet's
 * nested Result enum. On success it writes into the shared player state (KMy.User and
 * KMy.ChampInfo) or a manager singleton, then refreshes only the GUI windows that are currently
 * open. Errors show an OK message box titled with language text 200. RPC_HS2C_GET_MY_INFO sends
 * the follow-up requests after entering the game, and RPC_HS2C_GET_MY_ITEM_INFO is the handler
 * here that moves the client to the lobby scene.
 */
namespace PelveVio
{
	using System.Net.Sockets;

	using TypeDefine;

	using CodeStage.AntiCheat.ObscuredTypes;

	using UnityEngine;

	public partial class LowHostNet : TcpNetManager, HS_C_Packet.HS_C_ReceiveHandle
	{
		/// <summary>
		/// SUCCESS and DUPULICATE_PACKET share one path, so a repeated reply runs the same updates
		/// again with the same costume id. Only UNKNOWN_ERROR shows a message. Any other result
		/// matches no case and changes nothing.
		/// </summary>
		public void RPC_HS2C_EQUIP_COSTUME_ITEM(ref HS_C_Packet.PKT_HS2C_EQUIP_COSTUME_ITEM pkt)
		{
			switch ((HS_C_Packet.PKT_HS2C_EQUIP_COSTUME_ITEM.Result)pkt.m_result)
			{
			case HS_C_Packet.PKT_HS2C_EQUIP_COSTUME_ITEM.Result.SUCCESS:
			case HS_C_Packet.PKT_HS2C_EQUIP_COSTUME_ITEM.Result.DUPULICATE_PACKET:
                // The equipped id is stored first. GetSkinInfo then turns the costume id into skin
                // info whose m_costumeIndex drives the actors, the data lookup and the camera
                // height below.
                KMonoSingletonGeneratable<KMy>.Instance.User.m_equipedSkinID = pkt.m_costumeId;
                var info = KMonoSingletonGeneratable<KMy>.Instance.User.GetSkinInfo(pkt.m_costumeId);
                // The champion actor and the mannequin get the same costume index. The mannequin
                // also takes the champion's m_lawMakerIndex.
                KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.UpdateCostume(info.m_costumeIndex);
                KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.EquipCostume(info.m_costumeIndex, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_lawMakerIndex);

                // The costume table row is fetched outside the null check, but its m_cameraHeight
                // is used only when the skin window is open.
                var costumeData = KMonoSingletonGeneratable<KDataManager>.Instance.GetCostumeData(info.m_costumeIndex);
				// A window reference is null when that window is not open, so each refresh is
				// guarded and closed windows are skipped.
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.SkinWindow)
				{
                    KMonoSingletonGeneratable<KGUI>.Instance.SkinWindow.UpdateWindow();
                    KMonoSingletonGeneratable<KGUI>.Instance.SkinWindow.SetCameraHeight(costumeData.m_cameraHeight);
				}

				if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
				{
                    KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateUserInfo();
				}

				KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");
				break;
			// Unlike unequip, this handler has a single error case, shown with content text 189.
			case HS_C_Packet.PKT_HS2C_EQUIP_COSTUME_ITEM.Result.UNKNOWN_ERROR:
				string titleStr=KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200);
				string contentStr=KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(189);
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, titleStr, contentStr, null, null, false);
				break;
			}
		}

		/// <summary>
		/// The reverse of equip: clears the equipped skin id, strips the costume from both actors
		/// and refreshes the same windows. It has two error results with separate texts.
		/// </summary>
		public void RPC_HS2C_UNEQUIP_COSTUME_ITEM(ref HS_C_Packet.PKT_HS2C_UNEQUIP_COSTUME_ITEM pkt)
		{
			switch ((HS_C_Packet.PKT_HS2C_UNEQUIP_COSTUME_ITEM.Result)pkt.m_result)
			{	
			case HS_C_Packet.PKT_HS2C_UNEQUIP_COSTUME_ITEM.Result.SUCCESS:
			case HS_C_Packet.PKT_HS2C_UNEQUIP_COSTUME_ITEM.Result.DUPULICATE_PACKET:
                // Zero is the value this handler writes for the unequipped state.
                KMonoSingletonGeneratable<KMy>.Instance.User.m_equipedSkinID = 0;
                KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ReleaseCostume();
                KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.ReleaseCostume();
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.SkinWindow)
				{
                    KMonoSingletonGeneratable<KGUI>.Instance.SkinWindow.UpdateWindow();
                    // No costume row is consulted when unequipping, so the camera height is set to
                    // the fixed value 0.8 here instead of a table value.
                    KMonoSingletonGeneratable<KGUI>.Instance.SkinWindow.SetCameraHeight(0.8f); 
				}

				if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
				{
                    KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateUserInfo();
				}

				KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");
				break;
			// The braces give each error case its own scope, so both can declare titleStr and
			// contentStr. The two cases differ only in content text (188 here, 190 below).
			case HS_C_Packet.PKT_HS2C_UNEQUIP_COSTUME_ITEM.Result.NOT_HAVE_STORAGE:
				{
					var titleStr = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200);
					var contentStr = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(188);
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, titleStr, contentStr, null, null, false);
				}
				break;
			case HS_C_Packet.PKT_HS2C_UNEQUIP_COSTUME_ITEM.Result.UNKNOWN_ERROR:
				{
					var titleStr = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200);
					var contentStr = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(190);
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, titleStr, contentStr, null, null, false);
				}
				break;
			}
		}

		// Request Mail List - Register Event
		// No Packet Order Dependency
		public void RPC_HS2C_GET_MY_MAIL_LIST(ref HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST pkt)
		{
			// Each server mail entry becomes a new KMail. Its item list is created before the
			// inner loop so that AddItem has a list to append to. Nothing is cleared first, so
			// every mail in the packet is added on top of what the mail manager already holds.
			for (int i = 0; i < pkt.m_mailList.Count; i++)
			{
				var mail = new KMail();
				mail.m_mailInfo = pkt.m_mailList[i];
				mail.m_items = new System.Collections.Generic.List<W2SimpleItem>();
				for (int j = 0; j < pkt.m_mailList[i].m_item.Count; j++)
				{
					mail.AddItem(pkt.m_mailList[i].m_item[j]);
				}

                KMonoSingletonGeneratable<KMailManager>.Instance.AddMail(mail);
			}

			//메인 화면의 메일 아이콘에 대한 업데이트가 필요.
			if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
			{
                // Runs once after the whole packet is processed, even when m_mailList is empty.
                KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateWindow();
			}

		}

		/// <summary>
		/// The body is empty, so this reply leaves client state unchanged.
		/// </summary>
		public void RPC_HS2C_GET_MY_MAIL_ITEM_LIST(ref HS_C_Packet.PKT_HS2C_GET_MY_MAIL_ITEM_LIST pkt)
		{
		}

		/// <summary>
		/// The body is empty, so this reply leaves client state unchanged.
		/// </summary>
		public void RPC_HS2C_GET_MY_MAIL_MERCENARY_LIST(ref HS_C_Packet.PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST pkt)
		{
		}

		// Request Mail List - Register Event
		// No Packet Order Dependency
		public void RPC_HS2C_GET_MY_MAIL_LIST_END(ref HS_C_Packet.PKT_HS2C_GET_MY_MAIL_LIST_END pkt)
		{
            // Builds the mail UI from whatever the mail manager holds at the moment this end
            // marker arrives.
            KMonoSingletonGeneratable<KGUI>.Instance.CreateUIMail();
		}

		// After Request - "REQ_ENTER_GAME"
		// No Packet Order Dependency
		public void RPC_HS2C_GET_MY_INFO(ref HS_C_Packet.PKT_HS2C_GET_MY_INFO pkt)
		{
            // Only result 0 continues. Any other value leaves the connection flag unset and sends
            // none of the follow-up requests.
            if (pkt.m_result == 0)
			{
                // The flag is set on KNetwork before the entering-world message is stopped and the
                // requests go out.
                KMonoSingletonGeneratable<KNetwork>.Instance.isSecondConnect = true;
                KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("RPC_HS2C_GET_MY_INFO");

                KMonoSingletonGeneratable<KSceneManager>.Instance.StopEnterWorldMsg();

                // Five requests go out in this order, and then the chat manager starts checking
                // notices. The scene does not change here. The change to the lobby is made in
                // RPC_HS2C_GET_MY_ITEM_INFO.
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PACKAGE_STATUS_INFO();
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_EVENT_LIST();
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_COMMUNITY();
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_CHALLENGE_TOWER_INFO();
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_MY_ITEM_INFOS();
                KMonoSingletonGeneratable<KChattingManager>.Instance.StartCheckNotice();
			}
		}
		
		// After Request - "[REQ_GET_MY_CHALLENGE_TOWER_INFO"
		// No Packet Order Dependency
		public void RPC_HS2C_GET_MY_CHALLENGE_TOWER_INFO(ref HS_C_Packet.PKT_HS2C_GET_MY_CHALLENGE_TOWER_INFO pkt)
		{
			// Success and duplicate both store the two seasons' info. Other results are ignored
			// and leave the stored tower info as it was.
			switch ((HS_C_Packet.PKT_HS2C_GET_MY_CHALLENGE_TOWER_INFO.Result)pkt.m_result)
			{	
			case HS_C_Packet.PKT_HS2C_GET_MY_CHALLENGE_TOWER_INFO.Result.SUCCESS:
			case HS_C_Packet.PKT_HS2C_GET_MY_CHALLENGE_TOWER_INFO.Result.DUPULICATE_PACKET:
                // Both season records are replaced whole from the packet. RPC_HS2C_ENTER_TOWER and
                // RPC_HS2C_LEAVE_TOWER later change single fields of m_towerInfo, so they act on
                // what was stored here.
                KMonoSingletonGeneratable<KMy>.Instance.User.m_prevInfo = pkt.m_prevSeasonInfo;
                KMonoSingletonGeneratable<KMy>.Instance.User.m_towerInfo = pkt.m_currSeasonInfo;
                if (KMonoSingletonGeneratable<KGUI>.Instance.TowerWindow != null)
                {
                    // The ticket display is refreshed only if the tower window is open.
                    KMonoSingletonGeneratable<KGUI>.Instance.TowerWindow.UpdateTicketInfo();
                }
				break;
			}
		}

		public void RPC_HS2C_GET_MY_ITEM_INFO(ref HS_C_Packet.PKT_HS2C_GET_MY_ITEM_INFO pkt)
		{
			// Success and duplicate both switch to the lobby scene. Any other result leaves the
			// client in its current scene with no message.
			switch ((HS_C_Packet.PKT_HS2C_GET_MY_ITEM_INFO.Result)pkt.m_result)
			{
			case HS_C_Packet.PKT_HS2C_GET_MY_ITEM_INFO.Result.SUCCESS:
			case HS_C_Packet.PKT_HS2C_GET_MY_ITEM_INFO.Result.DUPULICATE_PACKET:
                KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
				break;
			}


		}

		/// <summary>
		/// The body is empty, so this reply leaves client state unchanged.
		/// </summary>
		public void RPC_HS2C_READ_ALL_MAIL(ref HS_C_Packet.PKT_HS2C_READ_ALL_MAIL pkt)
		{
		}

		// After Request - "REQ_SHOP_LIST"
		// No Packet Order Dependency
		public void RPC_HS2C_SELLING_ITEM_LIST(ref HS_C_Packet.PKT_HS2C_SELLING_ITEM_LIST pkt)
		{
			// Each entry becomes a new KShopData that merges two sources. The static shop table
			// row looked up by m_idx gives name, language index, image, description and product
			// id. The packet gives item, bonus, package, buy count and price. For example, with
			// m_idx 5, the name comes from table row 5 while the price and buy count come from the
			// server.
			for (int i = 0;i < pkt.m_sellingItems.Count;i++)
			{
				var sellingItem = pkt.m_sellingItems[i];

				var shopData = KMonoSingletonGeneratable<KDataManager>.Instance.GetShopData((int)sellingItem.m_idx);

				var newShopData = new KShopData();
				newShopData.m_index = (int)sellingItem.m_idx;

				newShopData.m_name = shopData.m_name;
				newShopData.m_langIdx = shopData.m_langIdx;
				newShopData.m_imageName = shopData.m_imageName;
				newShopData.m_description = shopData.m_description;

				// The packet's index fields are cast to int to match the KShopData fields.
				newShopData.m_itemIndex = (int)sellingItem.m_itemIndex;
				newShopData.m_itemCount = sellingItem.m_itemCount;
				newShopData.m_bonusItemIndex = (int)sellingItem.m_bonusIndex;
				newShopData.m_bonusItemCount = sellingItem.m_bonusCount;
				newShopData.m_packageIndex = sellingItem.m_packIdx;
				newShopData.m_buyPossibleCount = sellingItem.m_buyCnt;
				
				newShopData.m_priceType = sellingItem.m_priceType;
				newShopData.m_priceCount = sellingItem.m_price;
				
				newShopData.m_productID = shopData.m_productID;

				KMonoSingletonGeneratable<KShopManager>.Instance.AddShopItem(newShopData);
			}
		}

		/// <summary>
		/// The same merge as the item list, but the table row comes from GetPointShopData and the
		/// result goes to the point shop manager instead of the shop manager.
		/// </summary>
		public void RPC_HS2C_SELLING_MILEAGE_LIST(ref HS_C_Packet.PKT_HS2C_SELLING_MILEAGE_LIST pkt)
		{
			for (int i = 0;i < pkt.m_sellingItems.Count;i++)
			{
				var sellingItem = pkt.m_sellingItems[i];
				
				var shopData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPointShopData((int)sellingItem.m_idx);
				
				var newShopData = new KShopData();
				newShopData.m_index = (int)sellingItem.m_idx;
				
				newShopData.m_name = shopData.m_name;
				newShopData.m_langIdx = shopData.m_langIdx;
				newShopData.m_imageName = shopData.m_imageName;
				newShopData.m_description = shopData.m_description;
				
				newShopData.m_itemIndex = (int)sellingItem.m_itemIndex;
				newShopData.m_itemCount = sellingItem.m_itemCount;
				newShopData.m_bonusItemIndex = (int)sellingItem.m_bonusIndex;
				newShopData.m_bonusItemCount = sellingItem.m_bonusCount;
				newShopData.m_packageIndex = sellingItem.m_packIdx;
				newShopData.m_buyPossibleCount = sellingItem.m_buyCnt;
				
				newShopData.m_priceType = sellingItem.m_priceType;
				newShopData.m_priceCount = sellingItem.m_price;
				
				newShopData.m_productID = shopData.m_productID;

                KMonoSingletonGeneratable<KPointShopManager>.Instance.AddPointShopItem(newShopData);
			}
		}

		// After Request - "REQ_ENTER_SHOP"
		// No Packet Order Dependency
		public void RPC_HS2C_ENTER_SHOP(ref HS_C_Packet.PKT_HS2C_ENTER_SHOP pkt)
		{
            // Input is unblocked before the result is examined, so the UI becomes usable again
            // whatever the result. Only SUCCESS creates the shop UI.
            KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
			switch ((HS_C_Packet.PKT_HS2C_ENTER_SHOP.Result)pkt.m_result)
			{
			case HS_C_Packet.PKT_HS2C_ENTER_SHOP.Result.SUCCESS:
                KMonoSingletonGeneratable<KGUI>.Instance.CreateUIShop();
				break;
            case HS_C_Packet.PKT_HS2C_ENTER_SHOP.Result.DUPULICATE_PACKET:
				break;
			}


		}

		// After Request - "REQ_ENTER_MILEAGE_SHOP"
		// No Packet Order Dependency
		public void RPC_HS2C_ENTER_MILEAGE_SHOP(ref HS_C_Packet.PKT_HS2C_ENTER_MILEAGE_SHOP pkt)
		{
            // Success does not build a UI here. It requests the shop list, whose replies fill the
            // shop managers through the selling-list handlers. This handler does not unblock
            // input.
            switch ((HS_C_Packet.PKT_HS2C_ENTER_MILEAGE_SHOP.Result)pkt.m_result)
            {
            case HS_C_Packet.PKT_HS2C_ENTER_MILEAGE_SHOP.Result.SUCCESS:
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_SHOP_LIST();
                break;
            case HS_C_Packet.PKT_HS2C_ENTER_MILEAGE_SHOP.Result.DUPULICATE_PACKET:
                break;
            }


		}

		// After Request - "REQ_SHOP_LIST"
		// No Packet Order Dependency
		public void RPC_HS2C_SELLING_PACKAGE_LIST(ref HS_C_Packet.PKT_HS2C_SELLING_PACKAGE_LIST pkt)
		{
			// Entries with no static package row are skipped by continue, so server packages
			// unknown to the local table never reach the shop manager.
			for (int i = 0; i < pkt.m_sellingPackageList.Count; i++)
			{
				var sellingItem = pkt.m_sellingPackageList[i];

				var pkItem = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageShopData((int)sellingItem.m_idx);
				if (null == pkItem)
				{
					continue;
				}

				// From the table come name, image, description text, item index, order, type,
				// banner, info indices and product id. From the server come the selling flag,
				// group, hero and floor level ranges, price, bonus and the duplicate-buy flag.
				var newPKData = new KPackageData();
				newPKData.m_index = sellingItem.m_idx;
				newPKData.m_name = pkItem.m_name;
				newPKData.m_imageName = pkItem.m_imageName;
				newPKData.m_descLangIdx = pkItem.m_descLangIdx;
				newPKData.m_selling = sellingItem.m_selling;
				newPKData.m_groupID = sellingItem.m_PackageGroupID;
				newPKData.m_buyHeroLevelMin = sellingItem.m_BuyHeroLevelMin;
				newPKData.m_buyHeroLevelMax = sellingItem.m_BuyHeroLevelMax;
				newPKData.m_buyFloorLevelMin = sellingItem.m_BuyFloorLevelMin;
				newPKData.m_buyFloorLevelMax = sellingItem.m_BuyFloorLevelMax;
				newPKData.m_itemIndex = pkItem.m_itemIndex;
				newPKData.m_priceType = sellingItem.m_priceType;
				newPKData.m_price = sellingItem.m_price;
				newPKData.m_bonusIndex = sellingItem.m_bonusIndex;
				newPKData.m_bonusCount = sellingItem.m_bonusCount;
                newPKData.m_dupulicateBuy = sellingItem.m_dupulicateBuy;
                newPKData.m_order = pkItem.m_order;
                newPKData.m_typeIdx = pkItem.m_typeIdx;
                newPKData.m_bannerName = pkItem.m_bannerName;
                newPKData.m_infoIdx1 = pkItem.m_infoIdx1;
                newPKData.m_infoIdx2 = pkItem.m_infoIdx2;
                newPKData.m_productID = pkItem.m_productID;
				KMonoSingletonGeneratable<KShopManager>.Instance.AddPackageItem(newPKData);
			}
		}

		/// <summary>
		/// The body is empty, so this reply leaves client state unchanged.
		/// </summary>
		public void RPC_HS2C_SELLING_MERCENARY_LIST(ref HS_C_Packet.PKT_HS2C_SELLING_MERCENARY_LIST pkt)
		{
		}

		// After Request - "REQ_ENTER_PACKAGE_SHOP"
		// No Packet Order Dependency
		public void RPC_HS2C_ENTER_PACKAGE_SHOP(ref HS_C_Packet.PKT_HS2C_ENTER_PACKAGE_SHOP pkt)
		{
			// Input is unblocked first, as in RPC_HS2C_ENTER_SHOP, and only SUCCESS opens the
			// package shop UI.
			KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
			switch ((HS_C_Packet.PKT_HS2C_ENTER_PACKAGE_SHOP.Result)pkt.m_result)
			{
			case HS_C_Packet.PKT_HS2C_ENTER_PACKAGE_SHOP.Result.SUCCESS:
                KMonoSingletonGeneratable<KGUI>.Instance.CreateUIPackageShop();
				break;
            case HS_C_Packet.PKT_HS2C_ENTER_PACKAGE_SHOP.Result.DUPULICATE_PACKET:
				break;
			}
		}

        // After Request - "REQ_BUY_SHOP_ITEM"
        // No Packet Order Dependency
        public void RPC_HS2C_BUY_SHOP_ITEM(ref HS_C_Packet.PKT_HS2C_BUY_SHOP_ITEM pkt)
        {
            // Success refreshes the lobby goods and shows content text 46 with the last argument
            // true. Duplicate refreshes the goods without any message. OVER_MAX_MAIL and
            // ERROR_CONDITION show texts 47 and 48 with the last argument false.
            switch((HS_C_Packet.PKT_HS2C_BUY_SHOP_ITEM.Result)pkt.m_result)
            {
            case HS_C_Packet.PKT_HS2C_BUY_SHOP_ITEM.Result.SUCCESS:
				if(null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
					KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(46), null, null, true);
                break;
            case HS_C_Packet.PKT_HS2C_BUY_SHOP_ITEM.Result.DUPULICATE_PACKET:
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
					KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
                break;
            case HS_C_Packet.PKT_HS2C_BUY_SHOP_ITEM.Result.OVER_MAX_MAIL:
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(47), null, null, false);
                break;
			case HS_C_Packet.PKT_HS2C_BUY_SHOP_ITEM.Result.ERROR_CONDITION:
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(48), null, null, false);
				break;
            }
        }

        // After Request - "REQ_BUY_SHOP_PACKAGE_ITEM"
        // No Packet Order Dependency
        public void RPC_HS2C_BUY_SHOP_PACKAGE_ITEM(ref HS_C_Packet.PKT_HS2C_BUY_SHOP_PACKAGE_ITEM pkt)
        {
            // Success and duplicate do nothing here. Only HAVE_SAME_ITEM (text 49) and
            // OVER_MAX_MAIL (text 47, shared with the shop item purchase) produce a message.
            switch((HS_C_Packet.PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result)pkt.m_result)
            {
            case HS_C_Packet.PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.SUCCESS:
                break;
            case HS_C_Packet.PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.DUPULICATE_PACKET:
                break;
            case HS_C_Packet.PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.HAVE_SAME_ITEM:
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(49), null, null, false);
                break;
            case HS_C_Packet.PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.OVER_MAX_MAIL:
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(47), null, null, false);
                break;
            }
        }
		
		// After Request - "REQ_ENTER_GAME"
		// No Packet Order Dependency
		public void RPC_HS2C_PACKAGE_STATUS_INFO(ref HS_C_Packet.PKT_HS2C_PACKAGE_STATUS_INFO pkt)
		{
			// Each grow-package entry is passed to the package manager field by field: id, index,
			// received index, last receive time and received day difference.
			for (int i = 0;i < pkt.m_growPackageInfos.Count;i++)
			{
				var pkgInfo = pkt.m_growPackageInfos[i];
                KMonoSingletonGeneratable<KPackageManager>.Instance.AddPackage(pkgInfo.m_packageID, pkgInfo.m_packageIndex, pkgInfo.m_receivedIndex, pkgInfo.m_lastRecvTime, pkgInfo.m_receivedDiffDay);
			}
		}

		/// <summary>
		/// The body is empty, so this reply leaves client state unchanged.
		/// </summary>
		public void RPC_HS2C_GET_PACKAGE_STATUS_INFO(ref HS_C_Packet.PKT_HS2C_GET_PACKAGE_STATUS_INFO pkt)
		{
		}

		public void RPC_HS2C_ENTER_TOWER(ref HS_C_Packet.PKT_HS2C_ENTER_TOWER pkt)
		{
			// State is written before the scene change: ticket count, then start point, then the
			// enter sound, then the tower window is popped and the TOWER scene is loaded.
			// TIME_OVER shows text 50, and the default case covers every other result with text
			// 51.
			switch ((HS_C_Packet.PKT_HS2C_ENTER_TOWER.Result)pkt.m_result)
			{	
				case HS_C_Packet.PKT_HS2C_ENTER_TOWER.Result.SUCCESS:
                KMonoSingletonGeneratable<KMy>.Instance.User.m_towerInfo.m_ticketCount = pkt.m_remainTicketCount;
                // m_startPoint is cast to int to fit the champion's m_towerPoint.
                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_towerPoint = (int)pkt.m_startPoint;
				KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_enter");
                KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KTowerWindow));
                KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.TOWER);
				break;
			case HS_C_Packet.PKT_HS2C_ENTER_TOWER.Result.TIME_OVER:
				{
					var titleStr = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200);
					var contentStr = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(50);
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, titleStr, contentStr, null, null, false);
				}
				break;				
			default:
				{
					var titleStr = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200);
					var contentStr = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(51);
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, titleStr, contentStr, null, null, false);
				}
				break;
				
			}
		}

		public void RPC_HS2C_LEAVE_TOWER(ref HS_C_Packet.PKT_HS2C_LEAVE_TOWER pkt)
		{
			// SUCCESS and TIME_OVER both store the point, reset the floor experience to 0 and
			// clear kill info. Success then loads the lobby at once, while TIME_OVER waits for the
			// message box. Other results are ignored and the player stays in the tower.
			switch ((HS_C_Packet.PKT_HS2C_LEAVE_TOWER.Result)pkt.m_result)
			{	
			case HS_C_Packet.PKT_HS2C_LEAVE_TOWER.Result.SUCCESS:
                KMonoSingletonGeneratable<KMy>.Instance.User.m_towerInfo.m_point = pkt.m_point;
                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorGainExp = 0;
                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearMonsterKillInfo();
                KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
				break;
			case HS_C_Packet.PKT_HS2C_LEAVE_TOWER.Result.TIME_OVER:
				{
                    KMonoSingletonGeneratable<KMy>.Instance.User.m_towerInfo.m_point = pkt.m_point;
                    KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorGainExp = 0;
                    KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearMonsterKillInfo();
					var titleStr = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200);
					var contentStr = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(52);
					// The lambda is passed as the box's callback, so the lobby scene loads only
					// when the user answers the box. Until then the tower scene stays loaded with
					// its state already cleared.
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, titleStr, contentStr, (button) =>
					{
						KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
					}, null, false);
				}
				break;				
			}
		}

		public void RPC_HS2C_BUY_SHOP_SLOT(ref HS_C_Packet.PKT_HS2C_BUY_SHOP_SLOT pkt)
		{
			// Success copies four capacities from the packet: storage slots, rune pages, travel
			// bag slots and presets. It then refreshes any open windows. Duplicate only refreshes,
			// so the displayed values are the ones a previous success stored.
			switch ((HS_C_Packet.PKT_HS2C_BUY_SHOP_SLOT.Result)pkt.m_result)
			{
			case HS_C_Packet.PKT_HS2C_BUY_SHOP_SLOT.Result.SUCCESS:
                KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouseCount = pkt.m_storageSlotCount;
                KMonoSingletonGeneratable<KMy>.Instance.User.m_runePageCount = pkt.m_runePageCount;
                // BagSlotCount is assigned through a property on ChampInfo, while the other three
                // counts are plain fields.
                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.BagSlotCount = pkt.m_travelBagSlotCount;
                KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_presetCount = pkt.m_presetCount;

				if (null != KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
                    KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWarehouse();
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow)
                    KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow.UpdateWindow();
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
					KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
                if (KMonoSingletonGeneratable<KGUI>.Instance.RuneNewWindow != null)
                    KMonoSingletonGeneratable<KGUI>.Instance.RuneNewWindow.UpdateWindow();

				break;
			case HS_C_Packet.PKT_HS2C_BUY_SHOP_SLOT.Result.DUPULICATE_PACKET:
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
                    KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWarehouse();
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow)
                    KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow.UpdateWindow();
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
					KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
                if (KMonoSingletonGeneratable<KGUI>.Instance.RuneWindow != null)
                    KMonoSingletonGeneratable<KGUI>.Instance.RuneWindow.UpdateWindow();
				break;
				
			// Every result other than SUCCESS and DUPULICATE_PACKET shows content text 165.
			default:
                var titleStr = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200);
                var contentStr = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(165);
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, titleStr, contentStr, null, null, false);
				break;
			}
		}

		// After Request - "REQ_ENTER_GAME"
		// No Packet Order Dependency
		public void RPC_HS2C_CHECK_BILL(ref HS_C_Packet.PKT_HS2C_CHECK_BILL pkt)
		{
			// SUCCESS shows text 46, consumes the product in the billing system, refreshes goods
			// and reports the purchase with the order and product ids. DUPULICATE_PACKET quits the
			// application. ALREADY_CONSUM only consumes the product, with no message. Every other
			// result shows text 53.
			switch ((HS_C_Packet.PKT_HS2C_CHECK_BILL.Result)pkt.m_result)
			{
			case HS_C_Packet.PKT_HS2C_CHECK_BILL.Result.SUCCESS:
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(46), null, null, true);
                KMonoSingletonGeneratable<KBillingSystem>.Instance.Consume(pkt.m_productId);
                if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
                    KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
				KMonoSingletonGeneratable<IGAWBootstrap>.Instance.Purchase(pkt.m_orderId, pkt.m_productId);
				break;
			case HS_C_Packet.PKT_HS2C_CHECK_BILL.Result.DUPULICATE_PACKET:
				KMonoSingleton<KApp>.Instance.Quit();
				break;
			case HS_C_Packet.PKT_HS2C_CHECK_BILL.Result.ALREADY_CONSUM:
                KMonoSingletonGeneratable<KBillingSystem>.Instance.Consume(pkt.m_productId);
				break;
			default:
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(53), null, null, false);
				break;
			}

            // This sits outside the switch, so the billing system checks purchases again after
            // every result, including the quit case.
            KMonoSingletonGeneratable<KBillingSystem>.Instance.CheckPurchase();
		}

		// After Request - "REQ_ENTER_GAME"
		// No Packet Order Dependency
		public void RPC_HS2C_CHECK_BILL_IOS(ref HS_C_Packet.PKT_HS2C_CHECK_BILL_IOS pkt)
		{
			// The same flow as RPC_HS2C_CHECK_BILL, except that success reports the purchase with
			// the literal "none" where that handler passes pkt.m_orderId.
			switch ((HS_C_Packet.PKT_HS2C_CHECK_BILL_IOS.Result)pkt.m_result)
			{
				case HS_C_Packet.PKT_HS2C_CHECK_BILL_IOS.Result.SUCCESS:
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(46), null, null, true);
				KMonoSingletonGeneratable<KBillingSystem>.Instance.Consume(pkt.m_productId);
					if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
						KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
					KMonoSingletonGeneratable<IGAWBootstrap>.Instance.Purchase("none", pkt.m_productId);
					break;
				case HS_C_Packet.PKT_HS2C_CHECK_BILL_IOS.Result.DUPULICATE_PACKET:
					KMonoSingleton<KApp>.Instance.Quit();
					break;
				case HS_C_Packet.PKT_HS2C_CHECK_BILL_IOS.Result.ALREADY_CONSUM:
				KMonoSingletonGeneratable<KBillingSystem>.Instance.Consume(pkt.m_productId);
					break;
				default:
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(53), null, null, false);
					break;
			}

			// Runs after every result, as in the other billing handler.
			KMonoSingletonGeneratable<KBillingSystem>.Instance.CheckPurchase();
		}
	}
}
