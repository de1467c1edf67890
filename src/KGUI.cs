/*
 * Builds and runs an NGUI interface made of two roots: a background root with its own camera and
 * skybox, and a foreground root that holds the GUI camera, the focus overlay and every window.
 * Windows are kept in two lists. Persistent main windows are added with AddWindow; popups are
 * pushed onto a stack with PushWindow, and only the top popup is left unblocked. SetBlockNotify,
 * SetBlockUIInput and the push and pop methods keep that blocking state consistent. Init must run
 * before any Create or Show method, because they all attach under the root it builds. Tick must be
 * called every frame to drain the toast queue and turn Escape into closing the top popup or asking
 * to quit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class KGUI : KMonoSingletonGeneratable<KGUI>
{
	/// <summary>
	/// One queued toast, holding a caption and a message. AddSimpleMessage creates these and
	/// TickSimpleMessage shows them in arrival order.
	/// </summary>
	class KSimpleMessage
	{
		public string m_caption;
		public string m_message;
	}

	/// <summary>
	/// Base sorting order for message boxes. Each new box adds the running m_messageBoxDepth
	/// counter, so the first box gets 1000, the next 1001, and a newer box always draws above an
	/// older one.
	/// </summary>
	private const int DEPTH_UI_EX	= 1000;
	/// <summary>
	/// Sorting order of the toast panel. It is set below DEPTH_UI_EX, so an open message box draws
	/// above a toast.
	/// </summary>
	private const int DEPTH_SIMPLE_MB_EX = 900;


	/// <summary>
	/// The single toast panel. It is reused for every queued message, and while it is active
	/// TickSimpleMessage waits instead of showing the next one.
	/// </summary>
	private GameObject m_goSimpleMsg = null;

	/// <summary>
	/// FIFO queue of toasts waiting to be shown. Index 0 is the next one out.
	/// </summary>
	private List<KSimpleMessage> m_simpleMessages = new List<KSimpleMessage>();
	private List<GameObject> m_messageBoxs = new List<GameObject>();

	/// <summary>
	/// Background root built by InitBG. It starts inactive and is only shown through SetActiveBG.
	/// </summary>
	private GameObject m_goRootBG;
	private GameObject m_goRoot;
	private GameObject m_goCamera;
	/// <summary>
	/// Camera that draws only the FOCUS layer above the UI, so content moved there by AttachFocus
	/// stays visible over the fence curtain.
	/// </summary>
	private GameObject m_goFocusCamera;
	/// <summary>
	/// Focus overlay cloned from "gui/root focus". It contains the curtain, a panel for highlighted
	/// content, and the guide text with its touch area.
	/// </summary>
	private GameObject m_goFocus;
	private GameObject m_goFocusPanel;
	private GameObject m_goGuide;
	private GameObject m_goTouch;
	private UILabel m_labGuideText;

	/// <summary>
	/// After Init this refers to the foreground UIRoot, because Init assigns it after InitBG has
	/// already set it to the background root.
	/// </summary>
	private UIRoot m_root;
	private Camera m_guiCamera;
	private Camera m_focusCamera;

	private Camera m_guiBgCamera;
	/// <summary>
	/// Second background camera that renders only a skybox. SetHeavenly swaps it with
	/// m_guiBgCamera.
	/// </summary>
	private Camera m_skyboxCamera;

	/// <summary>
	/// Full-screen curtain on the foreground root. Its alpha is faded by the CoOnScreenCurtain and
	/// CoOffScreenCurtain coroutines.
	/// </summary>
	private UITexture m_texCurtain;

	

	/// <summary>
	/// Popup stack, with the top at the last index. Only windows pushed with blockNotify true are
	/// stored here, and Escape, PopWindow and IsCreatedWindow work on this list alone.
	/// </summary>
	private List<KWindow> m_windows = new List<KWindow>();
	/// <summary>
	/// Windows added by AddWindow that stay beside the stack. SetBlockNotifyMain blocks them while
	/// any popup is open.
	/// </summary>
	private List<KWindow> m_mainWindows = new List<KWindow>();

	public GameObject RootGameObject { get { return m_goRoot; } }

	/// <summary>
	/// Each property holds the last instance its Create method built. Some Create methods also test
	/// the property for null to keep a single instance; they rely on Unity's overloaded null check,
	/// which treats a destroyed component as null.
	/// </summary>
	public KGuildDungeonResultWindow GuildDungeonResultWindow { get; set; }
	public KDungeonWindow DungeonWindow { get; set; }
	public KHolyItemWindow HolyItemWindow { get; set; }
	public KHolyWindow HolyWindow { get; set; }
	public KMBuffWindow MBuffWindow { get; set; }
	public KRuneItemMixWindow RuneItemMixWindow { get; set; }
	public KRuneItemWindow RuneItemWindow { get; set; }
	public KRuneNewWindow RuneNewWindow { get; set; }
	public KMercenaryWindow MercenaryWindow { get; set; }
	public KLanguageWindow LanguageWindow { get; set; }
    public KRuneWindow RuneWindow { get; set; }
    public KLevelDungeonWindow LevelDungeonWindow { get; set; }
    public KChallengeWindow ChallengeWindow { get; set; }
    public KChallengeReadyWindow ChallengeReadyWindow { get; set; }
	public KTowerWindow TowerWindow { get; set; }		
	public KGambleWindow GambleWindow { get; set; }
	public KGambleSelectWindow GambleSelectWindow { get; set; }
	public KGambleResultWindow GambleResultWindow { get; set; }
	public KMasteryWindow MasteryWindow { get; set; }
	public KItemWindow ItemWindow { get; set; }
    public KRefineWindow RefineWindow { get; set; }
    public KItemBoastWindow ItemBoastWindow { get; set; }
	public KLoadingWindow LoadingWindow { get; set; }
    public KLobbyWindow LobbyWindow { get; set; }
    public KCubeWindow CubeWindow { get; set; }
	public KCharacterWindow CharacterWindow { get; set; }    
    public KSkinWindow SkinWindow { get; set; }
    public KInventoryWindow InventoryWindow { get; set; }
	public KBuySlotWindow BuySlotWindow { get; set; }
	public KBuyPresetSlotWindow BuyPresetSlotWindow { get; set; }
	public KBuyRuneSlotWindow BuyRuneSlotWindow { get; set; }
	public TalreLorWindow GameWindow { get; set; }
    public KChattingWindow ChattingWindow { get; set; }
	public KNoticeWindow NoticeWindow { get; set; }
	public KGetItemWindow GetItemWindow { get; set; }
	public KSmallChattingWindow SmallChattingWindow { get; set; }
    public KQuestWindow QuestWindow { get; set; }
	public KMailWindow MailWindow { get; set; }
    public KAchieveWindow AchieveWindow { get; set; }
	public KHelpWindow HelpWindow { get; set; }
    public KPackageWindow PackageWindow { get; set; }
    public KPackageRewardWindow PackageRewardWindow { get; set; }
	public KRankWindow RankWindow { get; set; }
	public KEventWindow EventWindow { get; set; }

	public KTestWindow TestWindow { get; set; }
	public KPauseWindow PauseWindow { get; set; }

    //광고용
    public KRecommendWindow RecommendWindow { get; set; }

	//일괄 수정
	public KBatchWindow BatchWindow { get; set; }

	public KServerWindow ServerWindow { get; set; }
    public KGuildWindow GuildWindow { get; set; }
	public KGuildCreateWindow GuildCreateWindow { get; set; }	
	public KItembookTutorial ItembookTutorial { get; set; }
	public KGuildRankWindow GuildRankWindow { get; set; }
	public KGuildDungeonWindow GuildDungeonWindow { get; set; }
	public KNoticeInfoWindow NoticeInfoWindow { get; set; }

    private GameObject m_goTitle;
    public GameObject Title
    {
        get
        {
            return m_goTitle;
        }
    }

	private GameObject m_goInput;
	public GameObject Joystick
	{
		get
		{
			return m_goInput;
		}
	}

	public Camera GuiCamera
	{
		get
		{
			return m_guiCamera;
		}
	}

	/// <summary>
	/// Builds the background root first, then the foreground root scaled to a 720x1280 reference.
	/// Next come the GUI camera at depth 4, the focus camera at depth 5 (left inactive), the
	/// curtain and the focus overlay. Returns true whenever it completes.
	/// </summary>
	public bool Init()
	{
		//Background 영역
		InitBG();
		
		const int DEPTH_UI = 4;
		m_goRoot = new GameObject("ui root");
		KUtil.AttachNode(base.gameObject, m_goRoot);

		// ConstrainedOnMobiles with both fits keeps the 720x1280 reference fully on screen. On a
		// wider or taller device the extra space is added rather than the content being cropped.
		m_root = m_goRoot.AddComponent<UIRoot>();
		m_root.scalingStyle = UIRoot.Scaling.ConstrainedOnMobiles;
		m_root.fitWidth = true;
		m_root.fitHeight = true;
		m_root.manualWidth = 720;
		m_root.manualHeight = 1280;

		m_goRoot.AddComponent<UIPanel>();
		// A kinematic rigidbody with no gravity lets the root carry colliders without physics
		// moving it.
		Rigidbody rigidbody = m_goRoot.AddComponent<Rigidbody>();
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;

		m_goCamera = new GameObject("gui camera");
		// Adding NGUI's UICamera also brings in a Unity Camera, which the next line reads back.
		m_goCamera.AddComponent<UICamera>();
		m_guiCamera = m_goCamera.GetComponent<Camera>();
		// Depth-only clearing lets this camera draw over the background cameras at depth 0 without
		// wiping their image.
		m_guiCamera.clearFlags = CameraClearFlags.Depth;
		// Only objects on the "UI" layer are drawn by this camera. SetLayer at the end of Init
		// moves the whole foreground tree onto that layer.
		m_guiCamera.cullingMask = (1 << LayerMask.NameToLayer("UI"));
		m_guiCamera.orthographic = true;
		m_guiCamera.orthographicSize = 1.0f;
		m_guiCamera.nearClipPlane = -10.0f;
		m_guiCamera.farClipPlane = 10.0f;
		m_guiCamera.depth = System.Convert.ToSingle(DEPTH_UI);
		m_guiCamera.backgroundColor = KUtil.ConvertColor(34, 34, 34);	//222222
		KUtil.AttachNode(m_goRoot, m_goCamera);

		const int DEPTH_FOCUS = 5;
		m_goFocusCamera = new GameObject("focus camera");
		m_goFocusCamera.AddComponent<UICamera>();
		m_focusCamera = m_goFocusCamera.GetComponent<Camera>();
		m_focusCamera.clearFlags = CameraClearFlags.Depth;
		m_focusCamera.cullingMask = (1 << LayerMask.NameToLayer("FOCUS"));
		m_focusCamera.orthographic = true;
		m_focusCamera.orthographicSize = 1.0f;
		m_focusCamera.nearClipPlane = -10.0f;
		m_focusCamera.farClipPlane = 10.0f;
		m_focusCamera.depth = System.Convert.ToSingle(DEPTH_FOCUS);
		KUtil.AttachNode(m_goRoot, m_goFocusCamera);
		// The focus camera stays off until SetActiveFence turns it on together with the overlay.
		m_goFocusCamera.SetActive(false);


		float width = 720;
		float height = 1152;
		float realWidth = (width > Screen.width) ? width : Screen.width;
		float realHeight = (height > Screen.height) ? height : Screen.width;

		GameObject goAsset = KResourceManager.Instance.GetCloneResource("gui/root screen");
		KUtil.AttachNodeIdentity(m_goRoot, goAsset);


		//화면덮개
		m_texCurtain = KUtil.FindComponentByName<UITexture>(goAsset, "curtain");
		// The screen starts fully covered, and SetScreenCurtain(false) later fades it out.
		m_texCurtain.alpha = 1.0f;

		//블럭
		m_goFocus = KResourceManager.Instance.GetCloneResource("gui/root focus");
		m_goFocusPanel = KUtil.FindGameObjectByName(m_goFocus, "panel", true);
		m_goGuide = KUtil.FindGameObjectByName(m_goFocus, "guide", true);
		m_labGuideText = KUtil.FindComponentByName<UILabel>(m_goFocus, "msg");
		m_goTouch = KUtil.FindGameObjectByName(m_goFocus, "touch", true);
		// Tapping the guide's touch area advances the tutorial through OnClickGuideTouch.
		UIEventListener.Get(m_goTouch).onClick=OnClickGuideTouch;
		KUtil.AttachNodeIdentity(m_goRoot, m_goFocus);
		m_goFocus.SetActive(false);



		// Recursively sets the foreground tree, focus overlay included, to the UI layer. Content
		// only moves to FOCUS when AttachFocus relayers the focus panel.
		KUtil.SetLayer(m_goRoot, LayerMask.NameToLayer("UI"), true);
		// Input starts blocked, so windows stay inert until a caller runs SetBlockUIInput(false).
		SetBlockUIInput(true);

		return true;

	}


	/// <summary>
	/// Builds the background root with the same 720x1280 scaling as the foreground. Its camera sits
	/// at depth 0, clears to a skybox and draws only the UI_BG layer. The root is left inactive,
	/// and the skybox camera is created under it.
	/// </summary>
	void InitBG()
	{
		const int DEPTH_UI_BG = 0;
		m_goRootBG = new GameObject("ui root bg");
		KUtil.AttachNode(base.gameObject, m_goRootBG);
		
		m_root = m_goRootBG.AddComponent<UIRoot>();
		m_root.scalingStyle = UIRoot.Scaling.ConstrainedOnMobiles;
		m_root.fitWidth = true;
		m_root.fitHeight = true;
		m_root.manualWidth = 720;
		m_root.manualHeight = 1280;
		
		m_goRootBG.AddComponent<UIPanel>();
		Rigidbody rigidbody = m_goRootBG.AddComponent<Rigidbody>();
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		
		GameObject go = new GameObject("gui bg camera");
		go.AddComponent<UICamera>();
		m_guiBgCamera = go.GetComponent<Camera>();
		m_guiBgCamera.clearFlags = CameraClearFlags.Skybox;
		m_guiBgCamera.cullingMask = (1 << LayerMask.NameToLayer("UI_BG"));
		m_guiBgCamera.orthographic = true;
		m_guiBgCamera.orthographicSize = 1.0f;
		m_guiBgCamera.nearClipPlane = -10.0f;
		m_guiBgCamera.farClipPlane = 10.0f;
		m_guiBgCamera.depth = System.Convert.ToSingle(DEPTH_UI_BG);
		// Parenting under m_goRootBG means SetActiveBG also shows or hides this camera.
		KUtil.AttachNode(m_goRootBG, go);
		Skybox skybox =  go.AddComponent<Skybox>();
		skybox.material = Resources.Load("material/sky_001") as Material;
		
		go = KResourceManager.Instance.GetCloneResource("gui/root bg");		
		KUtil.AttachNodeIdentity(m_goRootBG, go);
		// Relayering here runs before CreateSkyboxCamera adds its camera, so that camera keeps its
		// default layer. Its culling mask is 0, so it draws no objects anyway.
		KUtil.SetLayer(m_goRootBG, LayerMask.NameToLayer("UI_BG"), true);
		m_goRootBG.SetActive(false);

		CreateSkyboxCamera();
	}


	/// <summary>
	/// Adds a perspective camera with a culling mask of 0, so it renders nothing but its skybox,
	/// using a 110-degree field of view and a KSkybox script. It starts inactive and is enabled
	/// through SetHeavenly.
	/// </summary>
	void CreateSkyboxCamera()
	{

		GameObject go = new GameObject("gui bg camera");
		go.AddComponent<UICamera>();
		m_skyboxCamera = go.GetComponent<Camera>();
		m_skyboxCamera.clearFlags = CameraClearFlags.Skybox;
		m_skyboxCamera.cullingMask = 0;
		m_skyboxCamera.fieldOfView	= 110;
		m_skyboxCamera.depth = System.Convert.ToSingle(0);
		KUtil.AttachNode(m_goRootBG, go);

		Skybox skybox =  go.AddComponent<Skybox>();
		skybox.material = Resources.Load("material/sky_001") as Material;

		KSkybox script = KUtil.AddComponet<KSkybox>(m_skyboxCamera.gameObject);
		script.speed = 1.0f;

		m_skyboxCamera.gameObject.SetActive(false);
	}


	/// <summary>
	/// Exactly one background camera is active after each call. True shows the skybox camera and
	/// false shows the flat background camera. Both only appear while SetActiveBG(true) holds their
	/// root active.
	/// </summary>
	public void SetHeavenly( bool isHeavenly )
	{

		if (isHeavenly)
		{
			m_guiBgCamera.gameObject.SetActive(false);
			m_skyboxCamera.gameObject.SetActive(true);
		}
		else
		{
			m_guiBgCamera.gameObject.SetActive(true);
			m_skyboxCamera.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Called every frame. Toasts advance first, before any input gate, so they keep cycling while
	/// Escape or UI input is blocked.
	/// </summary>
	public void Tick()
	{
		TickSimpleMessage();


		if(m_isBlockEsc)return;

		if(m_blockUIInput == false)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				// Escape is ignored while a scene change is in progress.
				if(KMonoSingletonGeneratable<KSceneManager>.Instance.IsChaging)
				{
					return;
				}

				if(0 < m_windows.Count)
				{
					// Escape acts on the top popup. Its DoClose runs first with a null sender;
					// message boxes set this to their cancel handler. The window is then popped,
					// which unblocks the next window down.
					KWindow window = m_windows[m_windows.Count-1];
					if(window.DoClose != null)
					{
						window.DoClose(null);
					}
					PopWindow();
				}
				else
				{
					// With no popup open, Escape only reacts in the lobby. It pushes an OK/Cancel
					// box whose OK quits the app. That box is itself a popup, so a second Escape
					// just closes it.
					if(KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY)
					{
						KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK_CANCEL, 
															                     KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                                                                                 KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(21),
                                                                                 (GameObject sender) =>
							                                                    {
																					KMonoSingleton<KApp>.Instance.Quit();
							                                                    },
						                                                            null);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the popup count, except that a stack of exactly two containing PauseWindow counts as
	/// 1. For example, stack [Shop, Pause] returns 1 and stack [Shop, Mail] returns 2. With three
	/// windows the pause window is counted.
	/// </summary>
	public int GetWindowCount()
	{
		if( 2 == m_windows.Count )
		{
			for( int i = 0; i < m_windows.Count; ++i )
			{
				if( PauseWindow == m_windows[i] )
				{
					return 1;
				}
			}
		}
		return m_windows.Count;
	}

	/// <summary>
	/// Shows or hides the focus overlay and its camera together. A visible curtain is black at 0.58
	/// alpha; otherwise the overlay stays active with a fully transparent curtain.
	/// </summary>
	public void SetActiveFence(bool active, bool isVisibleCurtain = true )
	{
		if(m_goFocus)
		{
			m_goFocus.SetActive(active);
            
			// Looks up the curtain inside the focus overlay on every call. This is a different
			// object from m_texCurtain, which belongs to the root screen.
			UITexture texCurtain = KUtil.FindComponentByName<UITexture>(m_goFocus, "curtain");
			if( isVisibleCurtain )
			{
				texCurtain.color = new Color(0.0f, 0.0f, 0.0f, 0.58f);
			}
			else
			{
				texCurtain.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
			}
		}

		if(m_goFocusCamera)
		{
			m_goFocusCamera.SetActive(active);
		}
	}

	/// <summary>
	/// Moves go under the focus panel and relayers that whole panel to FOCUS, so the focus camera
	/// draws it above the curtain. Switching it off and on reruns its enable handling under the new
	/// parent. Does nothing if Init has not built the focus panel.
	/// </summary>
	public void AttachFocus(GameObject go)
	{
		if(null == m_goFocusPanel)return;

		KUtil.AttachNode(m_goFocusPanel, go);
		KUtil.SetLayer(m_goFocusPanel, LayerMask.NameToLayer("FOCUS"), true);
		go.SetActive(false);
		go.SetActive(true);
	}

	/// <summary>
	/// Turning the guide on also turns on the fence with a visible curtain, and turning it off
	/// hides both.
	/// </summary>
	public void SetActiveGuide(bool active)
	{
		SetActiveFence(active);
		m_goGuide.SetActive(active);
	}

	public void SetActiveTouch(bool active)
	{
		m_goTouch.SetActive(active);
	}

	public void SetGuideText(string txt)
	{
		m_labGuideText.text = txt;
	}

	private void OnClickGuideTouch(GameObject go)
	{
		KMonoSingletonGeneratable<KTutorialManager>.Instance.NextStep();
	}

	/// <summary>
	/// Shows or hides the background root, and with it both background cameras.
	/// </summary>
	public void SetActiveBG(bool active)
	{
		m_goRootBG.SetActive(active);
	}

	/// <summary>
	/// Clones the title screen under the root, leaves it hidden, and yields one frame. Title
	/// exposes it, and RemoveTitle destroys it.
	/// </summary>
	public IEnumerator CoTitle()
	{
		m_goTitle = KResourceManager.Instance.GetCloneResource("gui/root title");		
		KUtil.AttachNodeIdentity(m_goRoot, m_goTitle);
		m_goTitle.SetActive(false);
		yield return null;
	}

	/// <summary>
	/// Clones the in-game UI and registers it as a main window, so it is blocked whenever a popup
	/// is open.
	/// </summary>
	public IEnumerator CoGame()
	{
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root game");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		GameWindow = AddWindow<TalreLorWindow>(go);

		yield return null;
	}

	/// <summary>
	/// Clones the input layer and sets its panel depth to -3, so NGUI draws it beneath panels with
	/// higher depth. Joystick exposes it.
	/// </summary>
	public IEnumerator CoInput()
	{
		m_goInput = KResourceManager.Instance.GetCloneResource("gui/root input");
		m_goInput.GetComponent<UIPanel>().depth = -3;
		KUtil.AttachNodeIdentity(m_goRoot, m_goInput);
		yield return null;
	}

	/// <summary>
	/// Touches only stacked popups and leaves main windows as they are.
	/// </summary>
	public void SetAllBlock(bool block)
	{
		for(int i=0; i<m_windows.Count; ++i)
		{
			m_windows[i].SetBlockNotify(block);
		}
	}

	bool m_isBlockEsc = false;
	/// <summary>
	/// While set, Tick ignores Escape entirely, but toasts still advance.
	/// </summary>
	public void SetBlockEsc(bool block)
	{
		m_isBlockEsc = block;
	}

	bool m_blockUIInput = false;
	/// <summary>
	/// The order matters because SetBlockNotify returns early while m_blockUIInput is true. When
	/// blocking, windows are blocked first and the flag is set afterwards. When unblocking, the
	/// flag is cleared first so that SetBlockNotify can run and release the top window, or the main
	/// windows if the stack is empty.
	/// </summary>
	public void SetBlockUIInput(bool block)
	{
		if(block)
		{
			SetBlockNotify(block);
			m_blockUIInput = block;
		}
		else
		{
			m_blockUIInput = block;
			SetBlockNotify(block);
		}
	}

	/// <summary>
	/// Blocks UI input for 0.5 seconds. Each call starts its own coroutine, so with overlapping
	/// calls the first to finish clears the block.
	/// </summary>
	public void OnInputDelay()
	{
		StartCoroutine("CoInputDelay");
	}

	IEnumerator CoInputDelay()
	{
		SetBlockUIInput(true);
		yield return new WaitForSeconds(0.5f);
		SetBlockUIInput(false);
	}

	/// <summary>
	/// Does nothing while UI input is blocked. With an empty stack the value goes straight to the
	/// main windows. Otherwise main windows and every popup are blocked, and when block is false
	/// only the top popup is then released. For a stack [A, B], SetBlockNotify(false) leaves A and
	/// the main windows blocked and B active.
	/// </summary>
	public void SetBlockNotify(bool block)
	{
		if(m_blockUIInput)return;

		//스택 윈도우가 없을 경우 리턴
		if(m_windows.Count < 1)
		{
			SetBlockNotifyMain(block);
			return;
		}

		SetBlockNotifyMain(true);
		for(int i=0; i<m_windows.Count; ++i)
		{
			m_windows[i].SetBlockNotify(true);
		}

		//스택이 생성되어 있으면 하나만 풀어준다... 스택 클라이언트에게 멀리 기대하지 않는다..
		if(block == false)
		{
			m_windows[m_windows.Count-1].SetBlockNotify(false);
		}
	}

	//트리형 구조로 만든 윈도우 컨테이너
	public T AddWindow<T>(GameObject go, bool blockNotify = true) where T : KWindow
	{
		T window = go.AddComponent<T>();
		window.Init();
		m_mainWindows.Add(window);
		window.SetBlockNotify(false);
		window.UpdateWindow();
		window.Complete();
		return window;
	}

	/// <summary>
	/// Releases and destroys the main window matching removeWin by reference. Nothing happens if it
	/// is null or not registered.
	/// </summary>
	public void RemoveWindow(KWindow removeWin)
	{
		if(null == removeWin)return;

		for(int i=0; i<m_mainWindows.Count; ++i)
		{
			KWindow window = m_mainWindows[i];;
			
			if(window == removeWin)
			{
				window.Release();
				m_mainWindows.Remove(window);
				NGUITools.Destroy(window.gameObject);
				break;
			}
		}
	}

	//메인 윈도우의 메시지를 전체적으로 모두 블락처리를 시키거나 해제시킨다.
	void SetBlockNotifyMain(bool block)
	{
		for(int i=0; i<m_mainWindows.Count; ++i)
		{
			m_mainWindows[i].SetBlockNotify(block);
			if( false == block )
			{
				m_mainWindows[i].UpdateWindow();
			}
		}
	}
	//-------------------------------

	//스택형 구조로 만든 윈도우 컨테이너
	public T PushWindow<T>(GameObject go, bool blockNotify = true) where T : KWindow
	{
		T window = go.AddComponent<T>();
		window.Init();

		if(blockNotify)
		{
			for(int i=0; i<m_windows.Count; ++i)
			{
				m_windows[i].SetBlockNotify(true);
			}
			m_windows.Add(window);


			//메인 윈도우의 메시지를 전체 블락처리를 시켜준다.
			if(m_windows.Count > 0)
			{
				SetBlockNotifyMain(true);
			}
		}

		window.UpdateWindow();
		window.Complete();

		//On 상태에서 생성시 버튼이 눌린 채로 SetblockNotify가 발생 되므로 이것을 해제시켜준다.
		UICamera.ClearNotiBlockObj();

		return window;
	}


	/// <summary>
	/// Releases and destroys the top popup. If the stack is now empty, the main windows are
	/// unblocked and refreshed, and the method returns before ClearNotiBlockObj. Otherwise the new
	/// top is unblocked and refreshed.
	/// </summary>
	public void PopWindow()
	{
		if(m_windows.Count < 1)return;

		KWindow window = m_windows[m_windows.Count-1];
		window.Release();
		m_windows.Remove(window);
		NGUITools.Destroy(window.gameObject);

		if(m_windows.Count < 1)
		{
			//팝업 윈도우가 없으면 메인 윈도우의 MsgBlock을 풀어준다
			SetBlockNotifyMain(false);
			return;
		}
		else
		{
			window = m_windows[m_windows.Count-1];
			window.SetBlockNotify(false);
			window.UpdateWindow();
		}

		//On 상태에서 생성시 버튼이 눌린 채로 SetblockNotify가 발생 되므로 이것을 해제시켜준다.
		UICamera.ClearNotiBlockObj();
	}

	/// <summary>
	/// Removes popWin wherever it sits in the stack, matched by reference. The refresh step runs
	/// even if popWin was not found, so the current top is still unblocked and updated.
	/// </summary>
	public void PopWindow(KWindow popWin)
	{
		if(null == popWin)return;

		for(int i=0; i<m_windows.Count; ++i)
		{
			KWindow window = m_windows[i];;
			
			if(window == popWin)
			{
				window.Release();
				m_windows.Remove(window);
				NGUITools.Destroy(window.gameObject);
				break;
			}
		}
		
		
		if(m_windows.Count < 1)
		{
			//팝업 윈도우가 없으면 메인 윈도우의 MsgBlock을 풀어준다
			SetBlockNotifyMain(false);
			return;
		}
		else
		{
			KWindow window = m_windows[m_windows.Count-1];
			window.SetBlockNotify(false);
			window.UpdateWindow();
		}
		//On 상태에서 생성시 버튼이 눌린 채로 SetblockNotify가 발생 되므로 이것을 해제시켜준다.
		UICamera.ClearNotiBlockObj();
	}


	/// <summary>
	/// Removes only the first window, counting from the bottom, whose runtime type equals type
	/// exactly; subclasses do not match. If two windows share the type, the upper one stays. The
	/// top or main windows are refreshed afterwards even when nothing matched.
	/// </summary>
	public void PopWindow(System.Type type)
	{
		for(int i=0; i<m_windows.Count; ++i)
		{
			KWindow window = m_windows[i];;
			
			if(window.GetType() == type)
			{
				window.Release();
				m_windows.Remove(window);
				NGUITools.Destroy(window.gameObject);
				break;
			}
		}
		
		
		if(m_windows.Count < 1)
		{
			//팝업 윈도우가 없으면 메인 윈도우의 MsgBlock을 풀어준다
			SetBlockNotifyMain(false);
			return;
		}
		else
		{
			KWindow window = m_windows[m_windows.Count-1];
			window.SetBlockNotify(false);
			window.UpdateWindow();
		}
		//On 상태에서 생성시 버튼이 눌린 채로 SetblockNotify가 발생 되므로 이것을 해제시켜준다.
		UICamera.ClearNotiBlockObj();
	}

	/// <summary>
	/// Checks only the popup stack, by exact runtime type, so main windows and windows pushed with
	/// blockNotify false are never reported.
	/// </summary>
	public bool IsCreatedWindow(System.Type type)
	{
		for(int i=0; i<m_windows.Count; ++i)
		{
			KWindow window = m_windows[i];;
			
			if(window.GetType() == type)return true;
		}
		
		return false;
	}

	GameObject m_goIndicator = null;
	UISprite m_sprIndicator = null;

	/// <summary>
	/// Creates the indicator on first use. Block state changes only when visibility actually flips,
	/// so repeated calls with the same value do not re-block. The sprite is white when isNetwork is
	/// true and red otherwise.
	/// </summary>
	public void SetActiveIndicator( bool active , bool isNetwork = true)
	{
		if(null == m_goIndicator)
		{
			m_goIndicator = KResourceManager.Instance.GetCloneResource("gui/root indicator");		
			KUtil.AttachNodeIdentity(m_goRoot, m_goIndicator);

			m_sprIndicator = KUtil.FindComponentByName<UISprite>(m_goIndicator, "img");
		}

		if( m_goIndicator.activeSelf != active )
		{
			m_goIndicator.SetActive(active);
			// Goes through SetBlockNotify, so it has no effect while SetBlockUIInput(true) is in
			// force. Hiding the indicator releases only the top popup or the main windows.
			KMonoSingletonGeneratable<KGUI>.Instance.SetBlockNotify( active );
		}

		if( isNetwork )
		{
			m_sprIndicator.color = Color.white;
		}
		else
		{
			m_sprIndicator.color = Color.red;
		}
	}

	/// <summary>
	/// Loads "gui/" plus name and pushes it as a plain KWindow, for prefabs that need no window
	/// subclass.
	/// </summary>
	public GameObject CreateWindow(string name)
	{
		string resName = KString.Format("gui/{0}", name);
		GameObject go = KResourceManager.Instance.GetCloneResource(resName);		
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KWindow>(go);
		return go;
	}

	/// <summary>
	/// The notice is a main window created once and reused on later calls. This differs from the
	/// info window below, which is pushed as a popup.
	/// </summary>
	public GameObject CreateUINotice()
	{
		if(null == NoticeWindow)
		{
			GameObject notice = KResourceManager.Instance.GetCloneResource("gui/root notice");
			KUtil.AttachNodeIdentity(m_goRoot, notice);
			NoticeWindow = AddWindow<KNoticeWindow>(notice, false);
		}

		return NoticeWindow.gameObject;
	}

	public GameObject CreateUINoticeInfoWindow()
	{
		if(null == NoticeInfoWindow)
		{
			GameObject notice = KResourceManager.Instance.GetCloneResource("gui/root notice_info");
			KUtil.AttachNodeIdentity(m_goRoot, notice);
			NoticeInfoWindow = PushWindow<KNoticeInfoWindow>(notice);
		}
		
		return NoticeInfoWindow.gameObject;
	}

	public GameObject CreateUIGetItem()
	{
		if(null == GetItemWindow)
		{
			GameObject go = KResourceManager.Instance.GetCloneResource("gui/root get_item");	
			KUtil.AttachNodeIdentity(m_goRoot, go);
			GetItemWindow = AddWindow<KGetItemWindow>(go, false);
		}
		
		return GetItemWindow.gameObject;
	}
	
	public GameObject CreateUISmallChatting()
	{
		if(null == SmallChattingWindow)
		{
			GameObject go = KResourceManager.Instance.GetCloneResource("gui/root chat_s");	
            KUtil.AttachNodeIdentity(m_goRoot, go);
			SmallChattingWindow = this.AddWindow<KSmallChattingWindow>(go, false);
		}
		
		return SmallChattingWindow.gameObject;
	}

    public GameObject CreateUIChatting()
    {
		if(null == ChattingWindow)
		{
			GameObject go = KResourceManager.Instance.GetCloneResource("gui/root chatting_new");
			KUtil.AttachNodeIdentity(m_goRoot, go);
			// Pushed with blockNotify false, so the chat window is not stacked and does not block
			// other windows. Later calls reactivate the existing instance rather than cloning a
			// new one.
			ChattingWindow = PushWindow<KChattingWindow>(go, false);
		}
		else
		{
			ChattingWindow.gameObject.SetActive(true);
		}

		return ChattingWindow.gameObject;
	}

	public GameObject CreateUIQuest()
	{	
		if(null == QuestWindow)
		{
			GameObject go = KResourceManager.Instance.GetCloneResource("gui/root quest");	       
			KUtil.AttachNodeIdentity(m_goRoot, go);
			QuestWindow = AddWindow<KQuestWindow>(go, false);
		}

		return QuestWindow.gameObject;
	}

	/// <summary>
	/// Uses the same "gui/root nickname" prefab as CreateUINickname but attaches KPidWindow
	/// instead.
	/// </summary>
	public GameObject CreateUIpid()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root nickname");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KPidWindow>(go, true);

		return go;
	}

	public GameObject CreateUICredit()
	{	
	    GameObject go = KResourceManager.Instance.GetCloneResource("gui/root credit");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KCreditWindow>(go);

		return go;
	}

	public GameObject CreateUICoupon()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root coupon");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KCouponWindow>(go);

		return go;
	}

	public GameObject CreateUIKindVote()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root kindvote_new");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KKindVoteWindow>(go);

		return go;
	}

	public GameObject CreateUIRecommend()
	{
		if(null == RecommendWindow)
		{
			GameObject go = KResourceManager.Instance.GetCloneResource("gui/root recommend");
			KUtil.AttachNodeIdentity(m_goRoot, go);
			RecommendWindow = PushWindow<KRecommendWindow>(go, true);
		}
		
		return RecommendWindow.gameObject;
	}

	public GameObject CreateUIAgreement()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root agreement");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KAgreementWindow>(go);

		return go;
	}

	public GameObject CreateUIExtractDetail()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root detail");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KExtractDetailWindow>(go);

		return go;
	}

	public GameObject CreateUIBatch()
	{
		if(null == BatchWindow)
		{
			GameObject go = KResourceManager.Instance.GetCloneResource("gui/root batch");
			KUtil.AttachNodeIdentity(m_goRoot, go);
			BatchWindow = PushWindow<KBatchWindow>(go);
		}

		return BatchWindow.gameObject;
	}

	public GameObject CreateUIChangeNick()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root change_nick");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KChangeNickWindow>(go);

		return go;
	}


    public GameObject CreateUINickname()
    {
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root nickname");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KNicknameWindow>(go);

		return go;
	}

    /// <summary>
    /// Each call adds another lobby main window and overwrites LobbyWindow with the new one.
    /// </summary>
    public GameObject CreateUILobby()
    {		
        GameObject go = KResourceManager.Instance.GetCloneResource("gui/root lobby_new");		
		KUtil.AttachNodeIdentity(m_goRoot, go);
		LobbyWindow = AddWindow<KLobbyWindow>(go);
		return go;
	}

    public GameObject CreateUIChallengeReady()
    {	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root challenge ready");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		ChallengeReadyWindow = PushWindow<KChallengeReadyWindow>(go);

        return go;
    }
	
    public GameObject CreateUIChallengeReward()
    {	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root challenge reward");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KChallengeRewardWindow>(go);

		return go;
	}

    public GameObject CreateUIChallenge()
    {	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root challenge_new");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		ChallengeWindow = PushWindow<KChallengeWindow>(go);

		return go;
    }

    public GameObject CreateUIRune()
    {	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root rune");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		RuneWindow = PushWindow<KRuneWindow>(go);

		return go;
	}

	public GameObject CreateUIRuneNew()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root rune_new");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		RuneNewWindow = PushWindow<KRuneNewWindow>(go);

		return go;
	}

	public GameObject CreateUIRuneItem()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root rune_item_Window");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		RuneItemWindow = PushWindow<KRuneItemWindow>(go);
		
		return go;
	}

	public GameObject CreateUIHolyThings()
	{
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root holy things");
		KUtil.AttachNodeIdentity (m_goRoot, go);
		HolyWindow = PushWindow<KHolyWindow> (go);

		return go;
	}

	public GameObject CreateUIMBuff()
	{
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root mbuff");
		KUtil.AttachNodeIdentity (m_goRoot, go);
		MBuffWindow = PushWindow<KMBuffWindow> (go);

		return go;
	}
	

	public GameObject CreateUIRuneItemMix()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root runemix_select");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		RuneItemMixWindow = PushWindow<KRuneItemMixWindow>(go);
		
		return go;
	}

	public GameObject CreateUIHolyItem()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root holy_item_new");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		HolyItemWindow = PushWindow<KHolyItemWindow>(go);
		
		return go;
	}

	public GameObject CreateUILevelDungeon()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root level dungeon");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		LevelDungeonWindow = PushWindow<KLevelDungeonWindow>(go);
		return go;
	}


	public GameObject CreateUIGuildDungeonResult()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root guilddungeon_result");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		GuildDungeonResultWindow = PushWindow<KGuildDungeonResultWindow>(go);
		return go;
	}

    public GameObject CreateUIDungeon()
    {	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root dungeon");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		DungeonWindow = PushWindow<KDungeonWindow>(go);

		return go;
    }

	public GameObject CreateUICube()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root cube_new");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		CubeWindow = PushWindow<KCubeWindow>(go);

		return go;
	}


	public GameObject CreateUICharacter()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root character");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		CharacterWindow = PushWindow<KCharacterWindow>(go);

		return go;
	}
		

    public GameObject CreateUISkin()
    {	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root skin");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		SkinWindow = PushWindow<KSkinWindow>(go);

		return go;
	}

	public GameObject CreateUIEvent()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root event");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		EventWindow = PushWindow<KEventWindow>(go);
		
		return go;
	}


	/// <summary>
	/// Returns null instead of a second instance while TestWindow is still set.
	/// </summary>
	public GameObject CreateUITest()
    {
		if(null != TestWindow) return null;

		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root test");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		TestWindow = PushWindow<KTestWindow>(go);

		return go;
    }

    public GameObject CreateUIPackageReward()
    {	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root package reward");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PackageRewardWindow = PushWindow<KPackageRewardWindow>(go);

		return go;
	}

    public GameObject CreateUIPackageShop()
    {	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root shop_package");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KPackageShopWindow>(go);

		return go;
	}

    public GameObject CreateUIShop()
    {
		// Returns null when a KShopWindow is already on the popup stack. This check uses the stack
		// rather than a property.
		if(IsCreatedWindow(typeof(KShopWindow))) return null;

		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root shop");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KShopWindow>(go);

        return go;
	}

	public GameObject CreateUIBan()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root ban");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KBanWindow>(go);

		return go;
	}

    public GameObject CreateUIRank()
    {
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root rank");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		RankWindow = PushWindow<KRankWindow>(go);

        return go;
    }

    public GameObject CreateUIInventory()
    {	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root inventory");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		InventoryWindow = PushWindow<KInventoryWindow>(go);

		return go;
	}

    /// <summary>
    /// The three buy-slot creators share the "gui/root buy_slot" prefab and differ only in the
    /// window class attached. Each keeps its own single instance.
    /// </summary>
    public GameObject CreateUIBuySlot()
    {
		if(null == BuySlotWindow)
		{
			GameObject go = KResourceManager.Instance.GetCloneResource("gui/root buy_slot");
			KUtil.AttachNodeIdentity(m_goRoot, go);
			BuySlotWindow = PushWindow<KBuySlotWindow>(go);
		}

		return BuySlotWindow.gameObject;
	}

    public GameObject CreateUIBuyPresetSlot()
    {
		if(null == BuyPresetSlotWindow)
		{
			GameObject go = KResourceManager.Instance.GetCloneResource("gui/root buy_slot");
			KUtil.AttachNodeIdentity(m_goRoot, go);
			BuyPresetSlotWindow = PushWindow<KBuyPresetSlotWindow>(go);
		}

		return BuyPresetSlotWindow.gameObject;
	}

	public GameObject CreateUIBuyRuneSlot()
	{
		if(null == BuyRuneSlotWindow)
		{
			GameObject go = KResourceManager.Instance.GetCloneResource("gui/root buy_slot");
			KUtil.AttachNodeIdentity(m_goRoot, go);
			BuyRuneSlotWindow = PushWindow<KBuyRuneSlotWindow>(go);
		}
		
		return BuyRuneSlotWindow.gameObject;
	}

    public GameObject CreateUITower()
    {
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root tower_new");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		TowerWindow = PushWindow<KTowerWindow>(go);

		return go;
	}

    public GameObject CreateUIMercenary()
    {	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root mercenary");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		MercenaryWindow = PushWindow<KMercenaryWindow>(go);

		return go;
	}

	public GameObject CreateUIGambleResult()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root gamble_result");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		GambleResultWindow = PushWindow<KGambleResultWindow>(go);
		
		return go;
	}

	public GameObject CreateUIGambleSelect()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root gamble_select");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		GambleSelectWindow = PushWindow<KGambleSelectWindow>(go);
		
		return go;
	}

	public GameObject CreateUIGamble()
	{
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root gamble");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		GambleWindow = PushWindow<KGambleWindow>(go);
		
		return go;
	}

    public GameObject CreateUIMastery()
    {	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root mastery");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		MasteryWindow = PushWindow<KMasteryWindow>(go);

		return go;
	}

	public GameObject CreateUIHelp()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root help");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		HelpWindow = PushWindow<KHelpWindow>(go);

		return go;
	}

	public GameObject CreateUIAccumReward()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root accum reward");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KAccumRewardWindow>(go);
		
		return go;
	}

	public GameObject CreateUILanguage()
	{
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root language");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		LanguageWindow = PushWindow<KLanguageWindow>(go);

		return go;
	}

	public GameObject CreateUIAchieve()
	{
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root achieve");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		AchieveWindow = PushWindow<KAchieveWindow>(go);

		return go;
	}

	/// <summary>
	/// Returns null while a pause window exists, so repeated pause requests stack only one.
	/// GetWindowCount treats that window specially.
	/// </summary>
	public GameObject CreateUIPause()
	{	
		if (null != PauseWindow)
			return null;
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root pause");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PauseWindow = PushWindow<KPauseWindow>(go);
		return go;
	}

	public GameObject CreateUIGames()
	{
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root games");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KOtherGameWindow>(go);

		return go;
	}
	
	public GameObject CreateUISetting()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root setting_global");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KSettingWindow>(go);

		return go;
	}

	public GameObject CreateUIMail()
	{
		if(null != MailWindow)return null;

		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root mail");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		MailWindow = PushWindow<KMailWindow>(go);

		return go;
	}

	public GameObject CreateUIWarehouse()
    {
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root warehouse");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KWarehouseWindow>(go);

		return go;
	}

    public GameObject CreateUIRefine()
    {
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root refine");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		RefineWindow = PushWindow<KRefineWindow>(go);

		return go;
	}
		
	public GameObject CreateUIItem()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root item");		
		KUtil.AttachNodeIdentity(m_goRoot, go);
		ItemWindow = PushWindow<KItemWindow>(go);

		return go;
	}

	/// <summary>
	/// Reuses the "gui/root item" prefab that CreateUIItem uses, with KItemBoastWindow attached.
	/// </summary>
	public GameObject CreateUIItemBoast()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root item");		
		KUtil.AttachNodeIdentity(m_goRoot, go);
		ItemBoastWindow = PushWindow<KItemBoastWindow>(go);
		
		return go;
	}
	
	public GameObject CreateUILoading()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root loading");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		LoadingWindow = PushWindow<KLoadingWindow>(go);

		return go;
	}

	public GameObject CreateUIServer()
	{	
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root server");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		ServerWindow = PushWindow<KServerWindow>(go);
		
		return go;
	}

    public GameObject CreateUIGuild()
    {
        GameObject go = KResourceManager.Instance.GetCloneResource("gui/root guild");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        GuildWindow = PushWindow<KGuildWindow>(go);

        return go;
    }

	public GameObject CreateUIGuildCreate()
	{
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root guild_create");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		GuildCreateWindow = PushWindow<KGuildCreateWindow>(go);

		return go;
	}
    
	public GameObject CreateUIGuildDungeon()
	{
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root guild_dungeon");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		GuildDungeonWindow = PushWindow<KGuildDungeonWindow>(go);
		
		return go;
	}

	public GameObject CreateUIGuildRank()
	{
		GameObject go = KResourceManager.Instance.GetCloneResource("gui/root guild_rank");
		KUtil.AttachNodeIdentity(m_goRoot, go);
		GuildRankWindow = PushWindow<KGuildRankWindow>(go);

		return go;
	}


	/// <summary>
	/// Clones the cube prefab through GetClone and raises its root panel depth by 5, so the
	/// tutorial copy draws above a regular cube window from the same prefab. The "pos_runeitembook"
	/// node is hidden only after PushWindow has run Init, UpdateWindow and Complete.
	/// </summary>
	public GameObject CreateTutorialCubeMix()
	{
		GameObject go = KResourceManager.Instance.GetClone("gui/root cube_new");
		go.name = "tuto_cube_mix";


		UIPanel panel = go.GetComponent<UIPanel>();
		panel.depth += 5;
		
		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KCubeMixTutorial>(go);

		
		var posRuneItem = KUtil.FindGameObjectByName(go, "pos_runeitembook", true);
		posRuneItem.SetActive(false);

		return go;
	}
    public GameObject CreateTutorialRuneItem()
    {
        GameObject go = KResourceManager.Instance.GetClone("gui/root cube_new");
        go.name = "tuto_cube_runeitem";


        UIPanel panel = go.GetComponent<UIPanel>();
        panel.depth += 5;

        KUtil.AttachNodeIdentity(m_goRoot, go);
        PushWindow<KCubeRuneItemTutorial>(go);


        var posRuneItem = KUtil.FindGameObjectByName(go, "pos_runeitembook", true);
        posRuneItem.SetActive(false);

        return go;
    }
	public GameObject CreateTutorialItembook()
	{
		GameObject go = KResourceManager.Instance.GetClone("gui/root holy things");
		go.name = "tuto_item_book";

		
		// The true argument includes inactive children, so every panel in the prefab is raised by
		// 5, not only the root.
		UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
		
		for(int i=0; i<panels.Length; ++i)
		{
			panels[i].depth += 5;
		}

		KUtil.AttachNodeIdentity(m_goRoot, go);
        ItembookTutorial = PushWindow<KItembookTutorial>(go);
		return go;
	}

	public GameObject CreateTutorialRunebook()
	{
		GameObject go = KResourceManager.Instance.GetClone("gui/root rune_new");
		go.name = "tuto_rune_book";

		
		UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
		
		for(int i=0; i<panels.Length; ++i)
		{
			panels[i].depth += 5;
		}
		

		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KRunebookTutorial>(go);
		return go;
	}

	/// <summary>
	/// Pops one window of each tutorial type. Each call also refreshes the top popup or the main
	/// windows even when no such tutorial is open.
	/// </summary>
	public void PopAllTutoWindow()
	{
		PopWindow(typeof(KRunebookTutorial));
		PopWindow(typeof(KItembookTutorial));
        PopWindow(typeof(KCubeRuneItemTutorial));
		PopWindow(typeof(KCubeMixTutorial));
	}

    public void RemoveTitle()
    {
        NGUITools.Destroy(m_goTitle);
    }

	public void RemoveInput()
	{
		NGUITools.Destroy(m_goInput);
	}

	/// <summary>
	/// Stops both fades before starting one, so an on and an off fade never adjust the alpha at the
	/// same time. The coroutines are started and stopped by name, so those names must stay in step
	/// with the method names.
	/// </summary>
	public void SetScreenCurtain(bool on)
	{
		StopCoroutine("CoOnScreenCurtain");
		StopCoroutine("CoOffScreenCurtain");

		if(on)
		{
			StartCoroutine("CoOnScreenCurtain");
		}
		else
		{
			StartCoroutine("CoOffScreenCurtain");
		}
	}

	/// <summary>
	/// Adds KTime.deltaTime each frame, so fading from 0 to 1 takes about one second. For example,
	/// 60 frames of 0.0167 reach 1.0.
	/// </summary>
	public IEnumerator CoOnScreenCurtain()
	{
		while(m_texCurtain.alpha < 1.0f)
		{
			m_texCurtain.alpha += KTime.deltaTime;
			yield return null;
		}
	}

	public IEnumerator CoOffScreenCurtain()
	{
		// Twice the speed of the fade-in, so going from 1 to 0 takes about half a second.
		const float SPEED = 2.0f;
		while(m_texCurtain.alpha > 0.0f)
		{
			m_texCurtain.alpha -= KTime.deltaTime * SPEED;
			yield return null;
		}
	}



	/// <summary>
	/// Builds a reward popup with a localized caption, an icon loaded from texture/icon/iconName, a
	/// formatted count and msg. It is pushed as a plain KWindow.
	/// </summary>
	public GameObject CreateRewardPopup(string iconName, int count, string msg)
	{
		GameObject go = KResourceManager.Instance.GetClone("gui/root reward");

		UILabel caption = KUtil.FindComponentByName<UILabel>(go, "caption");
		caption.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200);

		UITexture icon = KUtil.FindComponentByName<UITexture>(go, "icon");
		icon.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", iconName)) as Texture;
		
		UILabel countLabel = KUtil.FindComponentByName<UILabel>(go, "count");
		countLabel.text = KString.FormatSubstring("x {0:N}", ".", count);

		UILabel message = KUtil.FindComponentByName<UILabel>(go, "msg");
		message.text = msg;

		KUtil.AttachNodeIdentity(m_goRoot, go);
		PushWindow<KWindow>(go);

		return go;
	}

    /// <summary>
    /// Incremented by each message box, so sorting orders keep rising: 1000, 1001, 1002 and so on.
    /// </summary>
    int m_messageBoxDepth = 0;

    /// <summary>
    /// Same as ShowMessageBox, except it shows an item sprite named imageName and an "x count"
    /// label. For example, count 5 displays "x 5".
    /// </summary>
    public GameObject ShowMessageBoxEx(eMASSEGE_TYPE type, string caption, string message, string imageName, int count, UIEventListener.VoidDelegate DoOK, UIEventListener.VoidDelegate DoCancel = null)
    {
        GameObject go = KResourceManager.Instance.GetClone("gui/root massege");
        go.name = "MSG";
        KUtil.SetLayer(go, LayerMask.NameToLayer("UI"), true);

        UILabel lab_caption = KUtil.FindComponentByName<UILabel>(go, "caption");
        lab_caption.text = caption;

        UILabel lab_msg = KUtil.FindComponentByName<UILabel>(go, "msg");
        lab_msg.text = message;

        UIButton btn_0 = KUtil.FindComponentByName<UIButton>(go, "btn_0");
        UIButton btn_1 = KUtil.FindComponentByName<UIButton>(go, "btn_1");
        UIButton btn_2 = KUtil.FindComponentByName<UIButton>(go, "btn_2");
        UIEventListener listener;

        // Only OK and OK_CANCEL configure buttons. Any other type leaves the buttons as the prefab
        // has them and with no handlers.
        switch (type)
        {
            case eMASSEGE_TYPE.OK:
                btn_0.gameObject.SetActive(true);
                btn_1.gameObject.SetActive(false);
                btn_2.gameObject.SetActive(false);

                listener = UIEventListener.Get(btn_0.gameObject);
                // The caller's handler is added before DestroyMessageBox, so it runs while the box
                // still exists. Adding a null delegate leaves the list unchanged.
                listener.onClick += DoOK;
                listener.onClick += DestroyMessageBox;
                break;

            case eMASSEGE_TYPE.OK_CANCEL:
                btn_0.gameObject.SetActive(false);
                btn_1.gameObject.SetActive(true);
                btn_2.gameObject.SetActive(true);

                listener = UIEventListener.Get(btn_1.gameObject);
                listener.onClick += DoOK;
                listener.onClick += DestroyMessageBox;

                listener = UIEventListener.Get(btn_2.gameObject);
                listener.onClick += DoCancel;
                listener.onClick += DestroyMessageBox;
                break;

        }

        UISprite img_msg = KUtil.FindComponentByName<UISprite>(go, "msg_image");
        img_msg.spriteName = imageName;
        UILabel lab_msg_count = KUtil.FindComponentByName<UILabel>(go, "msg_count");
        lab_msg_count.text = KString.Format("x {0}", count);

        img_msg.gameObject.SetActive(true);
        lab_msg_count.gameObject.SetActive(true);

        UIPanel panel = go.GetComponent<UIPanel>();
        panel.useSortingOrder = true;
        panel.sortingOrder = DEPTH_UI_EX + m_messageBoxDepth++;


        KUtil.AttachNodeIdentity(m_goRoot, go);

        // Setting DoClose to DoCancel makes Escape in Tick behave like pressing Cancel before the
        // box is popped.
        KWindow window = PushWindow<KWindow>(go);
        if (DoCancel != null)
        {
            window.DoClose = DoCancel;
        }

        return go;
    }

    /// <summary>
    /// Clones a box named "MSG", fills its caption and text, and wires OK, or OK and Cancel, so
    /// every wired button also closes the box. The item image and count are hidden. The box is
    /// sorted above earlier boxes and pushed as a blocking popup. changeMsgColor forces white
    /// message text.
    /// </summary>
    public GameObject ShowMessageBox(eMASSEGE_TYPE type, string caption, string message, UIEventListener.VoidDelegate DoOK = null, UIEventListener.VoidDelegate DoCancel = null, bool changeMsgColor = false )
    {
		GameObject go = KResourceManager.Instance.GetClone("gui/root massege");
		// The "MSG" name is how DestroyMessageBox finds this root from a clicked button, so
		// renaming breaks closing.
		go.name = "MSG";
		KUtil.SetLayer(go, LayerMask.NameToLayer("UI"), true);




		
		UILabel lab_caption = KUtil.FindComponentByName<UILabel>(go, "caption");
		lab_caption.text = caption;

		UILabel lab_msg = KUtil.FindComponentByName<UILabel>(go, "msg");
		if( changeMsgColor )
		{
			lab_msg.color = Color.white;
		}
		lab_msg.text = message;

		UIButton btn_0 = KUtil.FindComponentByName<UIButton>(go, "btn_0");
		UIButton btn_1 = KUtil.FindComponentByName<UIButton>(go, "btn_1");
		UIButton btn_2 = KUtil.FindComponentByName<UIButton>(go, "btn_2");
		UIEventListener listener;

		switch(type)
		{
		case eMASSEGE_TYPE.OK:
			btn_0.gameObject.SetActive(true);
			btn_1.gameObject.SetActive(false);
			btn_2.gameObject.SetActive(false);

			listener = UIEventListener.Get(btn_0.gameObject);
			listener.onClick+=DoOK;
			listener.onClick+=DestroyMessageBox;
			break;
			
		case eMASSEGE_TYPE.OK_CANCEL:
			btn_0.gameObject.SetActive(false);
			btn_1.gameObject.SetActive(true);
			btn_2.gameObject.SetActive(true);

			listener = UIEventListener.Get(btn_1.gameObject);
			listener.onClick+=DoOK;
			listener.onClick+=DestroyMessageBox;

			listener = UIEventListener.Get(btn_2.gameObject);
			listener.onClick+=DoCancel;
			listener.onClick+=DestroyMessageBox;
			break;
		}

		GameObject img_msg = KUtil.FindGameObjectByName(go, "msg_image", true);
		GameObject lab_msg_count = KUtil.FindGameObjectByName(go, "msg_count", true);

		img_msg.SetActive(false);
		lab_msg_count.SetActive(false);

        UIPanel panel = go.GetComponent<UIPanel>();
        panel.useSortingOrder = true;
        panel.sortingOrder = DEPTH_UI_EX + m_messageBoxDepth++;

        KUtil.AttachNodeIdentity(m_goRoot, go);

		KWindow window = PushWindow<KWindow>(go);
		if(DoCancel != null)
		{
			window.DoClose = DoCancel;
		}

        return go;
	}

    /// <summary>
    /// Runs every tick. The next toast is shown only when none is currently active.
    /// </summary>
    void TickSimpleMessage()
    {
        //생성된 심플 메시지가 있으면 리턴한다.
        if (null != m_goSimpleMsg && m_goSimpleMsg.activeSelf == true)
        {
            return;
        }

        //생성된게 없으면 리턴한다.
        if (m_simpleMessages.Count < 1)
        {
            return;
        }

        //생성을 시켜준다.
        KSimpleMessage message = m_simpleMessages[0];
        // The entry is removed after it is shown. Because the queue only grows through
        // AddSimpleMessage, the head is the oldest message.
        ShowSimpleMessage(message.m_caption, message.m_message);
        m_simpleMessages.Remove(message);
    }


	/// <summary>
	/// Skips a message whose text is already waiting in the queue; the caption is not compared.
	/// Text that is currently on screen is not checked, so it can be queued again.
	/// </summary>
	public void AddSimpleMessage(string caption, string message)
	{
		//심플 메시지는 제외...
		for(int i=0; i<m_simpleMessages.Count; ++i)
		{
            if (m_simpleMessages[i].m_message == message)
            {
                return;
            }
		}

		KSimpleMessage sm = new KSimpleMessage();
		sm.m_caption = caption;
		sm.m_message = message;
		m_simpleMessages.Add(sm);
	}

    /// <summary>
    /// Finds an existing "SIMPLE_MSG" node under the root or clones one once, fills in the labels,
    /// activates it, and starts the fade coroutine by name.
    /// </summary>
    void ShowSimpleMessage(string caption, string message)
    {
		m_goSimpleMsg = KUtil.FindGameObjectByName(m_goRoot, "SIMPLE_MSG", true);
		if(null == m_goSimpleMsg)
		{
			m_goSimpleMsg = KResourceManager.Instance.GetClone("gui/root massege simple");
			m_goSimpleMsg.name = "SIMPLE_MSG";
			KUtil.SetLayer(m_goSimpleMsg, LayerMask.NameToLayer("UI"), true);

            UIPanel panel = m_goSimpleMsg.GetComponent<UIPanel>();
            panel.sortingOrder = DEPTH_SIMPLE_MB_EX;

            KUtil.AttachNodeIdentity(m_goRoot, m_goSimpleMsg);
		}
		
		UILabel lb_caption = KUtil.FindComponentByName<UILabel>(m_goSimpleMsg, "caption");
		lb_caption.text = caption;

		UILabel lb_msg = KUtil.FindComponentByName<UILabel>(m_goSimpleMsg, "msg");
		lb_msg.text = message;
		m_goSimpleMsg.SetActive(true);

		StartCoroutine("CoSimpleMessageBox");
	}


	/// <summary>
	/// Fades the frame in over one second using Mathf.Lerp, which clamps t to 0..1, so alpha ends
	/// at exactly 1. It then holds for two seconds, fades out over one second and waits one more
	/// before hiding the panel. Each toast therefore takes about five seconds before the next can
	/// appear.
	/// </summary>
	private IEnumerator CoSimpleMessageBox ()
	{     

		UISprite frame = KUtil.FindComponentByName<UISprite>(m_goSimpleMsg, "frame");
		frame.alpha = 0.0f;

		float g_accumTime = 0.0f;
		
		const float TWEEN_TIME = 1.0f;		// 하나의 트윈 타잉은 1초
		
		float t = 0.0f;
		while(t < 1.0f)
		{
			g_accumTime += KTime.deltaTime;
			// The elapsed time is divided by TWEEN_TIME. At 0.5 seconds t is 0.5 and alpha is 0.5;
			// once the time reaches 1.0 the loop ends.
			t = g_accumTime / TWEEN_TIME;
			
			frame.alpha = Mathf.Lerp(0.0f, 1.0f, t);
			
			yield return null;
		}

        yield return new WaitForSeconds(2.0f);

        g_accumTime = 0.0f;
		t = 0.0f;
		while(t < 1.0f)
		{
			g_accumTime += KTime.deltaTime;
			t = g_accumTime / TWEEN_TIME;
			
			frame.alpha = Mathf.Lerp(1.0f, 0.0f, t);
			yield return null;
		}

        yield return new WaitForSeconds(1.0f);

        m_goSimpleMsg.SetActive(false);
	}





    /// <summary>
    /// Runs as the last click handler on every message box button. It walks up from the clicked
    /// button to the ancestor named "MSG" and pops that box's KWindow, which unblocks the popup
    /// beneath it or the main windows.
    /// </summary>
    void DestroyMessageBox(GameObject go)
    {
        GameObject MSG = KUtil.FindParentGameObjectByName(go, "MSG");
        KWindow window = MSG.GetComponent<KWindow>();
        PopWindow(window);
    }
}
