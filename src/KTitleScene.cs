/*
 * Drives the title screen as a small state machine, from the studio logo through data loading and
 * platform sign-in to connecting to the front server. OnEnter finds the title UI pieces by name,
 * wires their buttons and requests the CI state. Each Tick, ChangeUpdate commits any pending state
 * and swaps in the enter, update and exit delegates; handlers here are named after the state plus
 * ENTER, UPDATE or EXIT. Sign-in runs as a chain of one-shot callbacks, each unsubscribing itself
 * and then requesting the next state. A successful chain fills the player id on KMy and KConfig
 * and moves to WAITING or LOGIN.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using PelveVio;
using SA.Android.Manifest;

public class KTitleScene : KScene
{
	private GameObject m_goStudio;
	private GameObject m_goTitle;
	private GameObject m_goTouch;
	private GameObject m_goLogin;
	private GameObject m_goGuestLogin;
	private GameObject m_goBtnGoogle;
	private GameObject m_goCafe;
	
	private UILabel m_labTitleMsg;
	private UIGrid m_grid;
	private UIScrollView m_scrollView;
	private SkeletonAnimation m_spine;

	/// <summary>
	/// The state whose delegates are installed. It changes only inside ChangeUpdate.
	/// </summary>
	private eTITLE_STATE m_currentState;
	/// <summary>
	/// The state requested by SetNextSate and committed on the next Tick. If several requests
	/// arrive before that Tick, the last one wins.
	/// </summary>
	private eTITLE_STATE m_nextState = eTITLE_STATE.NONE;
	
	/// <summary>
	/// These start as DoNothing so Tick can invoke them before any state has been entered.
	/// </summary>
	public Action DoFsmEnter = DoNothing;
	public Action DoFsmUpdate = DoNothing;
	public Action DoFsmExit = DoNothing;
	
	public UITexture m_TitleImage;
	public UITexture m_TitleBGImage;
	
	private GameObject m_goPermission;
	private GameObject m_gobtnPermission;
	public UITexture m_permissionBGImage;
	
	public override System.Collections.IEnumerator OnEnter()
	{
		// The title UI must exist before any of the name lookups below can find their children.
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoTitle());

		KMonoSingletonGeneratable<KGUI>.Instance.Title.SetActive(true);
		
		m_goStudio = KUtil.FindGameObjectByName(KMonoSingletonGeneratable<KGUI>.Instance.Title, "STUDIO", true);
		m_goTitle = KUtil.FindGameObjectByName(KMonoSingletonGeneratable<KGUI>.Instance.Title, "TITLE", true);
		m_goCafe = KUtil.FindGameObjectByName(KMonoSingletonGeneratable<KGUI>.Instance.Title, "CAFE", true);

		m_labTitleMsg = KUtil.FindComponentByName<UILabel>(KMonoSingletonGeneratable<KGUI>.Instance.Title, "title_msg");
		m_labTitleMsg.text = string.Empty;

		m_grid = KUtil.FindComponentByName<UIGrid>(KMonoSingletonGeneratable<KGUI>.Instance.Title, "grid");
		m_scrollView = KUtil.FindComponentByName<UIScrollView>(KMonoSingletonGeneratable<KGUI>.Instance.Title, "scroll view");

		GameObject goBtnLogin = KUtil.FindGameObjectByName(m_goTitle, "btn_login", true);
		UIEventListener.Get(goBtnLogin).onClick = OnClickLogin;
		
		m_goBtnGoogle = KUtil.FindGameObjectByName(m_goTitle, "btn_account", true);
		UIEventListener.Get(m_goBtnGoogle).onClick = OnClickLoginGoolgle;
		// The account button stays hidden until WAITING_ENTER shows it.
		m_goBtnGoogle.SetActive(false);

		m_spine = KUtil.FindComponentByName<SkeletonAnimation>(m_goTitle, "title_spine");

		m_goTouch = KUtil.FindGameObjectByName(m_goTitle, "touch", true);

		m_goLogin = KUtil.FindGameObjectByName(m_goTitle, "login", true);

		GameObject go = KUtil.FindGameObjectByName(m_goLogin, "gamecenter_login", true);
		UIEventListener.Get(go).onClick = OnClickGameCenterLogin;

		m_goGuestLogin = KUtil.FindGameObjectByName(m_goLogin, "guest_login", true);
		UIEventListener.Get(m_goGuestLogin).onClick = OnClickGuestLogin;
		
		m_goPermission = KUtil.FindGameObjectByName(KMonoSingletonGeneratable<KGUI>.Instance.Title, "PERMISSION", true);
		m_gobtnPermission = KUtil.FindGameObjectByName(m_goPermission, "btn_permission", true);
		// This handler is added with += so that OnClickPermission can remove it with -= after the
		// first press.
		UIEventListener.Get(m_gobtnPermission).onClick += OnClickPermission;
		
		// Guest login is offered only when the setting says no Game Center link exists.
		if (KMonoSingletonGeneratable<KSettingManager>.Instance.IsLinkGameCenter)
		{
			m_goGuestLogin.SetActive(false);
		}
		else
		{
			m_goGuestLogin.SetActive(true);
		}

		// Every panel starts hidden, and CoCI reveals the studio and title panels in turn.
		m_goStudio.SetActive(false);
		m_goTitle.SetActive(false);
		m_goCafe.SetActive(false);
		m_goTouch.SetActive(false);
		m_goLogin.SetActive(false);
		m_goPermission.SetActive(false);

		KVersion version = KUtil.FindComponentByName<KVersion>(KMonoSingletonGeneratable<KGUI>.Instance.Title, "version");
		version.UpdateVersion();

		m_labTitleMsg.gameObject.SetActive(false);

		ChangeTitleImage();
		ChangePermissionBgImage();

		// This takes effect on the next Tick, when ChangeUpdate runs CI_ENTER.
		SetNextSate(eTITLE_STATE.CI);
	}

	public void OnClickPermission(GameObject go)
	{
		// Unhooking the click means further presses send no more requests. After a denial, the box
		// in OnHandleActionPermissionsGetAccount quits the app.
		UIEventListener.Get(m_gobtnPermission).onClick -= OnClickPermission;
		PermissionsManager.ActionPermissionsRequestCompleted += OnHandleActionPermissionsGetAccount;  
		SA.Common.Pattern.Singleton<PermissionsManager>.Instance.RequestPermissions(AN_Permission.GET_ACCOUNTS);
	}

	public void ChangePermissionBgImage()
	{
		// Language 4 picks the JP texture, 3 picks TW, and any other value picks EN.
		m_permissionBGImage = KUtil.FindComponentByName<UITexture>(m_goPermission, "bg");

		string strServerType = "texture/permission/Permission_KR";

		switch (KMonoSingletonGeneratable<KSettingManager>.Instance.Language)
		{
		case 4:
			strServerType = KString.Format("texture/permission/Permission_JP");
			break;
		case 3:
			strServerType = KString.Format("texture/permission/Permission_TW");
			break;
		default:
			strServerType = KString.Format("texture/permission/Permission_EN");
			break;
		}
		
		m_permissionBGImage.mainTexture = Resources.Load<Texture>(strServerType); 
	}

	public void ChangeTitleImage()
	{
		m_TitleImage = KUtil.FindComponentByName<UITexture>(KMonoSingletonGeneratable<KGUI>.Instance.Title, "img");

		// The value 100 is replaced by the global language code, and the result is stored back
		// into the setting. Both this texture choice and CoLoadData's SetLanguage then read the
		// replaced value.
		if (KMonoSingletonGeneratable<KSettingManager>.Instance.Language == 100)
		{
			KMonoSingletonGeneratable<KSettingManager>.Instance.Language = KMonoSingletonGeneratable<TalreLorDataManager>.Instance.GetGlobalLanguageCode();
		}

		string strServerType = KString.Format("texture/title/en");

		switch (KMonoSingletonGeneratable<KSettingManager>.Instance.Language)
		{
		case 4:
			strServerType = KString.Format("texture/title/jp");
			break;
		case 3:
			strServerType = KString.Format("texture/title/tw");
			break;
		default:
			strServerType = KString.Format("texture/title/en");
			break;
		}
		
		m_TitleImage.mainTexture = Resources.Load<Texture>(strServerType); 
	}
	
	public override void Tick()
	{
		// Committing a pending state before the update call means a state requested last frame
		// gets its enter and first update on the same Tick.
		ChangeUpdate();

		DoFsmUpdate();
	}

	public override System.Collections.IEnumerator OnExit()
	{
		// The BGM is stopped with an argument of 2.0f while the curtain closes.
		KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM(2.0f);

		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());
		
		// Clearing the label here makes later SetTitleMsg calls stop CoConnectMsg instead of
		// writing text.
		m_goStudio = null;
		m_goTitle = null;
		m_goTouch = null;
		m_goLogin = null;
		m_goBtnGoogle = null;
		m_goCafe = null;

		m_labTitleMsg = null;

		m_grid = null;
		m_scrollView = null;
		m_spine = null;

		KMonoSingletonGeneratable<KGUI>.Instance.RemoveTitle();
		
		yield return null;
	}
	
	static void DoNothing()
	{
	}		

	public void SetNextSate(eTITLE_STATE state)
	{
		// A request for the state already current is dropped. A different request that is still
		// pending stays in place.
		if(m_currentState == state)
		{
			return;
		}
		
		m_nextState = state;
	}
	
	void ChangeUpdate()
	{
		if (m_nextState == m_currentState)
		{
			return;
		}
		
		// The current state is updated before DoFsmExit runs, but the delegates have not been
		// swapped yet, so it is still the old state's exit that runs.
		m_currentState = m_nextState;
		
		DoFsmExit();
		
		// Each delegate is built from a tag and the new state, with DoNothing passed as the third
		// argument.
		DoFsmEnter = Ktl.ConfigureDelegate< Action, KTitleScene, eTITLE_STATE >("ENTER", this, DoNothing, m_currentState);
		DoFsmUpdate = Ktl.ConfigureDelegate< Action, KTitleScene, eTITLE_STATE >("UPDATE", this, DoNothing, m_currentState);
		DoFsmExit = Ktl.ConfigureDelegate< Action, KTitleScene, eTITLE_STATE >("EXIT", this, DoNothing, m_currentState);
		
		DoFsmEnter();
	}
	
	void OnClickGameCenterLogin(GameObject go)
	{
		// Both login-select buttons respond only while the selection panel's state is current.
		if( m_currentState != eTITLE_STATE.IOS_LOGINSELECT ) return;

		m_goLogin.SetActive(false);
		
		// AUTHBYGUEST_ENTER then runs GoogleLogin.
		SetNextSate( eTITLE_STATE.AUTHBYGUEST );
	}

	void OnClickGuestLogin(GameObject go)
	{
		if( m_currentState != eTITLE_STATE.IOS_LOGINSELECT ) return;		
		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL,
		                                                     KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(246),
		                                                     (GameObject sender)=>{
			// Guest players use the device's unique identifier as their PID. m_isGuest = 1 later
			// makes CoEnterWorldMsg show the guest text.
			KMonoSingletonGeneratable<KMy>.Instance.User.m_PID = SystemInfo.deviceUniqueIdentifier;
			KMonoSingletonGeneratable<KConfig>.Instance.m_PID = SystemInfo.deviceUniqueIdentifier;
			m_goLogin.SetActive(false);
			
			KMonoSingletonGeneratable<TalreLorDataManager>.Instance.m_isGuest = 1;
			
			SetNextSate( eTITLE_STATE.LOGIN );
		}
		                                                     );
	}
	
	void OnClickLogin(GameObject go)
	{
		if( m_currentState != eTITLE_STATE.WAITING ) return;
		SetNextSate( eTITLE_STATE.LOGIN );
	}

	void OnClickLoginGoolgle( GameObject go )
	{
		// Clearing the account triggers OnActionPlayerDisconnected, which connects again. The
		// reconnect's token then overwrites the PID, and because WAITING is already current, its
		// request for WAITING is dropped.
		GoogleDisconnect();
    }

	public void SetTitleMsg(string msg)
	{
		// Once OnExit has cleared the label, any running connect animation stops itself through
		// this call.
		if (null == m_labTitleMsg)
		{
			StopCoroutine("CoConnectMsg");
			return;
		}

		m_labTitleMsg.text = msg;
	}
	
	protected virtual void CI_ENTER()
	{
		StartCoroutine(CoCI());
	}
	
	protected virtual void CI_UPDATE()
	{ 
	}
	
	protected virtual void CI_EXIT()
	{ 
		
	}
	
	IEnumerator CoCI()
	{
	    // Waiting three frames before the studio logo is shown.
	    for (int i = 0; i < 3; i++)
	    {
	        yield return null;
	    }
		// Sequence: the logo shows behind the curtain, the curtain opens, one second passes, then
		// the curtain closes while the logo is swapped for the title, and the curtain opens again.
		m_goStudio.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
		yield return new WaitForSeconds(1.0f);
		
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());
		m_goStudio.SetActive(false);
		m_goTitle.SetActive(true);
		yield return StartCoroutine(KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
		
		SetNextSate( eTITLE_STATE.LOAD_DATA );
	}

	protected virtual void AUTHBYGUEST_ENTER()
	{ 
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("AUTHBYGUEST");

		GoogleLogin();
	}
	
	protected virtual void AUTHBYGUEST_UPDATE()
	{ 
	}
	
	protected virtual void AUTHBYGUEST_EXIT()
	{ 
	}	

	void OnPlayerSignatureRetrieveResult(GK_PlayerSignatureResult result) 
	{
		// The handler removes itself, so each signature request is handled exactly once.
		GameCenterManager.OnPlayerSignatureRetrieveResult -= OnPlayerSignatureRetrieveResult;
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("OnPlayerSignatureRetrieveResult");

		if (result.IsSucceeded)
		{
			KMonoSingletonGeneratable<KMy>.Instance.User.m_PID = GameCenterManager.Player.Id;
			KMonoSingletonGeneratable<KConfig>.Instance.m_PID = GameCenterManager.Player.Id;

			KMonoSingletonGeneratable<KMy>.Instance.User.m_publicKeyUrl = result.PublicKeyUrl;
			// The signature and salt are appended to the user's lists rather than assigned.
			KMonoSingletonGeneratable<KMy>.Instance.User.m_signature.AddRange(result.Signature);
			KMonoSingletonGeneratable<KMy>.Instance.User.m_salt.AddRange(result.Salt);
			KMonoSingletonGeneratable<KMy>.Instance.User.m_timestamp = (ulong)result.Timestamp;

			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("PublicKeyUrl: " + result.PublicKeyUrl);
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("Signature length: " + (result.Signature != null ? result.Signature.Length : 0));
			// BitConverter.ToString renders the salt as dash-separated hex pairs.
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("Salt: " + BitConverter.ToString(result.Salt));
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("Timestamp: " + result.Timestamp);
			
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("Alias: " + GameCenterManager.Player.Alias);

			SetNextSate( eTITLE_STATE.LOGIN);
		}
		else
		{
			// On failure only the error is logged, and the state stays where it was.
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("Error code: = {0}", result.Error.Code));
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("Error message: = {0}", result.Error.Message));
		}
	}

	void OnAuthFinished(SA.Common.Models.Result res) 
	{
		GameCenterManager.OnAuthFinished -= OnAuthFinished;
		
		if (res.IsSucceeded)
		{
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(KString.Format("OnAuthFinished Succeess!! ID = {0}, Alias = {1}", GameCenterManager.Player.Id, GameCenterManager.Player.Alias));
			// On success the handler subscribes to the signature result, which
			// OnPlayerSignatureRetrieveResult consumes before moving to LOGIN.
			GameCenterManager.RetrievePlayerSignature();
			GameCenterManager.OnPlayerSignatureRetrieveResult += OnPlayerSignatureRetrieveResult;
		}
		else
		{
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("Game Center Init Fail");
		}
	}
	
	void GameCenterLogin()
	{
		GameCenterManager.OnAuthFinished += OnAuthFinished;
		// The handler is subscribed before Init so the auth result has a listener.
		GameCenterManager.Init();

		SetTitleMsg("GameCenter Initialize");
	}
	
	void OnRequestPermission()
	{
		// The permission panel appears only if GET_ACCOUNTS is still missing. Its button starts
		// the actual request.
		bool isGranted = PermissionsManager.IsPermissionGranted (AN_Permission.GET_ACCOUNTS); 

		if (!isGranted)
		{
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("OnRequestPermission");
			m_goPermission.SetActive(true);
		}
	}
	
	private void OpenRequest()
	{
		StartCoroutine("CoOpenPermission");
	}
	
	IEnumerator CoOpenPermission()
	{
		// Four frame waits run before the permission check and panel are shown.
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		
		OnRequestPermission();
	}
	
	void OnHandleActionPermissionsGetAccount(AN_GrantPermissionsResult res) 
	{
		PermissionsManager.ActionPermissionsRequestCompleted -= OnHandleActionPermissionsGetAccount;  
		// If granted, the panel closes and the Google connection starts. If denied, the only
		// choice is a box whose OK quits the app.
		if(res.RequestedPermissionsState[AN_Permission.GET_ACCOUNTS] == AN_PermissionState.PERMISSION_GRANTED) 
		{
			m_goPermission.SetActive(false);
			GoogleConnect();
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("GoogleConnect");
		} 
        else 
        {
	        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
		                                                     KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(116),
		                                                     (GameObject sender)=>{
			KMonoSingleton<KApp>.Instance.Quit();
		}
		                                                     );
		}
	}
	
	void GoogleLogin()
	{
		// Connect directly when GET_ACCOUNTS is already granted. Otherwise show the permission
		// panel first, and the grant result then calls GoogleConnect.
		bool isGranted = PermissionsManager.IsPermissionGranted (AN_Permission.GET_ACCOUNTS); 

		if (!isGranted)
		{
			OpenRequest();
		} 
        else
        {
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("GoogleLogin");
			GoogleConnect();
		}
	}
	
	void GoogleDisconnect()
	{
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("Disconnect");
		GooglePlayConnection.ActionPlayerDisconnected += OnActionPlayerDisconnected;
		SA.Common.Pattern.Singleton<GooglePlusAPI>.Instance.ClearDefaultAccount();
	}

	void OnActionPlayerDisconnected() 
	{
		GooglePlayConnection.ActionPlayerDisconnected -= OnActionPlayerDisconnected;
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("GPConnectionState.STATE_DISCONNECTED");
		GoogleConnect();
	}
	
	void GoogleConnect()
	{
		// The handler is subscribed per attempt and removes itself on the first result, so retries
		// do not stack listeners.
		GooglePlayConnection.ActionConnectionResultReceived += OnActionConnectionResultReceived;   		
        SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();
        KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("Google Connect");

    }

	void OnActionAvailableDeviceAccountsLoaded(List<string> accounts) 
	{
		GoogleConnect();
	}
	
	void OnActionConnectionResultReceived(GooglePlayConnectionResult result) 
	{
		// A success loads the OAuth token, which OnActionOAuthTokenLoaded stores as the PID. Each
		// failure code gets its own message box.
		GooglePlayConnection.ActionConnectionResultReceived -= OnActionConnectionResultReceived;
		
		if(result.IsSuccess)
		{
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("Success!! ActionConnectionResultReceived");
			
			GooglePlayManager.ActionOAuthTokenLoaded += OnActionOAuthTokenLoaded; 			
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.LoadToken();
		} 
        else
        {
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("Faile!! ActionConnectionResultReceived");
            switch (result.code)
            {
                case GP_ConnectionResultCode.SIGN_IN_REQUIRED:
			        // This box has no callback, so confirming it starts no retry from here.
			        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
				                                                     KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(118)
				                                                     );
				    break;
				case GP_ConnectionResultCode.SERVICE_VERSION_UPDATE_REQUIRED:
					// Confirming this box opens the Play Games store page and then quits the app.
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, 
					                                                     KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(121), 
					                                                     (GameObject sender)=>{
						Application.OpenURL("market://details?id=com.google.android.play.games");
						KMonoSingleton<KApp>.Instance.Quit();
					}
					                                                     );
					break;
				case GP_ConnectionResultCode.DEVELOPER_ERROR:
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, 
					                                                     KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(119), result.code),
					                                                     (GameObject sender)=>{
						// The retry goes through GoogleLogin, so the permission is checked again
						// before connecting.
						GoogleLogin();
					}
					                                                     );
					break;
				default:
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, 
					                                                     KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(119), result.code),
					                                                     (GameObject sender)=>{
						GoogleLogin();
					}
					                                                     );
					break;
                
            }
		}
	}

	void OnActionOAuthTokenLoaded(string token) 
	{
		GooglePlayManager.ActionOAuthTokenLoaded -= OnActionOAuthTokenLoaded;
		
		// The PID is read from the manager's loadedAuthToken, not from the token argument.
		KMonoSingletonGeneratable<KMy>.Instance.User.m_PID = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.loadedAuthToken;
		KMonoSingletonGeneratable<KConfig>.Instance.m_PID = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.loadedAuthToken;
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("PID loaded");

		// From WAITING, tapping btn_login moves on to LOGIN.
		SetNextSate( eTITLE_STATE.WAITING );
	}
	
	protected virtual void LOAD_DATA_ENTER()
	{
		// The advertising id is stored whenever the callback fires, whatever state is current by
		// then.
		Application.RequestAdvertisingIdentifierAsync((string advertisingId, bool trackingEnabled, string error) =>
		{
			KMonoSingletonGeneratable<KMy>.Instance.User.m_ADID = advertisingId;
		});
		
		// The check avoids restarting the title BGM when it is already playing.
		if (KMonoSingletonGeneratable<KSoundManager>.Instance.IsPlayBGM("ktitle") == false)
		{
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("ktitle");
		}

		StartCoroutine(CoLoadData());	

		SetTitleMsg("Load Data");
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("LOAD_DATA");
	}
	
	protected virtual void LOAD_DATA_UPDATE()
	{ 
	}
	
	protected virtual void LOAD_DATA_EXIT()
	{ 
		SetTitleMsg(string.Empty);
	}

	IEnumerator CoLoadData()
	{
		// The data load finishes before the language, ban list and billing steps below, which come
		// after it.
		yield return StartCoroutine(KMonoSingletonGeneratable<KDataManager>.Instance.Load());
        KMonoSingletonGeneratable<KLanguageManager>.Instance.SetLanguage(KMonoSingletonGeneratable<KSettingManager>.Instance.Language);
		KMonoSingletonGeneratable<KIOSystem>.Instance.InitBanList();
        KMonoSingletonGeneratable<KBillingSystem>.Instance.Connnect();

        // Authentication starts only after all loading steps above have completed.
        SetNextSate(eTITLE_STATE.AUTHBYGUEST);
	}

	protected virtual void IOS_LOGINSELECT_ENTER()
	{ 
		m_goLogin.SetActive(true);
	}
	
	protected virtual void IOS_LOGINSELECT_UPDATE()
	{ 
	}
	
	protected virtual void IOS_LOGINSELECT_EXIT()
	{ 
	}

	protected virtual void LANGUAGE_ENTER()
	{
		int langID = KMonoSingletonGeneratable<KSettingManager>.Instance.Language;
		// Creates an UpdateLanguageCodeTask from the current language setting.
		UpdateLanguageCodeTask task = new UpdateLanguageCodeTask(langID); 
	}

	protected virtual void WAITING_ENTER()
	{
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("WAITING");
		m_goTouch.SetActive(true);

		m_goBtnGoogle.SetActive(true);
		// GetComponentInChildren can return null, and the Unity object check skips the refresh in
		// that case.
		KUILabel uiLabel = m_goBtnGoogle.GetComponentInChildren<KUILabel>();

		if (uiLabel)
		{
			uiLabel.UpdateLanguage();
		}
	}
	
	protected virtual void WAITING_UPDATE()
	{
	}
	
	protected virtual void WAITING_EXIT()
	{
	}
	
	IEnumerator CoWaitCafe()
	{
		// The cafe panel appears five seconds after this coroutine starts, and its button is wired
		// only then.
		yield return new WaitForSeconds(5.0f);
		
		m_goCafe.SetActive(true);
		
		GameObject goBtn = KUtil.FindGameObjectByName(m_goCafe, "btn_cafe", true);
		UIEventListener.Get(goBtn).onClick = OnClickVisitCafe;
	}
	
	void OnClickVisitCafe(GameObject go)
	{
		Application.OpenURL("http://cafe.example/titlegame");
		
		// The cafe panel hides again after the link has been opened.
		OffWaitCafe();
	}
	
	public void OffWaitCafe()
	{
		m_goCafe.SetActive(false);
	}
	
	protected virtual void LOGIN_ENTER()
	{
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg("LOGIN");
		
		m_goTouch.SetActive(false);
		m_goBtnGoogle.SetActive(false);

		m_goLogin.SetActive(false);

		KMonoSingletonGeneratable<KNetwork>.Instance.ConnectFrontServer();

		// The coroutine is started by name so that StopConnectMsg and SetTitleMsg can stop it by
		// name.
		StartCoroutine("CoConnectMsg");
	}
	
	protected virtual void LOGIN_EXIT()
	{
	}

	/// <summary>
	/// This clears the text and ends the animation started in LOGIN_ENTER.
	/// </summary>
	public void StopConnectMsg()
	{
		SetTitleMsg(string.Empty);
		StopCoroutine("CoConnectMsg");
	}
	
	IEnumerator CoConnectMsg()
	{
		int pointCount = 0;

		SetTitleMsg( "Connect" );

		float time = 0.0f;

		while (true)
		{
			time += KTime.deltaTime;

			// Each second past the first advances the dot count. The remainder is kept by
			// subtracting 1.0f instead of resetting to zero.
			if (time > 1.0f)
			{
				pointCount++;

				switch (pointCount)
				{
					case 0:
						SetTitleMsg( "Connect" );
						break;
					case 1:
						SetTitleMsg( "Connect." );
						break;
					case 2: 	
						SetTitleMsg( "Connect.." );
						break;
					case 3:	
						SetTitleMsg( "Connect..." );
						// Resetting to -1 makes the next increment land on 0, so the cycle runs
						// "Connect", "Connect.", "Connect..", "Connect..." and then starts over.
						pointCount = -1;
						break;
				}

				time -= 1.0f;
			}
			
			yield return null;
		}
	}

	public void StartEnterWorldMsg()
	{
		// The coroutine is started by name so StopEnterWorldMsg can end it.
		StartCoroutine("CoEnterWorldMsg");
	}

	public void StopEnterWorldMsg()
	{
		SetTitleMsg(string.Empty);
		StopCoroutine("CoEnterWorldMsg");
	}
	
	IEnumerator CoEnterWorldMsg()
	{
		int pointCount = 0;

		string msg = string.Empty;

		// The m_isGuest flag set by guest login picks the guest wording.
		if (KMonoSingletonGeneratable<TalreLorDataManager>.Instance.m_isGuest == 1)
		{
			msg = "Guest Enter World";
		}
		else
		{
			msg = "Enter World";
		}
		
		SetTitleMsg(msg);

		float time = 0.0f;
		
		while (true)
		{
			time += KTime.deltaTime;
			
			if (time > 1.0f)
			{
				pointCount++;
				
				switch (pointCount)
				{
				case 0:
					SetTitleMsg( KString.Format("{0}", msg) );
					break;
				case 1:
					SetTitleMsg( KString.Format("{0}.", msg) );
					break;
				case 2: 	
					SetTitleMsg( KString.Format("{0}..", msg) );
					break;
				case 3:	
					SetTitleMsg( KString.Format("{0}...", msg) );
					// The same -1 reset as in CoConnectMsg gives a four-step cycle of zero to
					// three dots on the chosen text.
					pointCount = -1;
					break;
				}
				
				time -= 1.0f;
			}
			
			yield return null;
		}
	}

	protected virtual void NICKNAME_ENTER()
	{
		// Entering this state has KGUI create the nickname UI.
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUINickname();
	}
}
