/*
 * Manages the client's two server connections and turns game actions into server requests. Init
 * attaches connect and close handlers to the front-server and host connections. ConnectFrontServer
 * chooses an address from the build configuration, and once the front server is reached a version
 * check is sent; the host connection uses hostServerIP and hostServerPort, which are set outside
 * this class. Tick pumps both connections, schedules a host reconnect two seconds after an
 * unplanned close, reacts to a stalled transaction and runs queued response actions. The REQ_ and
 * SND_ methods either send a packet on the host connection or construct a task object, often after
 * snapshotting or clearing shared state in KMy and the manager singletons.
 */
using PelveVio;
using CodeStage.AntiCheat.ObscuredTypes;
using FR_C_Packet;
using HS_C_Packet;
using System;
using System.Collections;
using System.Collections.Generic;
using TypeDefine;
using UnityEngine;

/// <summary>
/// Singleton that owns both connections and the request entry points. Other code reaches it through
/// KMonoSingletonGeneratable&lt;KNetwork&gt;.Instance, and several methods here also go through
/// that Instance rather than this.
/// </summary>
public class KNetwork : KMonoSingletonGeneratable<KNetwork>
{
	public bool isSecondConnect;

	public string hostServerIP;

	public ushort hostServerPort;

	public int otpKey;

	public ulong accountId;

	public uint m_hostRoomId;

	public int disconnectedCount;

	public int lastRecvKeepAliveTime;

	public int lastSendedKeepAliveTime;

	/// <summary>
	/// Environment.TickCount value, in milliseconds, from the most recent ConnectHost call. It is
	/// only written and logged here.
	/// </summary>
	public int tryConnectTime;

	/// <summary>
	/// Environment.TickCount value from the last host close that was not a kick. Zero means no
	/// reconnect is pending: Tick reconnects once 2000 ms have passed, then sets this back to 0.
	/// </summary>
	public int disconnectedTime;

	/// <summary>
	/// Set while CoRankRequestDelay is waiting out its hour.
	/// </summary>
	private bool m_lockRankRequest;

	public bool m_isOpenTower;

	/// <summary>
	/// True for the 1200 seconds after REQ_MAIL_LIST sends a mail request. While it is set,
	/// REQ_MAIL_LIST opens the mail UI instead of asking the server again.
	/// </summary>
	private bool m_lockMailRequest;

	/// <summary>
	/// Seconds left before another item boast is allowed. Tick lowers it by KTime.deltaTime, so it
	/// drifts below zero when idle, and REQ_ITEM_BOAST refills it to 5.
	/// </summary>
	private float m_boastDelayTime;

	/// <summary>
	/// Actions queued by REQ_LOGIN. Tick drains only m_responseEvents, not this queue.
	/// </summary>
	private Queue<Action> m_packets = new Queue<Action>();

	/// <summary>
	/// Actions that Tick runs in first-in, first-out order on each call until the queue is empty.
	/// An action that enqueues another action here gets it run in the same Tick.
	/// </summary>
	private Queue<Action> m_responseEvents = new Queue<Action>();

	public LowHostNet m_hostNet = new LowHostNet();

	public W2FrontServerNet m_frontServerNet = new W2FrontServerNet();

	/// <summary>
	/// Attaches the connect and close handlers below to both connections. Without this call,
	/// OnConnectedFrontServer, OnConnectedHost and the reconnect scheduling in OnDisconnectedHost
	/// never run. It always returns true.
	/// </summary>
	public bool Init()
	{
		this.m_hostNet.SetOnConnectedAction(new Action(this.OnConnectedHost));
		this.m_hostNet.SetOnClosedAction(new Action(this.OnDisconnectedHost));
		this.m_frontServerNet.SetOnConnectedAction(new Action(this.OnConnectedFrontServer));
		this.m_frontServerNet.SetOnClosedAction(new Action(this.OnDisconnectedFrontServer));
		return true;
	}

