/*
 * Application root that survives scene loads. Awake starts a bootstrap singleton and sets a
 * full-screen resolution 720 wide. Start begins anti-cheat detection, loads KConfig and then
 * initialises the other manager singletons in a fixed sequence. Each frame Update advances m_tick
 * and ticks a subset of those managers in turn, and Pause and Execute stop and restore the time
 * scale.
 */
using UnityEngine;
using System.Collections;

public class KApp : KMonoSingleton< KApp > {
	/// <summary>
	/// Frame counter raised once per Update; the MP-drain buffs compare against it so they drain at
	/// most once per frame.
	/// </summary>
	public int m_tick = 0;
	/// <summary>
	/// Scale that Execute restores; Pause sets Time.timeScale to 0 without changing this value.
	/// </summary>
	public float m_currentTimeScale = 1.0f;
	
	private string m_bundleVersion;
	private int m_bundleVesionCode;
	public string BundleVersion
	{
		get{return m_bundleVersion;}
		set{m_bundleVersion = value;}
	}
	public int BundleVersionCode
	{
		get{return m_bundleVesionCode;}
		set{m_bundleVesionCode = value;}
	}
	void Awake()
	{
		KMonoSingletonGeneratable<IGAWBootstrap>.Instance.Init();
		
		// Height keeps the screen's aspect at width 720; a 1080x1920 screen gives 1920*720/1080 =
		// 1280, and integer division drops any fraction.
		int width = 720;
		int height = (Screen.height * width)/Screen.width;
		int realwidth = width;
		
		Screen.SetResolution(realwidth, height, true);
		
		m_tick = 0;
		
		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// Callback given to the anti-cheat detector in Start; any detection quits the app.
	/// </summary>
	void OnCheatDetected()
	{
		Quit();
	}
	void Start () 
	{
		CodeStage.AntiCheat.Detectors.ObscuredCheatingDetector.StartDetection(OnCheatDetected);
		
		// KConfig must be initialised before the version code is read from it two lines below.
		KMonoSingletonGeneratable<KConfig>.Instance.Init();
		// The version shown on the title and the settings, and sent in the version check.
		BundleVersion = Application.version;
		BundleVersionCode = KMonoSingletonGeneratable<KConfig>.Instance.m_bundleVersionCode;
		KMonoSingletonGeneratable<KSettingManager>.Instance.Init();
		KMonoSingletonGeneratable<KNetwork>.Instance.Init();
		KMonoSingletonGeneratable<KCameraManager>.Instance.Init();
		KMonoSingletonGeneratable<KSoundManager>.Instance.Init();
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.Init();
		KMonoSingletonGeneratable<KGUI>.Instance.Init();
		KMonoSingletonGeneratable<KSceneManager>.Instance.Init();
		KMonoSingletonGeneratable<KActorManager>.Instance.Init();
		KMonoSingletonGeneratable<KJudgeManager>.Instance.Init();
		KMonoSingletonGeneratable<TalreLorManager>.Instance.Init();
		KMonoSingletonGeneratable<KInputSystem>.Instance.Init();
		KMonoSingletonGeneratable<KMy>.Instance.Init();
		
		KMonoSingletonGeneratable<KIndicator>.Instance.Init();
		KMonoSingletonGeneratable<KChattingManager>.Instance.Init();
		KMonoSingletonGeneratable<KShopManager>.Instance.Init();
		KMonoSingletonGeneratable<KAdsManager>.Instance.Init();
		KMonoSingletonGeneratable<KAttackManager>.Instance.Init();
		KMonoSingletonGeneratable<KMailManager>.Instance.Init();
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.Init();
		
		KMonoSingletonGeneratable<KAchievementManager>.Instance.Init();
		KMonoSingletonGeneratable<KQuestManager>.Instance.Init();
		KMonoSingletonGeneratable<KGuideSystem>.Instance.Init();
		
		KMonoSingletonGeneratable<KEventManager>.Instance.Init();
		KMonoSingletonGeneratable<KHelpSystem>.Instance.Init();
		
		KMonoSingletonGeneratable<KBillingSystem>.Instance.Init();

		KMonoSingletonGeneratable<KDebugSystem>.Instance.Init();
		
		// Started by name, so StopAllCoroutines in Quit also ends it.
		StartCoroutine("CoDAU");
	}
	
	void Update () 
	{
		++m_tick;

		KMonoSingletonGeneratable<KNetwork>.Instance.Tick();
		KMonoSingletonGeneratable<KIndicator>.Instance.Tick();
		KMonoSingletonGeneratable<KSceneManager>.Instance.Tick();
		KMonoSingletonGeneratable<KTutorialManager>.Instance.Tick();
		KMonoSingletonGeneratable<KSoundManager>.Instance.Tick();
		KMonoSingletonGeneratable<KGUI>.Instance.Tick();
		
		KMonoSingletonGeneratable<KGuideSystem>.Instance.Tick();
	}
	
	/// <summary>
	/// Opens the app's store page, then quits.
	/// </summary>
	public void AppUpdate()
	{
		Application.OpenURL("market://details?id=com.example.game");
		Quit();
	}
	
	/// <summary>
	/// Sends a request for a fixed remote image every 300 seconds for as long as the app runs; the
	/// request is neither kept nor awaited.
	/// </summary>
	IEnumerator CoDAU()
	{
		while ( true )
		{
			new WWW ("http://whos.amung.us/cwidget/YOUR_WIDGET_ID/ffffff000000.png");
			yield return new WaitForSeconds(300);
		}
	}
	
	public void Quit()
	{
		StopAllCoroutines();
		Application.Quit();
	}
	
	/// <summary>
	/// Freezes game time; Execute resumes it at m_currentTimeScale.
	/// </summary>
	public void Pause()
	{
		Time.timeScale = 0;
	}
	
	public void Execute()
	{
		Time.timeScale = m_currentTimeScale;
	}
	
	/// <summary>
	/// Debug keys that switch the UI language: Insert Korean, Home English, Delete Japanese and End
	/// Chinese.
	/// </summary>
	private void UILanguageTest()
	{
		if ( Input.GetKeyDown(KeyCode.Insert) )
		{
			KMonoSingletonGeneratable<KLanguageManager>.Instance.SetLanguage(eLanguageType.eLanguageType_KO);
		}
		if ( Input.GetKeyDown(KeyCode.Home) )
		{
			KMonoSingletonGeneratable<KLanguageManager>.Instance.SetLanguage(eLanguageType.eLanguageType_EN);
		}
		if ( Input.GetKeyDown(KeyCode.Delete) )
		{
			KMonoSingletonGeneratable<KLanguageManager>.Instance.SetLanguage(eLanguageType.eLanguageType_JP);
		}
		if ( Input.GetKeyDown(KeyCode.End) )
		{
			KMonoSingletonGeneratable<KLanguageManager>.Instance.SetLanguage(eLanguageType.eLanguageType_CH);
		}
	}
}
