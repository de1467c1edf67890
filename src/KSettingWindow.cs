/*
 * Runs an options window. Init finds each row by name, binds its switch or button, then loads the
 * toggles from KSettingManager; each change handler writes its toggle's value straight back to
 * that manager. Buttons open other windows, send a reward request, or open a community page chosen
 * by language code. The credits button starts two coroutines together: one blocks UI input, fades
 * a curtain and opens the credits window; the other polls for a tap and then runs the closing
 * sequence, which unblocks input at its end.
 */
using UnityEngine;
using System.Collections;

public class KSettingWindow : KWindow
{
	UIToggle m_tglUIVersion;
	UIToggle m_tglVisibleDamageFont;
	UIToggle m_tglSound;
	UIToggle m_tglMusic;
	
	UIButton m_btnCredit;
	UIButton m_btnCoupon;
	UIButton m_btnRecommander;
	UIButton m_btnKindeVote;
	
    UILabel m_labVersion;
	UILabel m_labID;


    UIButton m_btnLanguage;
	UILabel m_labLangDesc;
	UILabel m_labLanguage;
	UILabel m_FaceBook;
	
	GameObject m_goCoupon;
	GameObject m_goRecommander;
	
	public KSettingWindow()
	{
	}
	
	public override bool Init ()
	{
		base.Init();
		GameObject go = KUtil.FindGameObjectByName(base.gameObject, "damage");
		m_tglVisibleDamageFont = KUtil.FindComponentByName<UIToggle>(go, "switch");
		EventDelegate.Add( m_tglVisibleDamageFont.onChange, OnChangeVisibleDamageFont  );
		
		go = KUtil.FindGameObjectByName(base.gameObject, "ui_virsion");
		m_tglUIVersion = KUtil.FindComponentByName<UIToggle>(go, "switch");
		EventDelegate.Add( m_tglUIVersion.onChange, OnChangeUIVersion  );
		
		go = KUtil.FindGameObjectByName(base.gameObject, "sound");
		m_tglSound = KUtil.FindComponentByName<UIToggle>(go, "switch");
		EventDelegate.Add( m_tglSound.onChange, OnChangeSound  );
		
		go = KUtil.FindGameObjectByName(base.gameObject, "music");
		m_tglMusic = KUtil.FindComponentByName<UIToggle>(go, "switch");
		EventDelegate.Add( m_tglMusic.onChange, OnChangeMusic  );
		
		go = KUtil.FindGameObjectByName(base.gameObject, "dev");
		m_btnCredit = KUtil.FindComponentByName<UIButton>(go, "btn");
		UIEventListener.Get(m_btnCredit.gameObject).onClick = OnClickCredit;
		// The other-games row is wired here like the credits row.
		UIEventListener.Get(KUtil.FindGameObjectByName(KUtil.FindGameObjectByName(base.gameObject, "games"), "btn")).onClick = OnClickOtherGames;
		
		go = KUtil.FindGameObjectByName(base.gameObject, "coupon");
		m_btnCoupon = KUtil.FindComponentByName<UIButton>(go, "btn");
		UIEventListener.Get(m_btnCoupon.gameObject).onClick = OnClickCoupon;
		
		go = KUtil.FindGameObjectByName(base.gameObject, "recommander");
		m_btnRecommander = KUtil.FindComponentByName<UIButton>(go, "btn");
		UIEventListener.Get(m_btnRecommander.gameObject).onClick = OnClickRecommander;
		// The row object is kept so it can be made visible at the end of Init.
		m_goRecommander = go;

		go = KUtil.FindGameObjectByName(base.gameObject, "kindvote");
		m_btnKindeVote = KUtil.FindComponentByName<UIButton>(go, "btn");
		UIEventListener.Get(m_btnKindeVote.gameObject).onClick = OnClickKindeVote;
		// The label in the vote row gets text 7009 here, replacing whatever the prefab held.
		m_FaceBook = KUtil.FindComponentByName<UILabel>(go, "text");
		m_FaceBook.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7009);

		go = KUtil.FindGameObjectByName(base.gameObject, "account");
		m_labVersion= KUtil.FindComponentByName<UILabel>(go, "version");
		m_labID= KUtil.FindComponentByName<UILabel>(go, "id");

		// Each toggle starts from the stored setting, so the window reflects saved choices each
		// time Init runs.
		m_tglUIVersion.value = KMonoSingletonGeneratable<KSettingManager>.Instance.IsOldUI;
		m_tglVisibleDamageFont.value = KMonoSingletonGeneratable<KSettingManager>.Instance.VisibleDamageFont;
		m_tglSound.value = KMonoSingletonGeneratable<KSettingManager>.Instance.Sound;
		m_tglMusic.value = KMonoSingletonGeneratable<KSettingManager>.Instance.Music;
		
