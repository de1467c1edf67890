/*
 * Shows a chat window of tabbed channels that draws the chat manager's current messages into a
 * fixed pool of 50 reused chat cells. Init must run first: it builds the cell pool, wires the tab,
 * input, channel and ban-list controls, and picks the starting tab from the manager's chat type.
 * Each tab click, and each blocked message, changes or adds manager state and then calls
 * UpdateChatting to redraw the cells. The channel button swaps the channel-name label with a
 * channel-name input, and several handlers close that input again. Closing hides this window and
 * shows the small chat window instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KChattingWindow : KWindow
{
	/// <summary>
	/// Indexed by the integer value of eCHATTING_TYPE; m_toggles holds the UIToggle found on the
	/// tab at the same index.
	/// </summary>
	private UIButton[] m_tabs = new UIButton[3];
	private UIToggle[] m_toggles = new UIToggle[3];
	private KUIInput m_chattingInput;
	private UIButton m_btnChannel;
	private KUIInput m_channelInput;
	private UILabel m_labChannelName;
	private UIButton m_btnBanList;

	/// <summary>
	/// Reused cells in display order; UpdateChatting puts the newest message in the last cell.
	/// </summary>
	private KCellChat[] m_cellChats = new KCellChat[MAX_CHAT_COUNT];

	private GameObject m_goMain;
	private UIGrid m_grid;
	private UIScrollView m_scrollView;

	private const int MAX_CHAT_COUNT = 50;

	public KChattingWindow()
		: base()
	{ }

	#region Public Method
	public override bool Init()
	{
		base.Init();

		m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
		m_scrollView = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");

		// Clears whatever the grid already holds, so it contains exactly the cloned cells that
		// follow.
		NGUITools.DestroyChildren(m_grid.transform);
		for (int i = 0; i < MAX_CHAT_COUNT; ++i)
		{
			GameObject goWork = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_chat");

			m_cellChats[i] = goWork.AddComponent<KCellChat>();
			m_cellChats[i].Init();

			// Putting a drag-scroll component on each cell's button lets drags that start on a
			// cell still scroll the list.
			UIDragScrollView dragScrollView = m_cellChats[i].m_btn.gameObject.AddComponent<UIDragScrollView>();
			dragScrollView.scrollView = m_scrollView;

			KUtil.AttachNodeIdentity(m_grid.gameObject, goWork);
		}

		m_grid.Reposition();
		m_scrollView.ResetPosition();
		m_grid.repositionNow = true;

		m_goMain = KUtil.FindGameObjectByName(gameObject, "board", true);
		// Each tab is renamed to its enum name so that OnClickTab can turn the clicked object's
		// name back into a chat type with Enum.Parse.
		for (eCHATTING_TYPE type = eCHATTING_TYPE.CHANNEL; type < eCHATTING_TYPE.COUNT; ++type)
		{
			int index = (int)type;
			m_tabs[index] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("tab{0}", index + 1));
			UIEventListener.Get(m_tabs[index].gameObject).onClick = OnClickTab;
			m_tabs[index].name = type.ToString();

			m_toggles[index] = m_tabs[index].GetComponent<UIToggle>();
		}
		m_chattingInput = KUtil.FindComponentByName<KUIInput>(gameObject, "chat_input");
		m_chattingInput.label.maxLineCount = 1;

		EventDelegate eventDelegate = new EventDelegate(OnSubmitChatting);
		m_chattingInput.onSubmit.Add(eventDelegate);
		m_chattingInput.DoSelect = OnSelectChatting;

		m_btnChannel = KUtil.FindComponentByName<UIButton>(gameObject, "btn_channel");
		UIEventListener.Get(m_btnChannel.gameObject).onClick = OnClickChannel;

		m_channelInput = KUtil.FindComponentByName<KUIInput>(gameObject, "channel_input");
		m_channelInput.label.maxLineCount = 1;

		EventDelegate eventDelegate2 = new EventDelegate(OnSubmitChannel);
		m_channelInput.onSubmit.Add(eventDelegate2);
		m_channelInput.DoSelect = OnSelectChannel;

		m_labChannelName = KUtil.FindComponentByName<UILabel>(gameObject, "channel_name");
		m_labChannelName.text = KMonoSingletonGeneratable<KChattingManager>.Instance.ChannelName;

		int chattingType = (int)KMonoSingletonGeneratable<KChattingManager>.Instance.ChattingType;

		// Only the tab whose index equals the manager's current chat type starts checked.
		for (int i = 0; i < m_toggles.Length; ++i)
		{
			if (i == chattingType)
			{
				m_toggles[i].startsActive = true;
			}
			else
			{
				m_toggles[i].startsActive = false;
			}
		}

		m_goMain.SetActive(true);

		m_btnBanList = KUtil.FindComponentByName<UIButton>(gameObject, "btn_banlist");
		UIEventListener.Get(m_btnBanList.gameObject).onClick = OnClickBan;

		UpdateChatting();
		InitGlobal();
		return true;
	}

	public void SetOnlyChannemName(string name)
	{
		m_labChannelName.gameObject.SetActive(true);

		m_labChannelName.text = name;

	}

	public void SetChannelName(string name)
	{
		m_labChannelName.gameObject.SetActive(true);

		m_labChannelName.text = name;
	}

	/// <summary>
	/// Walks the messages from newest to oldest and fills cells from the last one backward,
	/// stopping when the pool is full. For example, 3 messages go into cells 47 to 49 and cells 0
	/// to 46 are hidden. With 60 messages the newest 50 fill every cell, and restIndex is negative,
	/// so nothing is hidden.
	/// </summary>
	public void UpdateChatting()
	{
		List<KChatMessage> messages = KMonoSingletonGeneratable<KChattingManager>.Instance.GetCurrentChattingMessages();
		int index = MAX_CHAT_COUNT - 1;
		for (int i = messages.Count - 1; i >= 0; --i)
		{
			KChatMessage msg = messages[i];
			m_cellChats[index].SetMsg(msg);
			index--;
			if (index < 0)
			{
				break;
			}
		}
		int restIndex = MAX_CHAT_COUNT - messages.Count;
		for (int i = 0; i < restIndex; i++)
		{
			m_cellChats[i].SetVisible(false);
		}
	}

	public void OnEnable()
	{
		// m_grid is still null until Init has run, so nothing can be laid out before then.
		if (null == m_grid)
		{
			return;
		}

		m_grid.Reposition();
		m_scrollView.ResetPosition();
		m_grid.repositionNow = true;
	}

	#endregion

	#region Event Handler
	private void OnClickBan(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIBan();
	}

	/// <summary>
	/// Losing focus on the channel input closes it and shows the label again.
	/// </summary>
	private void OnSelectChannel(bool isSelected)
	{
		if (!isSelected)
		{
			CheckChannelInput();
		}
	}

	/// <summary>
	/// Focusing the chat input closes any open channel input.
	/// </summary>
	private void OnSelectChatting(bool isSelected)
	{
		if (isSelected)
		{
			CheckChannelInput();
		}
	}

	private void OnSubmitChatting()
	{
		// Symbols are stripped before both the emptiness check and the slang check, so input made
		// only of symbols sends nothing.
		string chatText = NGUIText.StripSymbols(m_chattingInput.value);

		if (string.IsNullOrEmpty(chatText))
		{
			return;
		}

		bool isSlang = KMonoSingletonGeneratable<KDataManager>.Instance.IsSlangChat(chatText);
		// Blocked text is never sent. A local "System" message is added to the current chat type
		// instead, and the cells are redrawn so that it shows at once.
		if (isSlang)
		{
			KMonoSingletonGeneratable<KChattingManager>.Instance.AddChatMessage(
				KMonoSingletonGeneratable<KChattingManager>.Instance.ChattingType,
				0,
				"System",
				KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(1),
				KChattingManager.GetLocalTimeStamp(),
				null,
				0
				);

			UpdateChatting();

			m_chattingInput.value = string.Empty;
			m_chattingInput.isSelected = false;

			return;
		}

		// The guild tab sends with the first argument 1, and every other tab sends with 0.
		if (KMonoSingletonGeneratable<KChattingManager>.Instance.ChattingType == eCHATTING_TYPE.GUILD)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_CHAT_MESSAGE(1, KMonoSingletonGeneratable<KMy>.Instance.GetNickName(), chatText);
		}
		else
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_CHAT_MESSAGE(0, KMonoSingletonGeneratable<KMy>.Instance.GetNickName(), chatText);
		}

		m_chattingInput.value = string.Empty;
		m_chattingInput.isSelected = false;
	}

	private void OnSubmitChannel()
	{
		string channelName = NGUIText.StripSymbols(m_channelInput.value);

		// Empty input cancels the edit and shows the current label again.
		if (string.IsNullOrEmpty(channelName))
		{
			m_labChannelName.gameObject.SetActive(true);
			m_channelInput.gameObject.SetActive(false);
			return;
		}

		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_CHANNEL(channelName);

		// The label stays hidden after a request. SetChannelName or SetOnlyChannemName shows it
		// again with a new name.
		m_channelInput.value = string.Empty;
		m_channelInput.isSelected = false;
		m_channelInput.gameObject.SetActive(false);
	}

	private void CheckChannelInput()
	{
		if (m_channelInput.gameObject.activeSelf)
		{
			m_labChannelName.gameObject.SetActive(true);
			m_channelInput.gameObject.SetActive(false);
		}
	}

	private void ToggleChannelInput()
	{
		if (m_channelInput.gameObject.activeSelf)
		{
			m_labChannelName.gameObject.SetActive(true);
			m_channelInput.gameObject.SetActive(false);
		}
		else
		{
			m_labChannelName.gameObject.SetActive(false);
			m_channelInput.gameObject.SetActive(true);
		}
	}

	private void OnClickTab(GameObject go)
	{
		CheckChannelInput();
		KMonoSingletonGeneratable<KChattingManager>.Instance.ChattingType = (eCHATTING_TYPE)Enum.Parse(typeof(eCHATTING_TYPE), go.name);
		UpdateChatting();
	}

	private void OnClickChannel(GameObject go)
	{
		ToggleChannelInput();
	}

	private void OnClickShowItem(GameObject go)
	{
		CheckChannelInput();

		// The clicked object's name must be a numeric unique ID, because int.Parse throws on
		// anything else. Messages that are missing, or that have no item, are ignored.
		int uniqueID = int.Parse(go.name);
		KChatMessage chatMessage = KMonoSingletonGeneratable<KChattingManager>.Instance.GetChatMessageByUniqueID(uniqueID);
		if (chatMessage == null)
			return;
		if (chatMessage.m_item == null)
			return;

		KItem item = KUtil.W2ItemToKItem(chatMessage.m_item);

		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItemBoast();
		KMonoSingletonGeneratable<KGUI>.Instance.ItemBoastWindow.VisibleItem(item);
	}

	public override void OnClickClose(GameObject go)
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0001");

		// Closing does not destroy this window. It only swaps its visibility with the small chat
		// window.
		KMonoSingletonGeneratable<KGUI>.Instance.SmallChattingWindow.gameObject.SetActive(true);
		KMonoSingletonGeneratable<KGUI>.Instance.ChattingWindow.gameObject.SetActive(false);
	}
	#endregion

	#region Private Method
	private void InitGlobal()
	{
		//중국어, 일본어일때
		if (KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 1 ||
			KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 4)
		{
			//채널 작대기로 하기
			UILabel channelLabel = KUtil.FindComponentByName<UILabel>(m_btnChannel.gameObject, "label");
			// For the two language indices checked above, a maxLineCount of 0 lets NGUI wrap the
			// channel label over unlimited lines inside an 80 by 80 box.
			channelLabel.maxLineCount = 0;
			channelLabel.width = 80;
			channelLabel.height = 80;

			channelLabel = KUtil.FindComponentByName<UILabel>(m_channelInput.gameObject, "label");
			channelLabel.maxLineCount = 0;
		}
	}
	#endregion

}