	public void ConnectFrontServer()
	{
		string text;
		// Chooses the front-server host for the configured build target. Build types not listed
		// fall to the default, which uses the same address as DEV.
		switch (KMonoSingletonGeneratable<KConfig>.Instance.m_targetServer)
		{
		case KConfig.eBUILD_TYPE.PELBEVO:
			text = "192.168.0.2";
			break;
		case KConfig.eBUILD_TYPE.VELROTEC:
			text = "192.168.0.12";
			break;
		case KConfig.eBUILD_TYPE.DEV:
			text = "192.168.0.17";
			break;
		case KConfig.eBUILD_TYPE.DEV_OLD:
			text = "192.168.0.6";
			break;
		case KConfig.eBUILD_TYPE.QA:
			text = "203.0.113.10";
			break;
		case KConfig.eBUILD_TYPE.SERVICE:
			text = "203.0.113.20";
			break;
		case KConfig.eBUILD_TYPE.SERVICE_IOS:
			text = "ios.gameservice.example.";
			break;
		case KConfig.eBUILD_TYPE.SERVICE_GLOBAL:
			text = "global.gameservice.example.";
			break;
		default:
			text = "192.168.0.17";
			break;
		}
		// A Config that names an address (the stand-in server on this machine) overrides the target.
		if (!string.IsNullOrEmpty(KMonoSingletonGeneratable<KConfig>.Instance.m_frontServerAddress))
		{
			text = KMonoSingletonGeneratable<KConfig>.Instance.m_frontServerAddress;
		}
		// The port defaults to 20000. A nonzero m_frontServerPort in the config replaces it, so 0
		// in the config means "use the default".
		ushort num = 20000;
		if (KMonoSingletonGeneratable<KConfig>.Instance.m_frontServerPort != 0)
		{
			num = KMonoSingletonGeneratable<KConfig>.Instance.m_frontServerPort;
		}
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("ip = {0}, port = {1}", text, num));
		// Initialize reports whether the connection could be set up. On failure only a debug
		// message is written; there is no retry here.
		bool flag = this.m_frontServerNet.Initialize(text, num);
		if (!flag)
		{
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("Initialize Fail!!");
		}
		else
		{
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("Initialize Success!!");
		}
	}

	public void DisconnectFrontServer()
	{
		this.m_frontServerNet.DisConnect();
	}

	/// <summary>
	/// Connects to whatever hostServerIP and hostServerPort hold at the time of the call. Tick also
	/// calls this for automatic reconnects.
	/// </summary>
	public void ConnectHost()
	{
		bool flag = this.m_hostNet.Initialize(this.hostServerIP, this.hostServerPort);
		this.tryConnectTime = Environment.TickCount;
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("Try Connect : {0} : {1}", flag, this.tryConnectTime));
	}

	public void OnConnectedFrontServer()
	{
		// The list built here is never passed on. The version packet below is built from the OS
		// byte and BundleVersionCode directly.
		List<int> list = new List<int>();
		list.Add(1);
		list.Add(KMonoSingleton<KApp>.Instance.BundleVersionCode);
		list.Add(1);
		byte m_os = 0;
		// First message after the front-server connection opens: a version check carrying OS byte
		// 0, the app's bundle version code and the constant 1140, which the host check also sends.
		this.m_frontServerNet.Send(new SND_C2FR_CHECK_VERSION_NEW(m_os, KMonoSingleton<KApp>.Instance.BundleVersionCode, 1140));
	}

	public void OnDisconnectedFrontServer()
	{
	}

	public void OnConnectedHost()
	{
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("Connected Host", new object[0]));
		// First message after the host connection opens: a version check with a fixed version
		// string, 0 and the same 1140 constant that the front-server check uses.
		KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new SND_C2HS_CHECK_VERSION("0.0.1", 0, 1140));
	}

	public void OnDisconnectedHost()
	{
		// A kicked connection does not arm disconnectedTime, so Tick will not reconnect after a
		// kick.
		if (KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isKicked)
		{
			return;
		}
		this.disconnectedTime = Environment.TickCount;
	}

	/// <summary>
	/// Returns Unity's scaled game time in seconds since startup, not the millisecond tick count
	/// used for reconnects.
	/// </summary>
	public float GetTime()
	{
		return Time.time;
	}

	public void Tick()
	{
		this.m_boastDelayTime -= KTime.deltaTime;
		// The host connection receives the current millisecond tick, cast to uint. The
		// front-server connection is always processed with 0.
		this.m_hostNet.Process((uint)Environment.TickCount);
		this.m_frontServerNet.Process(0u);
		// Reconnect delay. For example, a close recorded at tick 50000 leads to ConnectHost on the
		// first Tick where TickCount is 52000 or more, and disconnectedTime then goes back to 0,
		// so only one attempt is made per close.
		if (this.disconnectedTime != 0 && this.disconnectedTime + 2000 <= Environment.TickCount)
		{
			this.ConnectHost();
			this.disconnectedTime = 0;
		}
		// A false result from the transaction manager is treated as a stalled transaction and
		// handled below. The recovery path depends on how many times the waiting task has been
		// retried.
		if (!Singleton<TransactionTaskManager>.Instance.Process((ulong)((long)Environment.TickCount)))
		{
			TransactionTask waitingTransactionTask = Singleton<TransactionTaskManager>.Instance.GetWaitingTransactionTask();
			// A retry count above 2, that is 3 or more, asks the player what to do. OK drops the
			// host connection and clears both manager flags. Cancel quits the app.
			if (2 < waitingTransactionTask.m_retryCount)
			{
				// m_waitorder stops a second message box from opening on later Ticks while the
				// first is still waiting. The OK delegate clears it again.
				if (!Singleton<TransactionTaskManager>.Instance.m_waitorder)
				{
					Singleton<TransactionTaskManager>.Instance.m_waitorder = true;
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(110), delegate(GameObject sender)
					{
						this.m_hostNet.DisConnect();
						Singleton<TransactionTaskManager>.Instance.m_isInitedNetwork = false;
						Singleton<TransactionTaskManager>.Instance.m_waitorder = false;
					}, delegate(GameObject sender)
					{
						KMonoSingleton<KApp>.Instance.Quit();
					}, false);
					// The retry count is reset only when the box is first shown, so a stall after
					// OK starts counting from zero again.
					waitingTransactionTask.m_retryCount = 0;
				}
			}
			else if (Singleton<TransactionTaskManager>.Instance.m_isInitedNetwork)
			{
				this.m_hostNet.DisConnect();
				Singleton<TransactionTaskManager>.Instance.m_isInitedNetwork = false;
			}
		}
		// Response actions run last, after both connections have been processed in this Tick.
		while (this.m_responseEvents.Count != 0)
		{
			Action action = this.m_responseEvents.Dequeue();
			action();
		}
	}

	public void REQ_GUEST_LOGIN()
	{
		// The device identifier is what identifies the guest account, both here and in
		// REQ_DELETE_GUEST_INFO.
		string deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
		AuthCheckGuestTask authCheckGuestTask = new AuthCheckGuestTask(2, deviceUniqueIdentifier);
	}

	/// <summary>
	/// Builds the account-link task from the player's platform alias and the signature fields
	/// stored on KMy.User, then sets IsLinkGameCenter right away, without waiting for any reply.
	/// </summary>
	public void REQ_LINK_GAMECENTER()
	{
		AccountLinkedIOSTask accountLinkedIOSTask = new AccountLinkedIOSTask(2, GameCenterManager.Player.Alias, KMonoSingletonGeneratable<KMy>.Instance.User.m_PID, KMonoSingletonGeneratable<KMy>.Instance.User.m_publicKeyUrl, KMonoSingletonGeneratable<KMy>.Instance.User.m_signature, KMonoSingletonGeneratable<KMy>.Instance.User.m_salt, KMonoSingletonGeneratable<KMy>.Instance.User.m_timestamp, SystemInfo.deviceUniqueIdentifier);
		KMonoSingletonGeneratable<KSettingManager>.Instance.IsLinkGameCenter = true;
	}

	/// <summary>
	/// Declining the link asks for confirmation. OK goes on to REQ_DELETE_GUEST_INFO, and Cancel
	/// quits the app.
	/// </summary>
	public void REQ_NOTLINK_GAMECENTER()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(245), delegate(GameObject sender)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_DELETE_GUEST_INFO();
		}, delegate(GameObject sender)
		{
			KMonoSingleton<KApp>.Instance.Quit();
		}, false);
	}

	public void REQ_DELETE_GUEST_INFO()
	{
		DeleteGuestInfoTask deleteGuestInfoTask = new DeleteGuestInfoTask(2, SystemInfo.deviceUniqueIdentifier);
	}

	public void REQ_LOGIN()
	{
		this.m_packets.Enqueue(new Action(this.RES_LOGIN));
	}

	public void RES_LOGIN()
	{
	}

	public void REQ_CHANGE_NICK(string nick)
	{
		UpdateNickNameTask updateNickNameTask = new UpdateNickNameTask(nick);
	}

	/// <summary>
	/// The entry mode comes from the champion's Mobius flag: 1 when it is set, 0 otherwise. The
	/// same flag is also copied into KSettingManager.UseMoibios. floorNumber is narrowed to ushort;
	/// actIndex is not used.
	/// </summary>
	public void REQ_ENTER_ADVENTURE(int actIndex, int floorNumber)
	{
		KMonoSingletonGeneratable<TalreLorManager>.Instance.ClearMonsterInfo();
		KMonoSingletonGeneratable<KSettingManager>.Instance.UseMoibios = (bool)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_isMobius;
		EnterWorldTask enterWorldTask;
		if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_isMobius)
		{
			enterWorldTask = new EnterWorldTask((ushort)floorNumber, 1);
		}
		else
		{
			enterWorldTask = new EnterWorldTask((ushort)floorNumber, 0);
		}
	}

	public void REQ_LEAVE_LEVELDUNGEON(int clearFlag)
	{
	}

	/// <summary>
	/// Ends a dungeon run with ReturnLobbyTask mode 2. The floor inventory is turned into
	/// W2SimpleItem records first, because the clear calls that follow empty it. m_portalFloor is
	/// set to 0, and the warehouse is marked for update.
	/// </summary>
	public void REQ_CLEAR_DUNGEON()
	{
		KMonoSingletonGeneratable<KActorManager>.Instance.RemoveAllDropObj();
		KChampionInfo championInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
		List<W2SimpleItem> list = new List<W2SimpleItem>();
		int i = 0;
		// Copies index, count, class and type of each floor item into a wire record. An empty
		// floor inventory gives an empty list, which is still sent.
		while (i < championInfo.m_floorInventory.Count)
		{
			KItem kItem = championInfo.m_floorInventory[i];
			W2SimpleItem w2SimpleItem = new W2SimpleItem();
			w2SimpleItem.m_itemIndex = (uint)kItem.m_index;
			w2SimpleItem.m_itemCount = kItem.m_count;
			w2SimpleItem.m_itemClass = (ushort)kItem.m_class;
			w2SimpleItem.m_itemType = (ushort)kItem.m_type;
			list.Add(w2SimpleItem);
			i++;
		}
		championInfo.ClearFloorAcquireItem();
		championInfo.ClearInventory();
		championInfo.SetLockBag(true);
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_portalFloor = 0;
		// m_floorGainExp is a long narrowed to int for the task. The floor number is read after
		// the clears, and it is unchanged by them in this method.
		ReturnLobbyTask returnLobbyTask = new ReturnLobbyTask(2, (ushort)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber, (int)championInfo.m_floorGainExp, championInfo.m_gainGold, ref list, championInfo.m_monsterKillInfo);
		KMonoSingletonGeneratable<KMy>.Instance.User.m_updateWarehouse = true;
	}

	/// <summary>
	/// Reports the end of a floor. It returns at once when m_floorNumber is 0, which means no floor
	/// is active.
	/// </summary>
	public void REQ_END_FLOOR()
	{
		if (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber == 0)
		{
			return;
		}
		ushort actid = (ushort)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_actIndex;
		ushort floorNumberID = (ushort)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber;
		int floorGainExp = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorGainExp;
		int floorGainGold = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_gainGold;
		List<W2SimpleItem> list = new List<W2SimpleItem>();
		int i = 0;
		while (i < KMonoSingletonGeneratable<KMy>.Instance.User.m_currentChampion.m_floorInventory.Count)
		{
			KItem kItem = KMonoSingletonGeneratable<KMy>.Instance.User.m_currentChampion.m_floorInventory[i];
			W2SimpleItem w2SimpleItem = new W2SimpleItem();
			w2SimpleItem.m_itemIndex = (uint)kItem.m_index;
			w2SimpleItem.m_itemCount = kItem.m_count;
			w2SimpleItem.m_itemClass = (ushort)kItem.m_class;
			w2SimpleItem.m_itemType = (ushort)kItem.m_type;
			list.Add(w2SimpleItem);
			i++;
		}
		// The inventory is cleared and the bag locked before the task is built. The item list
		// already holds the copied records.
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearInventory();
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.SetLockBag(true);
		EndFloorTask endFloorTask = new EndFloorTask(floorNumberID, floorGainExp, floorGainGold, ref list, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_monsterKillInfo, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_autoUseBlessingStone);
		// Experience is zeroed only after it has been captured in floorGainExp, so it is not
		// reported twice. Gold is not reset here.
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorGainExp = 0L;
		KMonoSingletonGeneratable<KMy>.Instance.User.m_currentChampion.ClearFloorAcquireItem();
		KMonoSingletonGeneratable<TalreLorManager>.Instance.ClearMonsterInfo();
	}

	public void REQ_ITEM_OPEN_ENIGMATIC(List<ulong> itemIDs)
	{
		OpenBoxTask openBoxTask = new OpenBoxTask(itemIDs);
	}

	public void REQ_ITEM_IDENTITY(List<ulong> itemIDs)
	{
		IdentifyItemTask identifyItemTask = new IdentifyItemTask(itemIDs);
	}

	public void REQ_ITEM_GROW_STONE(ulong itemID, int refineCount)
	{
		RefineItemUseStoneTask refineItemUseStoneTask = new RefineItemUseStoneTask(itemID, refineCount);
	}

	public void REQ_ITEM_GROW(ulong itemID, int refineCount)
	{
		RefineItemTask refineItemTask = new RefineItemTask(itemID, refineCount);
	}

	public void REQ_ITEM_EXTRACT(List<ulong> itemIDs)
	{
		List<ulong> list = new List<ulong>();
		// The IDs are copied into a new list, so later changes to the caller's list do not reach
		// the task's list. The same holds for REQ_ITEM_SELL.
		for (int i = 0; i < itemIDs.Count; i++)
		{
			ulong item = itemIDs[i];
			list.Add(item);
		}
		ItemDecompositionTask itemDecompositionTask = new ItemDecompositionTask(list);
	}

	public void REQ_ITEM_SELL(List<ulong> itemIDs)
	{
		List<ulong> list = new List<ulong>();
		for (int i = 0; i < itemIDs.Count; i++)
		{
			ulong item = itemIDs[i];
			list.Add(item);
		}
		SellItemTask sellItemTask = new SellItemTask(list);
	}

	public void REQ_ITEM_SELL(ulong itemID)
	{
		// A single-item sale is wrapped in a one-element list and goes through the same task as
		// bulk sales.
		List<ulong> list = new List<ulong>();
		list.Add(itemID);
		SellItemTask sellItemTask = new SellItemTask(list);
	}

	public void REQ_MOVE_WAREHOUSE(List<ulong> itemIDs)
	{
		// A full warehouse blocks the move with text 111, and no task is created.
		if (KMonoSingletonGeneratable<KMy>.Instance.User.IsFullWarehouse())
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(111), null, null, false);
			return;
		}
		ItemTravelBagToStorageTask itemTravelBagToStorageTask = new ItemTravelBagToStorageTask(itemIDs);
	}

	public void REQ_ITEM_REMOVE(ulong itemID)
	{
	}

	/// <summary>
	/// Removes the item named by KMy.m_selectItemID from the warehouse, then closes the item window
	/// and refreshes the character window. The removal uses that field, not the ID the request was
	/// sent with.
	/// </summary>
	public void RES_ITEM_SELL()
	{
		KItem itemByItemID = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(KMonoSingletonGeneratable<KMy>.Instance.m_selectItemID);
		KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(itemByItemID);
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));
		KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
	}

	/// <summary>
	/// Unequipping needs room in the warehouse, with text 16 shown when it is full. It also needs
	/// the item to be equipped on the current champion; otherwise the method returns silently.
	/// </summary>
	public void REQ_ITEM_RELEASE(ulong itemID)
	{
		if (KMonoSingletonGeneratable<KMy>.Instance.User.IsFullWarehouse())
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(16), null, null, false);
			return;
		}
		KItem equipItem = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipItem(itemID);
		if (equipItem == null)
		{
			return;
		}
		UnEquipItemTask unEquipItemTask = new UnEquipItemTask(itemID);
	}

	public void REQ_ITEM_EQUIP(ulong championID, ulong itemID)
	{
		KItem itemByItemID = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(itemID);
		if (itemByItemID == null)
		{
			return;
		}
		KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(itemByItemID.m_index);
		if (itemData == null)
		{
			return;
		}
		// Data slots are zero-based and the server slot index is one-based. For example, m_slot 0
		// gives slotIndex 1. The item goes into the champion's currently selected preset.
		ushort slotIndex = (ushort)((int)itemData.m_slot + 1);
		int selectedPresetIndex = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_selectedPresetIndex;
		EquipItemTask equipItemTask = new EquipItemTask((ushort)selectedPresetIndex, slotIndex, itemID);
	}

	/// <summary>
	/// Same capture-then-clear sequence as REQ_CLEAR_DUNGEON, but with ReturnLobbyTask mode 1. It
	/// leaves m_portalFloor and the warehouse flag untouched.
	/// </summary>
	public void REQ_RETURN_LOBBY()
	{
		KMonoSingletonGeneratable<KActorManager>.Instance.RemoveAllDropObj();
		KChampionInfo championInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
		List<W2SimpleItem> list = new List<W2SimpleItem>();
		int i = 0;
		while (i < championInfo.m_floorInventory.Count)
		{
			KItem kItem = championInfo.m_floorInventory[i];
			W2SimpleItem w2SimpleItem = new W2SimpleItem();
			w2SimpleItem.m_itemIndex = (uint)kItem.m_index;
			w2SimpleItem.m_itemCount = kItem.m_count;
			w2SimpleItem.m_itemClass = (ushort)kItem.m_class;
			w2SimpleItem.m_itemType = (ushort)kItem.m_type;
			list.Add(w2SimpleItem);
			i++;
		}
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearFloorAcquireItem();
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearInventory();
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.SetLockBag(true);
		ReturnLobbyTask returnLobbyTask = new ReturnLobbyTask(1, (ushort)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber, (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorGainExp, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_gainGold, ref list, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_monsterKillInfo);
	}

	public void REQ_USE_ITEMS()
	{
	}

	public void REQ_USE_SPECIAL_ITEM(int buffIndex)
	{
	}

	/// <summary>
	/// The itemIndex argument is not sent. The packet carries the item ID, a fresh unique index
	/// from KIOSystem and a count of 1.
	/// </summary>
	public void SND_USE_ITEM(ulong itemID, int itemIndex)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new SND_C2HS_USE_ITEM(itemID, KMonoSingletonGeneratable<KIOSystem>.Instance.GetUniqueIndex(), 1));
	}

	/// <summary>
	/// Portal exit uses ReturnLobbyTask mode 0. The current floor is saved into m_portalFloor and
	/// m_floorNumber is set to 0 before the task is built, so the task receives floor 0.
	/// </summary>
	public void REQ_PORTAL()
	{
		KMonoSingletonGeneratable<KActorManager>.Instance.RemoveAllDropObj();
		KChampionInfo championInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
		List<W2SimpleItem> list = new List<W2SimpleItem>();
		int i = 0;
		while (i < championInfo.m_floorInventory.Count)
		{
			KItem kItem = championInfo.m_floorInventory[i];
			W2SimpleItem w2SimpleItem = new W2SimpleItem();
			w2SimpleItem.m_itemIndex = (uint)kItem.m_index;
			w2SimpleItem.m_itemCount = kItem.m_count;
			w2SimpleItem.m_itemClass = (ushort)kItem.m_class;
			w2SimpleItem.m_itemType = (ushort)kItem.m_type;
			list.Add(w2SimpleItem);
			i++;
		}
		championInfo.ClearFloorAcquireItem();
		championInfo.ClearInventory();
		championInfo.SetLockBag(true);
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_portalFloor = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber;
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber = 0;
		ReturnLobbyTask returnLobbyTask = new ReturnLobbyTask(0, (ushort)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber, (int)championInfo.m_floorGainExp, championInfo.m_gainGold, ref list, championInfo.m_monsterKillInfo);
		KMonoSingletonGeneratable<KMy>.Instance.User.m_updateWarehouse = true;
	}

	/// <summary>
	/// Completes a portal exit by switching to the lobby scene.
	/// </summary>
	public void RES_PORTAL()
	{
		KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
	}

	public void REQ_RESURRECTION()
	{
		ResurrectionTask resurrectionTask = new ResurrectionTask();
	}

	/// <summary>
	/// The requested stat values are placed in a HeroStatus object that this method does not pass
	/// anywhere.
	/// </summary>
	public void REQ_STATUS_UP(int STR, int DEX, int VIT, int INT)
	{
		HeroStatus heroStatus = new HeroStatus();
		heroStatus.m_str = STR;
		heroStatus.m_dex = DEX;
		heroStatus.m_vit = VIT;
		heroStatus.m_int = INT;
	}

	public void REQ_INIT_STATUS()
	{
	}

	public void REQ_SELECT_PRESET(int index)
	{
		SelectPresetIndexTask selectPresetIndexTask = new SelectPresetIndexTask(index);
	}

	/// <summary>
	/// Preset, rune page, warehouse and bag purchases all use BuySlotTask with only the slot index.
	/// Only REQ_BUY_BAG checks the price on the client first.
	/// </summary>
	public void REQ_BUY_PRESET(int index)
	{
		BuySlotTask buySlotTask = new BuySlotTask(index);
	}

	public void REQ_BUY_RUNEPAGE(int index)
	{
		BuySlotTask buySlotTask = new BuySlotTask(index);
	}

	public void REQ_BUY_WAREHOUSE(int index)
	{
		BuySlotTask buySlotTask = new BuySlotTask(index);
	}

	public void REQ_BUY_BAG(int index)
	{
		KSlotShopData slotShopData = KMonoSingletonGeneratable<KDataManager>.Instance.GetSlotShopData(index);
		// The purchase is refused when the price is above the diamond balance; an equal balance is
		// enough. For example, price 300 with 299 diamonds shows text 17 and creates no task.
		if (slotShopData.m_price > (int)KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(17), null, null, false);
			return;
		}
		BuySlotTask buySlotTask = new BuySlotTask(index);
	}

	public void REQ_CHAT_MESSAGE(byte type, string sender, string msg)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new SND_C2HS_CHAT_MSG(type, sender, msg));
	}

	public void REQ_ENTER_CHANNEL(string channelName)
	{
		// uint.Parse throws FormatException when the name is not numeric and OverflowException
		// when it is outside the uint range, so channel names must be plain numbers.
		SelectCommunityTask selectCommunityTask = new SelectCommunityTask(0, uint.Parse(channelName));
	}

	public void REQ_PACKAGE_REWARD(ulong packageID, int packageIdx, int rewardIdx)
	{
		RewardPackageTask rewardPackageTask = new RewardPackageTask(packageID, packageIdx, rewardIdx);
	}

	public void REQ_MY_ITEM_INFOS()
	{
		GetMyItemInfoTask getMyItemInfoTask = new GetMyItemInfoTask();
	}

	public void REQ_PACKAGE_STATUS_INFO()
	{
		GetPackageInfoTask getPackageInfoTask = new GetPackageInfoTask();
	}

	/// <summary>
	/// Each shop-list request first clears its manager's cached entries, so the reply fills an
	/// empty list rather than adding to old entries.
	/// </summary>
	public void REQ_PACKAGE_LIST()
	{
		KMonoSingletonGeneratable<KShopManager>.Instance.ClearPakageItem();
		EnterPackageShopTask enterPackageShopTask = new EnterPackageShopTask();
	}

	public void REQ_MILEAGE_SHOP_LIST()
	{
		KMonoSingletonGeneratable<KPointShopManager>.Instance.Clear();
		EnterMileageShopTask enterMileageShopTask = new EnterMileageShopTask();
	}

	public void REQ_SHOP_LIST()
	{
		KMonoSingletonGeneratable<KShopManager>.Instance.ClearShopItem();
		EnterShopTask enterShopTask = new EnterShopTask();
	}

	public void REQ_BUY_PACKAGE(int index)
	{
		BuyShopPackageTask buyShopPackageTask = new BuyShopPackageTask(index);
	}

	public void REQ_BUY_MILEAGE(int index)
	{
		BuyMileageShopItemTask buyMileageShopItemTask = new BuyMileageShopItemTask(index);
	}

	public void REQ_BUY(int index)
	{
		BuyShopItemTask buyShopItemTask = new BuyShopItemTask(index);
	}

	/// <summary>
	/// Holds m_lockRankRequest for 3600 seconds. WaitForSeconds counts scaled time, so a changed
	/// Time.timeScale stretches or shortens the hour.
	/// </summary>
	private IEnumerator CoRankRequestDelay()
	{
		this.m_lockRankRequest = true;
		yield return new WaitForSeconds(3600f);
		this.m_lockRankRequest = false;
		yield break;
	}

	/// <summary>
	/// Sets m_isOpenTower and clears the cached ranking before asking for the list that starts at
	/// beginRank.
	/// </summary>
	public void REQ_RANK(eRANK_TYPE type, int beginRank)
	{
		this.m_isOpenTower = true;
		KMonoSingletonGeneratable<KRankManager>.Instance.Clear();
		GetRankingInfoTask getRankingInfoTask = new GetRankingInfoTask((int)type, beginRank);
	}

	/// <summary>
	/// Reuses the ranking type already selected in KRankManager, so only the starting rank changes.
	/// </summary>
	public void REQ_RANK(int beginRank)
	{
		KMonoSingletonGeneratable<KRankManager>.Instance.Clear();
		GetRankingInfoTask getRankingInfoTask = new GetRankingInfoTask((int)KMonoSingletonGeneratable<KRankManager>.Instance.CurrentType, beginRank);
	}

	public void REQ_ENCHANT(ushort slotIndex, bool isMax)
	{
		// isMax sends -1 as the count instead of 1. The item ID and the second argument are always
		// 0, so only the slot index picks the target.
		EnchantItemTask enchantItemTask = null;
		if (isMax)
		{
			enchantItemTask = new EnchantItemTask(0uL, 0, slotIndex, -1);
		}
		else
		{
			enchantItemTask = new EnchantItemTask(0uL, 0, slotIndex, 1);
		}
	}

	private IEnumerator CoMailRequestDelay()
	{
		this.m_lockMailRequest = true;
		yield return new WaitForSeconds(1200f);
		this.m_lockMailRequest = false;
		yield break;
	}

	/// <summary>
	/// At most one server mail fetch is made per 1200 seconds. Inside that window the mail UI is
	/// opened from the local data. quiteFlag is not used.
	/// </summary>
	public void REQ_MAIL_LIST(int quiteFlag)
	{
		if (!this.m_lockMailRequest)
		{
			KMonoSingletonGeneratable<KMailManager>.Instance.NoticeMailCount = 0;
			GetMyMailInfoTask getMyMailInfoTask = new GetMyMailInfoTask();
			// The coroutine is started by its name as a string, so renaming CoMailRequestDelay
			// without changing this string stops the lock from being set or cleared.
			base.StartCoroutine("CoMailRequestDelay");
			return;
		}
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIMail();
	}

	public void REQ_RECEIVE_MAIL(ulong mailID)
	{
		List<ulong> list = new List<ulong>();
		list.Add(mailID);
		ReceiveMailItemTask receiveMailItemTask = new ReceiveMailItemTask(list);
	}

	public void REQ_RECEIVE_MAIL(List<ulong> mailIDs)
	{
		ReceiveMailItemTask receiveMailItemTask = new ReceiveMailItemTask(mailIDs);
	}

	/// <summary>
	/// rewardCount defaults to 1 when the caller leaves it out.
	/// </summary>
	public void REQ_ACHIEVE(int achieveType, int rewardCount = 1)
	{
		ReceiveAchievementRecompenseTask receiveAchievementRecompenseTask = new ReceiveAchievementRecompenseTask(achieveType, rewardCount);
	}

	public void SND_BEGIN_AD(int shopIndex)
	{
		BeginADTask beginADTask = new BeginADTask(shopIndex);
	}

	public void REQ_END_AD(int index, int result)
	{
		EndADTask endADTask = new EndADTask(index, (byte)result);
	}

	public void REQ_GAMBLE_STONE(int index, int count)
	{
		GambleItemUseTicketTask gambleItemUseTicketTask = new GambleItemUseTicketTask(index, count);
	}

	public void REQ_GAMBLE_FEVER()
	{
		GambleOpenFeverBoxTask gambleOpenFeverBoxTask = new GambleOpenFeverBoxTask();
	}

	public void REQ_GAMBLE(int index, int count)
	{
		GambleItemTask gambleItemTask = new GambleItemTask(index, count);
	}

	public void REQ_BUY_FAST_GAMESPEED()
	{
		// A faster game speed is bought by using a special item, GAMESPEED_3X, rather than through
		// a shop index.
		UseSpecialItemTask useSpecialItemTask = new UseSpecialItemTask(eSPECIAL_ITEM_INDEX.GAMESPEED_3X);
	}

	public void REQ_OPEN_SECRETDUNGEON(uint type)
	{
		OpenInstanceWorldTask openInstanceWorldTask = new OpenInstanceWorldTask(type);
	}

	/// <summary>
	/// Stale monster data is cleared before entry, and the instance ID is stored after the task is
	/// created, so the manager refers to the instance just requested.
	/// </summary>
	public void REQ_ENTER_SECRETDUNGEON(ulong ID)
	{
		KMonoSingletonGeneratable<KDragonWorldManager>.Instance.ClearMonsterInfo();
		EnterInstanceWorldTask enterInstanceWorldTask = new EnterInstanceWorldTask(ID);
		KMonoSingletonGeneratable<KDragonWorldManager>.Instance.SetInstanceWorldID(ID);
	}

	public void REQ_READY_SECRETDUNGEON(ulong ID)
	{
		ReadyInstanceWorldTask readyInstanceWorldTask = new ReadyInstanceWorldTask(ID);
	}

	/// <summary>
	/// Leaves an instance dungeon and reports the gold and floor items gathered. An empty ushort
	/// list is passed, and experience is not sent, although it is reset afterward.
	/// </summary>
	public void REQ_LEAVE_SECRETDUNGEON(ulong ID)
	{
		KMonoSingletonGeneratable<KActorManager>.Instance.RemoveAllDropObj();
		ushort actid = (ushort)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_actIndex;
		ushort floorNumberID = (ushort)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber;
		int floorGainExp = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorGainExp;
		int floorGainGold = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_gainGold;
		List<W2SimpleItem> list = new List<W2SimpleItem>();
		int i = 0;
		while (i < KMonoSingletonGeneratable<KMy>.Instance.User.m_currentChampion.m_floorInventory.Count)
		{
			KItem kItem = KMonoSingletonGeneratable<KMy>.Instance.User.m_currentChampion.m_floorInventory[i];
			W2SimpleItem w2SimpleItem = new W2SimpleItem();
			w2SimpleItem.m_itemIndex = (uint)kItem.m_index;
			w2SimpleItem.m_itemCount = kItem.m_count;
			w2SimpleItem.m_itemClass = (ushort)kItem.m_class;
			w2SimpleItem.m_itemType = (ushort)kItem.m_type;
			list.Add(w2SimpleItem);
			i++;
		}
		List<ushort> list2 = new List<ushort>();
		LeaveInstanceWorldTask leaveInstanceWorldTask = new LeaveInstanceWorldTask(ID, list2, floorGainGold, list);
		// Gold, experience and floor items are reset only after being copied into the task, so
		// nothing is reported twice. The inventory is then cleared and the bag locked.
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorGainExp = 0L;
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_gainGold = 0;
		KMonoSingletonGeneratable<KMy>.Instance.User.m_currentChampion.ClearFloorAcquireItem();
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearInventory();
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.SetLockBag(true);
	}

	/// <summary>
	/// Sends the item ID only. Whatever is done with the answer happens outside this method.
	/// </summary>
	public void SND_CHECK_EVO_ITEM(ulong itemID)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new SND_C2HS_QUESTION_REWARD_ITEM_QUEST(itemID));
	}

	/// <summary>
	/// Sends the tower points and experience gained so far, then zeroes both. A later call
	/// therefore reports only what was gained after this one.
	/// </summary>
	public void SND_TOWER_INFO()
	{
		int exp = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorGainExp;
		int tpoint = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_getTowerPoint;
		KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new SND_C2HS_TOWER_BATTLE_INFO(tpoint, exp));
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorGainExp = 0L;
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_getTowerPoint = 0;
	}

	/// <summary>
	/// Sends the gold and floor items gathered in the instance dungeon, together with an empty
	/// ushort list. Gold, experience and floor items are then reset, so the next report carries
	/// only new gains; the inventory itself is not cleared.
	/// </summary>
	public void SND_SECRETDUNGEON_INFO()
	{
		ushort actid = (ushort)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_actIndex;
		ushort floorNumberID = (ushort)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber;
		int floorGainExp = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorGainExp;
		int floorGainGold = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_gainGold;
		List<W2SimpleItem> list = new List<W2SimpleItem>();
		int i = 0;
		while (i < KMonoSingletonGeneratable<KMy>.Instance.User.m_currentChampion.m_floorInventory.Count)
		{
			KItem kItem = KMonoSingletonGeneratable<KMy>.Instance.User.m_currentChampion.m_floorInventory[i];
			W2SimpleItem w2SimpleItem = new W2SimpleItem();
			w2SimpleItem.m_itemIndex = (uint)kItem.m_index;
			w2SimpleItem.m_itemCount = kItem.m_count;
			w2SimpleItem.m_itemClass = (ushort)kItem.m_class;
			w2SimpleItem.m_itemType = (ushort)kItem.m_type;
			list.Add(w2SimpleItem);
			i++;
		}
		List<ushort> list2 = new List<ushort>();
		KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new SND_C2HS_INSTANCE_WORLD_BATTLE_INFO(list2, floorGainGold, list));
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorGainExp = 0L;
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_gainGold = 0;
		KMonoSingletonGeneratable<KMy>.Instance.User.m_currentChampion.ClearFloorAcquireItem();
	}

	public void REQ_TOWER_TICKET_INFO()
	{
		GetChallengeTowerInfoTask getChallengeTowerInfoTask = new GetChallengeTowerInfoTask();
	}

	public void REQ_ENTER_TOWER()
	{
		EnterChallengeTowerTask enterChallengeTowerTask = new EnterChallengeTowerTask(0);
	}

	public void REQ_TOWER_REWARD()
	{
		RewardPrevSeasonTowerTask rewardPrevSeasonTowerTask = new RewardPrevSeasonTowerTask();
	}

	/// <summary>
	/// Same snapshot-then-zero order as SND_TOWER_INFO, but the values go into the leave task
	/// instead of a direct packet.
	/// </summary>
	public void REQ_LEAVE_TOWER()
	{
		int exp = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorGainExp;
		int tpoint = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_getTowerPoint;
		LeaveChallengeTowerTask leaveChallengeTowerTask = new LeaveChallengeTowerTask(tpoint, exp);
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorGainExp = 0L;
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_getTowerPoint = 0;
	}

	public void REQ_QUEST_REWARD(int questIndex)
	{
		RewardQuestTask rewardQuestTask = new RewardQuestTask(questIndex);
	}

	public void REQ_COUPON(string coupon)
	{
		UseCuponTask useCuponTask = new UseCuponTask(coupon);
	}

	public void REQ_EVENT_LIST()
	{
		KMonoSingletonGeneratable<KEventManager>.Instance.Clear();
		GetEventListTask getEventListTask = new GetEventListTask();
	}

	/// <summary>
	/// Only clears the event manager's cache; no task or packet is created.
	/// </summary>
	public void REQ_ENTER_COMMUNITY()
	{
		KMonoSingletonGeneratable<KEventManager>.Instance.Clear();
	}

	public void REQ_CHALLENGE_TOWER_INFO()
	{
		GetChallengeTowerInfoTask getChallengeTowerInfoTask = new GetChallengeTowerInfoTask();
	}

	public void REQ_EVENT_REWARD(ulong eventID, int dayIndex)
	{
		RecompenseEventItemTask recompenseEventItemTask = new RecompenseEventItemTask(eventID, dayIndex);
	}

	public void REQ_EQUIP_PET(int equipSlotIndex, ulong mercenaryID)
	{
		EquipMercenaryTask equipMercenaryTask = new EquipMercenaryTask(equipSlotIndex, mercenaryID);
	}

	public void REQ_PURCHASE(int index, string purchaseData, string signature)
	{
		// The product index is written to the chat debug log before the billing check task is
		// created.
		KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("BuyItemCheckVillTask = {0}", index));
		BuyItemCheckVillTask buyItemCheckVillTask = new BuyItemCheckVillTask(index, purchaseData, signature);
	}

	public void REQ_PURCHASE_IOS(int index, string receipt)
	{
		BuyItemCheckBillIosTask buyItemCheckBillIosTask = new BuyItemCheckBillIosTask(index, receipt);
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("REQ_PURCHASE_IOS - index = {0}", index));
	}

	public void REQ_PURCHASE_DEV(int index, ulong trasactionId, string productId, string orderId)
	{
		BuyItemCheckBillDEVTask buyItemCheckBillDEVTask = new BuyItemCheckBillDEVTask(index, trasactionId, productId, orderId);
	}

	public void REQ_ITEM_EVO(ulong itemID)
	{
		RewardItemQuestTask rewardItemQuestTask = new RewardItemQuestTask(itemID);
	}

	/// <summary>
	/// Broadcasts an owned item to the current chat channel. The 5-second cooldown starts before
	/// the item lookup, so a failed lookup still starts it.
	/// </summary>
	public void REQ_ITEM_BOAST(ulong itemID)
	{
		if (this.m_boastDelayTime > 0f)
		{
			// The remaining wait is rounded up for display. For example, 3.2 seconds left shows as
			// 4.
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(112), Mathf.CeilToInt(this.m_boastDelayTime)), null, null, false);
			return;
		}
		this.m_boastDelayTime = 5f;
		KItem itemByItemID = KMonoSingletonGeneratable<KMy>.Instance.GetItemByItemID(itemID);
		if (itemByItemID == null)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(113), itemID), null, null, false);
			return;
		}
		KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(string.Empty, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(148));
		W2Item w2Item = KUtil.KItemToW2Item(itemByItemID);
		KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(itemByItemID.m_index);
		// The item colour depends on its class and on whether its drop floor is 0, and it is
		// embedded as hex in the localized message.
		Color itemColor = KItem.GetItemColor(itemByItemID.m_class, itemData.m_dropFloor == 0);
		string msg = KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(178), KUtil.ColorToHex(itemColor), KItem.GetItemName(itemData, (int)itemByItemID.m_isAncient));
		KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new SND_C2HS_CHAT_MSG_ITEM((byte)KMonoSingletonGeneratable<KChattingManager>.Instance.ChattingType, w2Item, KMonoSingletonGeneratable<KMy>.Instance.GetNickName(), msg));
	}

	/// <summary>
	/// Announces only gambled items whose drop floor is 0 or that are ancient, and always on chat
	/// type 0. Other items, and unknown IDs, send nothing.
	/// </summary>
	public void REQ_GAMBLE_BOAST(ulong itemID)
	{
		KItem itemByItemID = KMonoSingletonGeneratable<KMy>.Instance.GetItemByItemID(itemID);
		if (itemByItemID == null)
		{
			return;
		}
		KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(itemByItemID.m_index);
		if (itemData.m_dropFloor == 0 || (int)itemByItemID.m_isAncient == 1)
		{
			W2Item w2Item = KUtil.KItemToW2Item(itemByItemID);
			Color itemColor = KItem.GetItemColor(itemByItemID.m_class, itemData.m_dropFloor == 0);
			string msg = KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(147), KUtil.ColorToHex(itemColor), KItem.GetItemName(itemData, (int)itemByItemID.m_isAncient));
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new SND_C2HS_CHAT_MSG_ITEM(0, w2Item, KMonoSingletonGeneratable<KMy>.Instance.GetNickName(), msg));
		}
	}

	public void REQ_NOTICE()
	{
		this.m_hostNet.Send(new SND_C2HS_NOTICE_MSG(0));
	}

	public void REQ_CUBE(List<ulong> itemIDs)
	{
		ItemCubeTask itemCubeTask = new ItemCubeTask(itemIDs);
	}

	public void REQ_LOCK(ulong itemID, bool isLock)
	{
		// The lock state is sent as a byte: 1 for locked, 0 for unlocked.
		ChangeStateItemLockTask changeStateItemLockTask = new ChangeStateItemLockTask(itemID, (byte)((!isLock) ? 0 : 1));
	}

	public void REQ_NEWBI_REWARD()
	{
		RewardNewViPresentTask rewardNewViPresentTask = new RewardNewViPresentTask();
	}

	public void REQ_RECOMMEND(string nickName)
	{
	}

	public void REQ_KIND_PLAYER(string nickName)
	{
		InsertKindPlayerTask insertKindPlayerTask = new InsertKindPlayerTask(nickName);
	}

	/// <summary>
	/// Requests the player's info and closes the recommend window in the same step, without waiting
	/// for the reply.
	/// </summary>
	public void REQ_GETMYINFO()
	{
		GetMyInfoTask getMyInfoTask = new GetMyInfoTask();
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KRecommendWindow));
	}

	public void REQ_ENTER_CHALLENGE_ROOM()
	{
		KMonoSingletonGeneratable<KRankManager>.Instance.Clear();
		EnterPvPWaitingRoomTask enterPvPWaitingRoomTask = new EnterPvPWaitingRoomTask();
	}

	public void REQ_CHALLENGE_PRESET(int preset1, int preset2)
	{
		PvPSelectPresetIndexTask pvPSelectPresetIndexTask = new PvPSelectPresetIndexTask(preset1, preset2);
	}

	public void REQ_CHALLENGE_READY()
	{
		KMonoSingletonGeneratable<KChallengeManager>.Instance.Clear();
		GetPvPMatchingListTask getPvPMatchingListTask = new GetPvPMatchingListTask();
	}

	public void REQ_PVP_BEGIN(ulong userID, int targetHeroRank)
	{
		PvPBeginBattleTask pvPBeginBattleTask = new PvPBeginBattleTask(userID, targetHeroRank);
	}

	public void REQ_PVP_END(int state, ulong userID)
	{
		PvPEndBattleTask pvPEndBattleTask = new PvPEndBattleTask(userID, state);
	}

	public void REQ_RUNE_COMBINATION(int runePage, List<int> runeIndexs)
	{
		CombinationRuneTask combinationRuneTask = new CombinationRuneTask(runePage, runeIndexs);
	}

	public void REQ_RUNEWORD_DESTROY(int runePage)
	{
	}

	public void REQ_CLEAR_LEVELDUNGEON(int dungonIndex, int count)
	{
		QuickRewardLevelDungeonTask quickRewardLevelDungeonTask = new QuickRewardLevelDungeonTask(dungonIndex, count);
	}

	public void REQ_REWARD_LEVELDUNGEON(int dungeonIdx)
	{
	}

	public void REQ_REWARD_PVP()
	{
		RewardPrevSeasonPvPTask rewardPrevSeasonPvPTask = new RewardPrevSeasonPvPTask();
	}

	public void REQ_COMBINATION_RUNE_ITEM(ulong itemID, List<int> runeIdxs)
	{
		CombinationRuneItemTask combinationRuneItemTask = new CombinationRuneItemTask(itemID, runeIdxs);
	}

	/// <summary>
	/// Works only when package 19 or package 21 is present in KPackageManager. Otherwise nothing is
	/// gathered or sent.
	/// </summary>
	public void REQ_ITEM_AUTO_EXTRACT()
	{
		if (KMonoSingletonGeneratable<KPackageManager>.Instance.GetPackageInfoByPackageIndex(19) == null && KMonoSingletonGeneratable<KPackageManager>.Instance.GetPackageInfoByPackageIndex(21) == null)
		{
			return;
		}
		List<ulong> list = new List<ulong>();
		List<ulong> list2 = new List<ulong>();
		for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count; i++)
		{
			KItem kItem = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory[i];
			// Consumables never go to decomposition. Only those whose index is in this fixed set
			// are collected for opening, and other consumables are skipped.
			if (kItem.m_type == eITEM_TYPE.CONSUMABLE)
			{
				if (kItem.m_index == 8 || kItem.m_index == 27 || kItem.m_index == 28 || kItem.m_index == 29 || kItem.m_index == 910001 || kItem.m_index == 910002 || kItem.m_index == 910003 || kItem.m_index == 910004)
				{
					list2.Add(kItem.m_ID);
				}
			}
			else
			{
				// Normal items are always decomposed. Rare, legend and set items are decomposed
				// only when their type is included in the matching ExtractRareValue,
				// ExtractLegendValue or ExtractSetValue setting. Other classes are kept.
				switch (kItem.m_class)
				{
				case eITEM_CLASS.NORMAL:
					list.Add(kItem.m_ID);
					break;
				case eITEM_CLASS.RARE:
				{
					bool flag = KUtil.IsIncludeItemType(kItem.m_type, KMonoSingletonGeneratable<KSettingManager>.Instance.ExtractRareValue);
					if (flag)
					{
						list.Add(kItem.m_ID);
					}
					break;
				}
				case eITEM_CLASS.LEGEND:
				{
					bool flag2 = KUtil.IsIncludeItemType(kItem.m_type, KMonoSingletonGeneratable<KSettingManager>.Instance.ExtractLegendValue);
					if (flag2)
					{
						list.Add(kItem.m_ID);
					}
					break;
				}
				case eITEM_CLASS.SET:
				{
					bool flag3 = KUtil.IsIncludeItemType(kItem.m_type, KMonoSingletonGeneratable<KSettingManager>.Instance.ExtractSetValue);
					if (flag3)
					{
						list.Add(kItem.m_ID);
					}
					break;
				}
				}
			}
		}
		// Each task is created only when its list is non-empty, so an inventory with nothing to
		// process makes no request.
		if (list.Count >= 1)
		{
			ItemDecompositionTask itemDecompositionTask = new ItemDecompositionTask(list);
		}
		if (list2.Count >= 1)
		{
			OpenBoxTask openBoxTask = new OpenBoxTask(list2);
		}
	}

	public void REQ_ACCUM_REWARD()
	{
		RewardAttendEventTask rewardAttendEventTask = new RewardAttendEventTask();
	}

	public void REQ_COMPLETE_TUTORIAL(uint idx)
	{
		CompleteTutorialTask completeTutorialTask = new CompleteTutorialTask(idx);
	}

	public void REQ_AGREEMENT()
	{
		// The agreement task is told whether the current account is a guest.
		ClauseCheckTask clauseCheckTask = new ClauseCheckTask(KMonoSingletonGeneratable<TalreLorDataManager>.Instance.m_isGuest);
	}

	public void REQ_EQUIP_SKIN(ulong ID)
	{
		EquipCostumeTask equipCostumeTask = new EquipCostumeTask(ID);
	}

	public void REQ_RELEASE_SKIN(ulong ID)
	{
		UnEquipCostumeTask unEquipCostumeTask = new UnEquipCostumeTask(ID);
	}

	/// <summary>
	/// Clears the cached guild list before requesting recommendations, so the reply does not mix
	/// with results from an earlier search. REQ_FIND_GUILD does the same.
	/// </summary>
	public void REQ_RECOMMEND_GUILD()
	{
		KMonoSingletonGeneratable<KGuildManager>.Instance.Clear();
		GetRecommandGuildListTask getRecommandGuildListTask = new GetRecommandGuildListTask();
	}

	public void REQ_GUILD_JOIN_REQUEST(ulong guildID)
	{
		GuildJoinWatingTask guildJoinWatingTask = new GuildJoinWatingTask(guildID);
	}

	public void REQ_GUILD_JOIN_ACCEPT(ulong userID)
	{
		GuildJoinApprovalTask guildJoinApprovalTask = new GuildJoinApprovalTask(userID);
	}

	public void REQ_GUILD_CREATE(string guildName)
	{
		CreateGuildTask createGuildTask = new CreateGuildTask(guildName);
	}

	public void REQ_GUILD_DELETE()
	{
		DeleteGuildTask deleteGuildTask = new DeleteGuildTask();
	}

	public void REQ_GUILD_LEAVE()
	{
		GuildOutUserSelfTask guildOutUserSelfTask = new GuildOutUserSelfTask();
	}

	public void REQ_GUILD_USER_KICK(ulong userID)
	{
		GuildOutUserKickTask guildOutUserKickTask = new GuildOutUserKickTask(userID);
	}

	public void REQ_UPDATE_GUILD_INTRO(string intro)
	{
		UpdateGuildDescriptionTask updateGuildDescriptionTask = new UpdateGuildDescriptionTask(intro);
	}

	public void REQ_UPDATE_GUILD_NOTICE(string noti)
	{
		UpdateGuildNoticeTask updateGuildNoticeTask = new UpdateGuildNoticeTask(noti);
	}

	public void REQ_FIND_GUILD(string name)
	{
		KMonoSingletonGeneratable<KGuildManager>.Instance.Clear();
		FindGuildByGuildNameTask findGuildByGuildNameTask = new FindGuildByGuildNameTask(name);
	}

	public void REQ_GET_GUILD_MEMBER()
	{
		GetGuildInfoTask getGuildInfoTask = new GetGuildInfoTask();
	}

	public void REQ_FACEBOOK_GOOD()
	{
		RewardFaceBookEventTask rewardFaceBookEventTask = new RewardFaceBookEventTask();
	}

	public void REQ_DONATION_ACTIONPOINT(int actionPoint)
	{
		DonationActionPointTask donationActionPointTask = new DonationActionPointTask(actionPoint);
	}

	public void REQ_ENTER_GUILD_DUNGEON(ulong dungeonId, int dungeonLv)
	{
		EnterGuildDungeonTask enterGuildDungeonTask = new EnterGuildDungeonTask(dungeonId, dungeonLv);
	}

	/// <summary>
	/// The clear result is sent as 1 for cleared and 0 otherwise.
	/// </summary>
	public void REQ_LEAVE_GUILD_DUNGEON(bool isClear)
	{
		LeaveGuildDungeonTask leaveGuildDungeonTask;
		if (isClear)
		{
			leaveGuildDungeonTask = new LeaveGuildDungeonTask(1);
		}
		else
		{
			leaveGuildDungeonTask = new LeaveGuildDungeonTask(0);
		}
	}

	public void REQ_NEW_FEATURE_TASK()
	{
		NewFeatureTask newFeatureTask = new NewFeatureTask();
	}
}