		// The "coupon" row is looked up again as a GameObject; both it and the recommender row are
		// made visible.
		m_goCoupon = KUtil.FindGameObjectByName(base.gameObject, "coupon");
		m_goCoupon.SetActive(true);
		m_goRecommander.SetActive(true);
		
		// The version label appends "(G)" to the bundle version.
		m_labVersion.text = KMonoSingleton<KApp>.Instance.BundleVersion + "(G)";

		ActiveLanguageBtn();

		m_labID.text = KMonoSingletonGeneratable<KSettingManager>.Instance.ID;
		return true;
	}

    /// <summary>
    /// The language row is optional: when no "language" object exists, the language fields stay
    /// null and no handler is bound.
    /// </summary>
    void ActiveLanguageBtn()
    {
        GameObject go = KUtil.FindGameObjectByName(base.gameObject, "language");

        if (go)
        {
            m_btnLanguage = KUtil.FindComponentByName<UIButton>(go, "btn_Lang");
            m_labLanguage = m_btnLanguage.GetComponentInChildren<UILabel>();
            m_labLanguage.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7011);
            m_labLangDesc = KUtil.FindComponentByName<UILabel>(go, "text_damage");
            m_labLangDesc.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7010);           
            UIEventListener.Get(m_btnLanguage.gameObject).onClick = OnClickPopUpLanguageWindow;
        }
    }
	
	public override void Release ()
	{
	}
	
	void OnChangeUIVersion()
	{
		KMonoSingletonGeneratable<KSettingManager>.Instance.IsOldUI = m_tglUIVersion.value;
	}
	
	void OnChangeVisibleDamageFont()
	{
		KMonoSingletonGeneratable<KSettingManager>.Instance.VisibleDamageFont = m_tglVisibleDamageFont.value;
	}
	
	void OnChangeSound()
	{
		KMonoSingletonGeneratable<KSettingManager>.Instance.Sound = m_tglSound.value;
	}
	
	void OnChangeMusic()
	{
		KMonoSingletonGeneratable<KSettingManager>.Instance.Music = m_tglMusic.value;
	}
	
	void OnClickOtherGames(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGames();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}
	
	void OnClickCredit(GameObject go)
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
		// Both coroutines start by name in the same frame; CoCreditInput ignores taps until the
		// credits window created by CoCredit exists.
		StartCoroutine("CoCredit");
		StartCoroutine("CoCreditInput");
	}
	
	void OnClickCoupon(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUICoupon();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}
	
	void OnClickRecommander(GameObject go)
	{
		// A nonzero m_recommanderStatus stops a second claim with message 162.
		if(KMonoSingletonGeneratable<KMy>.Instance.User.m_recommanderStatus != 0)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
			                                                         KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
			                                                         KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(162));
			return;
		}
		
		// Champion level must be at least 300; at level 299, message 161 is shown and no request
		// goes out.
		if(300 > KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
			                                                         KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
			                                                         KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(161));
			return;
		}
		
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_NEWBI_REWARD();
	}

    void OnClickPopUpLanguageWindow(GameObject go)
    {
        KMonoSingletonGeneratable<KGUI>.Instance.CreateUILanguage();
    }

    void OnClickKindeVote(GameObject go)
	{
		int language = KMonoSingletonGeneratable<KSettingManager>.Instance.Language;
		// Language codes 3 and 4 get their own community pages; every other code, including 0, 1
		// and 2, falls to the default page.
		switch(language)
		{
		case 3:
			Application.OpenURL( "https://community.example/tw" );
			break;
		case 4:
			Application.OpenURL( "https://community.example/jp" );
			break;
		default:
			Application.OpenURL( "https://community.example/us" );
			break;
		}
	}
	
	/// <summary>
	/// Music stops and input is blocked before the curtain closes, so no taps reach other widgets
	/// during the switch. After the credits window is created, three frames pass before the title
	/// music starts and the curtain opens.
	/// </summary>
	IEnumerator CoCredit()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM();
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());
		
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUICredit();
		
		yield return null;
		yield return null;
		yield return null;
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("ktitle");
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
	}
	
	IEnumerator CoCreditInput()
	{
		while(true)
		{
			// This is a raw mouse check, so the tap that opened the credits cannot close them:
			// this coroutine starts in the same frame as that click. A tap counts only once the
			// credits window is up, so one under the opening curtain cannot close it early.
			if(Input.GetMouseButtonDown(0) && KMonoSingletonGeneratable<KGUI>.Instance.IsCreatedWindow(typeof(KCreditWindow)))
			{
				StartCoroutine("CoOffCredit");
				yield break;
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Runs CoCredit's steps in reverse: the curtain closes, the credits window is popped, the
	/// tavern loop starts, the curtain opens, and only then is UI input unblocked, ending the block
	/// set in CoCredit.
	/// </summary>
	IEnumerator CoOffCredit()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM();
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain());
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KCreditWindow));
		yield return null;
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("ktavern_loop");
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain());
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
	}
}
