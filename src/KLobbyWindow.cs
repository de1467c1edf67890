/*
 * Drives the main lobby screen: it binds buttons and labels from the window's object tree, fills
 * them from the player state singletons, and routes clicks to other windows or to network
 * requests. Init must run first. It wires the buttons shared by both layouts and keeps references
 * to two alternative bottom panels. Each UpdateWindow call then shows one panel according to the
 * settings flag and re-binds that panel's buttons through SetUIEvent. It then refreshes currency,
 * profile, secret-dungeon and notification markers. The click handlers mostly check a
 * content-unlock flag, show a message box when it fails, and otherwise open a window or send a
 * request.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Lobby window that owns no game state of its own; every value it shows is read on demand from
/// shared singletons such as KMy, KDataManager and the various managers.
/// </summary>
public class KLobbyWindow : KWindow
{
	/// <summary>
	/// Highlight marker under the tower button, shown while the tower floor and tower reward floor
	/// differ. It is re-bound from the active panel on every SetUIEvent call.
	/// </summary>
	private GameObject m_goTowerRewardNew;

	private GameObject m_goCharacterNew;

	private GameObject m_goBagNew;

	private GameObject m_goMercenaryNew;

	private GameObject m_goCollectNew;

	/// <summary>
	/// Root of the old bottom layout, found under "anchor bottom". SetUIVirsion shows exactly one
	/// of this and m_goNewContents at a time.
	/// </summary>
	private GameObject m_goOldContents;

	/// <summary>
	/// Root of the new bottom layout, found under "anchor bottom_new". InitGlobal also resizes the
	/// labels inside it for some languages.
	/// </summary>
	private GameObject m_goNewContents;

	/// <summary>
	/// The buttons from here down to m_btnRune, plus the secret-dungeon and floor labels, are not
	/// set in Init. SetUIEvent assigns them from whichever bottom panel is active, so they are null
	/// until the first UpdateWindow call.
	/// </summary>
	private UIButton m_btnCube;

	private UIButton m_btnCharacter;

	private UIButton m_btnGamble;

	private UIButton m_btnShop;

	private UIButton m_btnPackageShop;

	private UIButton m_btnChallenge;

	private UIButton m_btnNewDungeon;

	private UIButton m_btnBattle;

	private UIButton m_btnPortal;

	private UIButton m_btnTower;

	private UIButton m_btnSecretDungeon;

	private UIButton m_btnRune;

	private UILabel m_labSecretDungeonName;

	private UILabel m_labSecretDungeonEndTime;

	private UIButton m_btnAccumReward;

	private UIButton m_btnEvent;

	private UIButton m_btnPackageReward;

	private UIButton m_btnSkin;

	private UIButton m_btnCafe;

	private UIButton m_btnGuild;

	private UILabel m_labFloorNumber;

	private UIButton m_btnChangeNick;

	private UIButton m_btnHelp;

	private UIButton m_btnRank;

	private UIButton m_btnAchieve;

	private UIButton m_btnMail;

	private UIButton m_btnTool;

	private UILabel m_labMailCount;

	private GameObject m_goMailCountFrame;

	private UILabel m_labGold;

	private UILabel m_labCash;

	private UILabel m_labPoint;

	private UILabel m_labHonor;

	private UITexture m_texPicture;

	private UILabel m_labLevel;

	private UILabel m_labNickName;

	private UISlider m_expGauge;

	private UILabel m_labExp;

	/// <summary>
	/// Binds the parts of the window that exist outside the two swappable bottom panels. It must
	/// complete before UpdateWindow, which dereferences these fields. Each lookup passes the whole
	/// window root, so a name that appears more than once returns whatever match KUtil finds.
	/// Returns true once all lookups are done; a missing child would surface as an exception on the
	/// following line rather than as a false result.
	/// </summary>
	public override bool Init()
	{
		base.Init();
		m_goOldContents = KUtil.FindGameObjectByName(base.gameObject, "anchor bottom", true);
		m_goNewContents = KUtil.FindGameObjectByName(base.gameObject, "anchor bottom_new", true);
		// The same local variable is reused for four buttons (bag, mercenary, collect, buff). The
		// "new" marker of each is looked up under that button before the variable is overwritten.
		GameObject gameObject = KUtil.FindGameObjectByName(base.gameObject, "btn_bag", true);
		m_goBagNew = KUtil.FindGameObjectByName(gameObject.gameObject, "new", true);
		UIEventListener.Get(gameObject).onClick = OnClickBag;
		gameObject = KUtil.FindGameObjectByName(base.gameObject, "btn_mercenary", true);
		m_goMercenaryNew = KUtil.FindGameObjectByName(gameObject.gameObject, "new", true);
		UIEventListener.Get(gameObject).onClick = OnClickMercenary;
		gameObject = KUtil.FindGameObjectByName(base.gameObject, "btn_collect", true);
		m_goCollectNew = KUtil.FindGameObjectByName(gameObject.gameObject, "new", true);
		UIEventListener.Get(gameObject).onClick = OnClickHolyThings;
		// The collect marker starts hidden, and UpdateWindow later shows it only when KMy reports
		// a newly registered item book entry.
		m_goCollectNew.SetActive(false);
		gameObject = KUtil.FindGameObjectByName(base.gameObject, "btn_mbuff", true);
		UIEventListener.Get(gameObject).onClick = OnClickMBuff;
		m_btnAccumReward = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_accum_reward");
		m_btnEvent = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_event");
		m_btnPackageReward = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_package_reward");
		m_btnSkin = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_skin");
		m_btnGuild = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_guild");
		// These handlers are assigned with "=" rather than added. Init therefore replaces any
		// listener already on these buttons, and calling Init twice leaves exactly one handler per
		// button.
		UIEventListener.Get(m_btnAccumReward.gameObject).onClick = OnClickAccumReward;
		UIEventListener.Get(m_btnEvent.gameObject).onClick = OnClickEvent;
		UIEventListener.Get(m_btnPackageReward.gameObject).onClick = OnClickPackageReward;
		UIEventListener.Get(m_btnSkin.gameObject).onClick = OnClickSkin;
		UIEventListener.Get(m_btnGuild.gameObject).onClick = OnClickGuild;
		m_btnChangeNick = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_nick");
		m_btnHelp = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_help");
		m_btnCafe = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_cafe");
		m_btnTool = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_tool");
		m_btnRank = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_rank");
		m_btnAchieve = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_achieve");
		m_btnMail = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_mail");
		UIEventListener.Get(m_btnChangeNick.gameObject).onClick = OnClickChangeNick;
		UIEventListener.Get(m_btnHelp.gameObject).onClick = OnClickHelp;
		UIEventListener.Get(m_btnCafe.gameObject).onClick = OnClickCafe;
		UIEventListener.Get(m_btnRank.gameObject).onClick = OnClickRank;
		UIEventListener.Get(m_btnAchieve.gameObject).onClick = OnClickAchieve;
		UIEventListener.Get(m_btnMail.gameObject).onClick = OnClickMail;
		UIEventListener.Get(m_btnTool.gameObject).onClick = OnClickTool;
		// The mail count frame and label live under the mail button. UpdateWindow and
		// UpdateMailCount show the frame only for a positive count.
		m_goMailCountFrame = KUtil.FindGameObjectByName(m_btnMail.gameObject, "mail", true);
		m_labMailCount = KUtil.FindComponentByName<UILabel>(m_btnMail.gameObject, "mail_count");
		m_labGold = KUtil.FindComponentByName<UILabel>(base.gameObject, "gold_count");
		m_labCash = KUtil.FindComponentByName<UILabel>(base.gameObject, "cash_count");
		m_labPoint = KUtil.FindComponentByName<UILabel>(base.gameObject, "mpoint_count");
		m_labHonor = KUtil.FindComponentByName<UILabel>(base.gameObject, "honor_count");
		m_texPicture = KUtil.FindComponentByName<UITexture>(base.gameObject, "picture");
		m_labLevel = KUtil.FindComponentByName<UILabel>(base.gameObject, "my_level");
		m_labNickName = KUtil.FindComponentByName<UILabel>(base.gameObject, "nickname");
		m_expGauge = KUtil.FindComponentByName<UISlider>(base.gameObject, "my_exp");
		m_labExp = KUtil.FindComponentByName<UILabel>(base.gameObject, "exp_text");
		// The event button is hidden whenever TalreLorDataManager reports the iOS inspection
		// server, and shown otherwise. The check runs once here, so it is not re-evaluated on
		// later updates.
		if (KMonoSingletonGeneratable<TalreLorDataManager>.Instance.IsInspectIosServer())
		{
			m_btnEvent.gameObject.SetActive(false);
		}
		else
		{
			m_btnEvent.gameObject.SetActive(true);
		}
		// InitGlobal runs after all lookups so that m_goNewContents is already assigned when it
		// scans that panel's labels.
		InitGlobal();
		return true;
	}

	/// <summary>
	/// Binds the version-specific buttons and labels under the given panel root and attaches their
	/// click handlers. It runs on every UpdateWindow, so the fields always point at the panel
	/// currently shown. For example, toggling the settings flag from new to old re-points
	/// m_btnTower and the others at the "anchor bottom" copies.
	/// </summary>
	private void SetUIEvent(GameObject go)
	{
		m_btnCube = KUtil.FindComponentByName<UIButton>(go, "btn_cube");
		m_btnRune = KUtil.FindComponentByName<UIButton>(go, "btn_rune");
		m_btnPackageShop = KUtil.FindComponentByName<UIButton>(go, "btn_point_shop");
		m_btnNewDungeon = KUtil.FindComponentByName<UIButton>(go, "btn_lvdungeon");
		m_btnSecretDungeon = KUtil.FindComponentByName<UIButton>(go, "btn_lair");
		m_btnPortal = KUtil.FindComponentByName<UIButton>(go, "btn_portal");
		m_btnCharacter = KUtil.FindComponentByName<UIButton>(go, "btn_character");
		m_btnGamble = KUtil.FindComponentByName<UIButton>(go, "btn_gamble");
		m_btnShop = KUtil.FindComponentByName<UIButton>(go, "btn_shop");
		m_btnChallenge = KUtil.FindComponentByName<UIButton>(go, "btn_challenge");
		m_btnTower = KUtil.FindComponentByName<UIButton>(go, "btn_tower");
		m_btnBattle = KUtil.FindComponentByName<UIButton>(go, "btn_battle");
		m_goCharacterNew = KUtil.FindGameObjectByName(m_btnCharacter.gameObject, "new", true);
		m_goTowerRewardNew = KUtil.FindGameObjectByName(m_btnTower.gameObject, "new", true);
		// The character marker is hidden on every bind, and nothing in this class shows it again.
		m_goCharacterNew.SetActive(false);
		m_labSecretDungeonName = KUtil.FindComponentByName<UILabel>(m_btnSecretDungeon.gameObject, "world_name");
		m_labSecretDungeonEndTime = KUtil.FindComponentByName<UILabel>(m_btnSecretDungeon.gameObject, "endTime");
		m_labFloorNumber = KUtil.FindComponentByName<UILabel>(m_btnPortal.gameObject, "floor_number");
		// The portal button is only visible when the player has a nonzero portal floor. For
		// example, a stored floor of 12 shows the button with the text "Lv 12"; a floor of 0 hides
		// it.
		if ((int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_portalFloor != 0)
		{
			m_btnPortal.gameObject.SetActive(true);
			m_labFloorNumber.text = KString.Format("Lv {0}", KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_portalFloor);
		}
		else
		{
			m_btnPortal.gameObject.SetActive(false);
		}
		// The name and end-time labels are reset to the default state here. UpdateWindow then
		// calls UpdateSecretDungeonName right after, which fills them in when a secret-dungeon
		// world exists.
		m_labSecretDungeonName.text = KString.Format("[ffffff]{0}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(91));
		m_labSecretDungeonEndTime.text = string.Empty;
		// Each handler is first removed and then added. Because SetUIEvent runs on every
		// UpdateWindow, adding alone would stack one more copy per refresh, and a single click
		// would open the target several times. Delegate.Remove matches by target and method, so
		// the new delegate instance removes the earlier one.
		UIEventListener.Get(m_btnCube.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(m_btnCube.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickCube));
		UIEventListener.Get(m_btnCube.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(UIEventListener.Get(m_btnCube.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickCube));
		UIEventListener.Get(m_btnRune.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(m_btnRune.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickRune));
		UIEventListener.Get(m_btnRune.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(UIEventListener.Get(m_btnRune.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickRune));
		UIEventListener.Get(m_btnPackageShop.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(m_btnPackageShop.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickPackageShop));
		UIEventListener.Get(m_btnPackageShop.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(UIEventListener.Get(m_btnPackageShop.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickPackageShop));
		UIEventListener.Get(m_btnNewDungeon.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(m_btnNewDungeon.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickLevelDungeon));
		UIEventListener.Get(m_btnNewDungeon.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(UIEventListener.Get(m_btnNewDungeon.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickLevelDungeon));
		UIEventListener.Get(m_btnSecretDungeon.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(m_btnSecretDungeon.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickSecretDungeon));
		UIEventListener.Get(m_btnSecretDungeon.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(UIEventListener.Get(m_btnSecretDungeon.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickSecretDungeon));
		UIEventListener.Get(m_btnPortal.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(m_btnPortal.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickPortal));
		UIEventListener.Get(m_btnPortal.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(UIEventListener.Get(m_btnPortal.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickPortal));
		UIEventListener.Get(m_btnCharacter.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(m_btnCharacter.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickCharacter));
		UIEventListener.Get(m_btnCharacter.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(UIEventListener.Get(m_btnCharacter.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickCharacter));
		UIEventListener.Get(m_btnGamble.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(m_btnGamble.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickGamble));
		UIEventListener.Get(m_btnGamble.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(UIEventListener.Get(m_btnGamble.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickGamble));
		UIEventListener.Get(m_btnShop.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(m_btnShop.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickShop));
		UIEventListener.Get(m_btnShop.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(UIEventListener.Get(m_btnShop.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickShop));
		UIEventListener.Get(m_btnChallenge.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(m_btnChallenge.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickChallenge));
		UIEventListener.Get(m_btnChallenge.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(UIEventListener.Get(m_btnChallenge.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickChallenge));
		UIEventListener.Get(m_btnTower.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(m_btnTower.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickTower));
		UIEventListener.Get(m_btnTower.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(UIEventListener.Get(m_btnTower.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickTower));
		UIEventListener.Get(m_btnBattle.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(m_btnBattle.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickBattle));
		UIEventListener.Get(m_btnBattle.gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(UIEventListener.Get(m_btnBattle.gameObject).onClick, new UIEventListener.VoidDelegate(OnClickBattle));
	}

	/// <summary>
	/// Shows one bottom panel, hides the other, and re-binds the buttons from the panel now
	/// visible. The argument comes from the settings manager's IsOldUI flag; true selects "anchor
	/// bottom".
	/// </summary>
	private void SetUIVirsion(bool old)
	{
		if (old)
		{
			m_goOldContents.SetActive(true);
			m_goNewContents.SetActive(false);
			SetUIEvent(m_goOldContents);
			return;
		}
		m_goOldContents.SetActive(false);
		m_goNewContents.SetActive(true);
		SetUIEvent(m_goNewContents);
	}

	/// <summary>
	/// Full refresh of the lobby. The panel switch comes first because the later steps, such as
	/// UpdateSecretDungeonName, write to labels that SetUIEvent has just re-bound.
	/// </summary>
	public override void UpdateWindow()
	{
		SetUIVirsion(KMonoSingletonGeneratable<KSettingManager>.Instance.IsOldUI);
		UpdateGoods();
		UpdateUserInfo();
		UpdateSecretDungeonName();
		// The "new" children of the achievement, package reward and event buttons are looked up
		// again on each refresh rather than cached, and each is toggled from its manager's flag.
		GameObject gameObject = KUtil.FindGameObjectByName(m_btnAchieve.gameObject, "new", true);
		if (KMonoSingletonGeneratable<KAchievementManager>.Instance.IsCompleteAchievement())
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
		GameObject gameObject2 = KUtil.FindGameObjectByName(m_btnPackageReward.gameObject, "new", true);
		if (KMonoSingletonGeneratable<KPackageManager>.Instance.IsNewRewardPackage())
		{
			gameObject2.SetActive(true);
		}
		else
		{
			gameObject2.SetActive(false);
		}
		GameObject gameObject3 = KUtil.FindGameObjectByName(m_btnEvent.gameObject, "new", true);
		if (KMonoSingletonGeneratable<KEventManager>.Instance.IsNewRewardEvent())
		{
			gameObject3.SetActive(true);
		}
		else
		{
			gameObject3.SetActive(false);
		}
		int mailCount = KMonoSingletonGeneratable<KMailManager>.Instance.GetMailCount();
		if (mailCount > 0)
		{
			m_goMailCountFrame.SetActive(true);
			m_labMailCount.text = mailCount.ToString();
		}
		else
		{
			m_goMailCountFrame.SetActive(false);
		}
		// The bag marker is driven only by the inventory being non-empty, so any item at all, for
		// example a count of 1, lights it.
		if (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count > 0)
		{
			m_goBagNew.SetActive(true);
		}
		else
		{
			m_goBagNew.SetActive(false);
		}
		// The mercenary marker is always hidden here regardless of state.
		m_goMercenaryNew.SetActive(false);
		if (KMonoSingletonGeneratable<KMy>.Instance.IsNewRegisterItembook())
		{
			m_goCollectNew.SetActive(true);
		}
		else
		{
			m_goCollectNew.SetActive(false);
		}
		// Any difference between the current tower floor and the reward floor shows the marker.
		// For example, floor 8 with reward floor 5 shows it, and floor 8 with reward floor 8 hides
		// it.
		if ((int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerFloor != (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerRewardFloor)
		{
			m_goTowerRewardNew.SetActive(true);
		}
		else
		{
			m_goTowerRewardNew.SetActive(false);
		}
	}

	/// <summary>
	/// Lets callers outside this class update the mail badge from a known count without a full
	/// UpdateWindow. It uses the same rule: a count of 0 or less hides the frame.
	/// </summary>
	public void UpdateMailCount(int count)
	{
		if (count > 0)
		{
			m_goMailCountFrame.SetActive(true);
			m_labMailCount.text = count.ToString();
		}
		else
		{
			m_goMailCountFrame.SetActive(false);
		}
	}

	/// <summary>
	/// Writes the four currencies from KMy.User using the standard "N" numeric format, which adds
	/// group separators and a decimal part. That result passes through KString.FormatSubstring with
	/// "." as its second argument.
	/// </summary>
	public void UpdateGoods()
	{
		m_labGold.text = KString.FormatSubstring("{0:N}", ".", KMonoSingletonGeneratable<KMy>.Instance.User.m_gold);
		m_labCash.text = KString.FormatSubstring("{0:N}", ".", KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond);
		m_labPoint.text = KString.FormatSubstring("{0:N}", ".", KMonoSingletonGeneratable<KMy>.Instance.User.m_mPoint);
		m_labHonor.text = KString.FormatSubstring("{0:N}", ".", KMonoSingletonGeneratable<KMy>.Instance.User.m_honor);
	}

	/// <summary>
	/// Reads instance-world info for id 1. With no world it shows only the plain title; otherwise
	/// it shows the owner name above the title and an end-time block built from the parsed
	/// m_endTime string. DateTime.Parse throws on a string it cannot read, so the text must be in a
	/// format the current culture accepts.
	/// </summary>
	public void UpdateSecretDungeonName()
	{
		TypeDefine.W2InstanceWorldInfo instanceWorldInfo = KMonoSingletonGeneratable<KMy>.Instance.GetInstanceWorldInfo(1u);
		if (instanceWorldInfo == null)
		{
			m_labSecretDungeonEndTime.text = string.Empty;
			m_labSecretDungeonName.text = KString.Format("[ffffff]{0}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(91));
			return;
		}
		global::System.DateTime dateTime = global::System.DateTime.Parse(instanceWorldInfo.m_endTime);
		// Minutes below 10 get a literal "0" in the format, so 9:05 prints as "9:05" rather than
		// "9:5". The two branches differ only in that padding.
		if (dateTime.Minute < 10)
		{
			m_labSecretDungeonEndTime.text = KString.Format("{0}\n{1}/{2}/{3}\n{4}:0{5}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(145), dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute);
			m_labSecretDungeonName.text = KString.Format("[FF00FF]{0}\n[FFFFFF]{1}", instanceWorldInfo.m_ownerUser, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(91));
		}
		else
		{
			m_labSecretDungeonEndTime.text = KString.Format("{0}\n{1}/{2}/{3}\n{4}:{5}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(145), dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute);
			m_labSecretDungeonName.text = KString.Format("[FF00FF]{0}\n[FFFFFF]{1}", instanceWorldInfo.m_ownerUser, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(91));
		}
	}

	/// <summary>
	/// Shows the equipped skin's portrait, or the default "picture_0" when the skin index is 0. It
	/// also fills level, nickname and experience progress within the current level.
	/// </summary>
	public void UpdateUserInfo()
	{
		KCostumeItemData costumeData;
		if (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipedSkinIndex != 0)
		{
			costumeData = KMonoSingletonGeneratable<KDataManager>.Instance.GetCostumeData(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipedSkinIndex);
			// The costume's m_picture name is appended to the portrait folder path. Resources.Load
			// returns null for a missing asset, and the "as Texture" cast then leaves the texture
			// unset rather than throwing.
			m_texPicture.mainTexture = Resources.Load(KString.Format("texture/icon/picture/{0}", costumeData.m_picture)) as Texture;
		}
		else
		{
			m_texPicture.mainTexture = Resources.Load("texture/icon/picture/picture_0") as Texture;
		}
		m_labLevel.text = KString.Format("Lv [FFFF00]{0}", KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level);
		m_labNickName.text = KMonoSingletonGeneratable<KMy>.Instance.User.m_name;
		// Progress is measured between the experience values for the previous and current level.
		// For example, GetExp(level-1)=100, GetExp(level)=250 and total 175 give the label "75 /
		// 150" and a gauge value of 75/150 = 0.5.
		long exp = KMonoSingletonGeneratable<KDataManager>.Instance.GetExp(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level - 1);
		long exp2 = KMonoSingletonGeneratable<KDataManager>.Instance.GetExp(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level);
		m_labExp.text = KString.Format("{0} / {1}", (long)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_totalExp - exp, exp2 - exp);
		double num = (double)((long)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_totalExp - exp) / (double)(exp2 - exp);
		m_expGauge.value = (float)num;
	}

	/// <summary>
	/// Opens the inventory window directly, with no unlock check or sound.
	/// </summary>
	public void OnClickBag(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIInventory();
	}

	public void OnClickMercenary(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIMercenary();
	}

	/// <summary>
	/// Opens the item book window. The tutorial overlay is created only while tutorial 4 is not
	/// complete, and it is created after the window so that it sits on top.
	/// </summary>
	private void OnClickHolyThings(GameObject go)
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIHolyThings();
		if (!KMonoSingletonGeneratable<KTutorialManager>.Instance.IsCompleteTutorial(4u))
		{
			KMonoSingletonGeneratable<KGUI>.Instance.CreateTutorialItembook();
		}
	}

	private void OnClickMBuff(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIMBuff();
	}

	/// <summary>
	/// Gated by content flag 6. When locked, it shows text 180 under title 200 and stops before any
	/// sound or window. When unlocked, it opens the rune window and, while tutorial 7 is
	/// incomplete, the rune tutorial.
	/// </summary>
	private void OnClickRune(GameObject go)
	{
		if (!KMonoSingletonGeneratable<KMy>.Instance.User.IsPossibleContents(6))
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(180), null, null);
			return;
		}
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIRuneNew();
		if (!KMonoSingletonGeneratable<KTutorialManager>.Instance.IsCompleteTutorial(7u))
		{
			KMonoSingletonGeneratable<KGUI>.Instance.CreateTutorialRunebook();
		}
	}

	/// <summary>
	/// Same pattern as the rune handler, using content flag 2, message text 181 and tutorial 2 for
	/// the cube window.
	/// </summary>
	private void OnClickCube(GameObject go)
	{
		if (!KMonoSingletonGeneratable<KMy>.Instance.User.IsPossibleContents(2))
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(181), null, null);
			return;
		}
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUICube();
		if (!KMonoSingletonGeneratable<KTutorialManager>.Instance.IsCompleteTutorial(2u))
		{
			KMonoSingletonGeneratable<KGUI>.Instance.CreateTutorialCubeMix();
		}
	}

	private void OnClickCharacter(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUICharacter();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}

	private void OnClickGamble(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGamble();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}

	/// <summary>
	/// Input is blocked before the package list request is sent. Unblocking and opening the shop
	/// are left to whatever handles the server response, since nothing here re-enables input.
	/// </summary>
	private void OnClickPackageShop(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PACKAGE_LIST();
	}

	/// <summary>
	/// Same blocking pattern as the package shop, for the mileage shop list request.
	/// </summary>
	private void OnClickShop(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_MILEAGE_SHOP_LIST();
	}

	/// <summary>
	/// Looks up instance world 1 and decides by how many times it has been entered. The 0 and 1
	/// cases both ask for confirmation before sending REQ_ENTER_SECRETDUNGEON. Case 1 uses the
	/// extended box with an icon name and the value 500. Any count of 2 or more only shows text 32.
	/// With no world, it shows text 31 and sends nothing.
	/// </summary>
	private void OnClickSecretDungeon(GameObject go)
	{
		TypeDefine.W2InstanceWorldInfo instanceWorldInfo = KMonoSingletonGeneratable<KMy>.Instance.GetInstanceWorldInfo(1u);
		if (instanceWorldInfo == null)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(31), null, null);
			return;
		}
		// The lambdas below capture instanceWorldInfo, so the enter request uses the world id read
		// at click time, even if the box is confirmed later.
		int enteredCount = KMonoSingletonGeneratable<KDragonWorldManager>.Instance.GetEnteredCount(instanceWorldInfo.m_instanceWorldId);
		switch (enteredCount)
		{
		case 0:
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(171), delegate(GameObject sender)
			{
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_SECRETDUNGEON(instanceWorldInfo.m_instanceWorldId);
			});
			break;
		case 1:
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBoxEx(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(176), "inven_003", 500, delegate(GameObject sender)
			{
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_SECRETDUNGEON(instanceWorldInfo.m_instanceWorldId);
			});
			break;
		default:
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(32), null, null);
			break;
		}
	}

	/// <summary>
	/// Gated by content flag 4 and message 183. When unlocked, it asks the server to enter the
	/// challenge room rather than opening a window locally.
	/// </summary>
	private void OnClickChallenge(GameObject go)
	{
		if (!KMonoSingletonGeneratable<KMy>.Instance.User.IsPossibleContents(4))
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(183), null, null);
			return;
		}
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_CHALLENGE_ROOM();
	}

	/// <summary>
	/// Gated by content flag 3 and message 182. When unlocked, it requests page 1 of the tower
	/// ranking, which is how the tower screen is reached from here.
	/// </summary>
	private void OnClickTower(GameObject go)
	{
		if (!KMonoSingletonGeneratable<KMy>.Instance.User.IsPossibleContents(3))
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(182), null, null);
			return;
		}
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RANK(eRANK_TYPE.RANK_TOWER, 1);
	}

	/// <summary>
	/// Gated by content flag 1. The locked message reuses text 180, the same text as the rune
	/// handler.
	/// </summary>
	private void OnClickLevelDungeon(GameObject go)
	{
		if (!KMonoSingletonGeneratable<KMy>.Instance.User.IsPossibleContents(1))
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(180), null, null);
			return;
		}
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUILevelDungeon();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}

	private void OnClickBattle(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIDungeon();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}

	/// <summary>
	/// Only records the chosen level dungeon's floor into ChampInfo.m_levelDugeon and plays the
	/// enter sound; no request is sent here. The index goes to GetLevelDungeonData unchecked, so
	/// the returned data must be non-null.
	/// </summary>
	public void EnterLevelDungeon(int index)
	{
		KLevelDungeonData levelDungeonData = KMonoSingletonGeneratable<KDataManager>.Instance.GetLevelDungeonData(index);
		int floor = levelDungeonData.m_floor;
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_enter");
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_levelDugeon = floor;
	}

	/// <summary>
	/// Entry is refused only when package 10 is not applied and the portal count is below 1; either
	/// condition alone lets it through. On refusal, confirming the box pops KDungeonWindow and
	/// requests the shop list. On entry, it forces act index 1, stores the floor, and sends both
	/// values in REQ_ENTER_ADVENTURE.
	/// </summary>
	public void EnterDungeon(int floorNumber)
	{
		if (!KMonoSingletonGeneratable<KPackageManager>.Instance.IsApplyPackage(10) && KMonoSingletonGeneratable<KMy>.Instance.User.GetPortalCount() < 1)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(34), delegate
			{
				KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KDungeonWindow));
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_SHOP_LIST();
			});
		}
		else
		{
			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_actIndex = 1;
			// The floor is stored into ChampInfo before the request, and the request then reads it
			// back from there, so the stored and sent values match.
			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber = (ObscuredInt)floorNumber;
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_ADVENTURE(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_actIndex, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber);
		}
	}

	private void OnClickEvent(GameObject go)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_EVENT_LIST();
	}

	private void OnClickAccumReward(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIAccumReward();
	}

	private void OnClickCafe(GameObject go)
	{
		// The notice cache is cleared before requesting the new-feature task, so the response
		// fills an empty manager.
		KMonoSingletonGeneratable<KNoticeInfoManager>.Instance.Clear();
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_NEW_FEATURE_TASK();
	}

	private void OnClickPackageReward(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIPackageReward();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}

	private void OnClickSkin(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUISkin();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}

	private void OnClickGuild(GameObject go)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GET_GUILD_MEMBER();
	}

	/// <summary>
	/// Uses the same portal-count gate as EnterDungeon. Unlike EnterDungeon, it keeps the current
	/// m_actIndex rather than setting it to 1, and it copies the saved portal floor into
	/// m_floorNumber before sending the adventure request.
	/// </summary>
	private void OnClickPortal(GameObject go)
	{
		if (!KMonoSingletonGeneratable<KPackageManager>.Instance.IsApplyPackage(10) && KMonoSingletonGeneratable<KMy>.Instance.User.GetPortalCount() < 1)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(34), delegate
			{
				KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KDungeonWindow));
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_SHOP_LIST();
			});
		}
		else
		{
			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_portalFloor;
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_ADVENTURE(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_actIndex, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber);
		}
	}

	private void OnClickChangeNick(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIChangeNick();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}

	private void OnClickHelp(GameObject go)
	{
		KMonoSingletonGeneratable<KHelpSystem>.Instance.OpenHelp(1, false);
	}

	/// <summary>
	/// The rank manager's type is set to dungeon before the request, so whatever handles the reply
	/// can read which ranking was asked for. Page 1 is requested.
	/// </summary>
	private void OnClickRank(GameObject go)
	{
		KMonoSingletonGeneratable<KRankManager>.Instance.CurrentType = eRANK_TYPE.RANK_DUNGEON;
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RANK(1);
	}

	private void OnClickAchieve(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIAchieve();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}

	/// <summary>
	/// Requests the mail list starting from 0; the mail window depends on the server reply rather
	/// than being opened here.
	/// </summary>
	private void OnClickMail(GameObject go)
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_MAIL_LIST(0);
	}

	private void OnClickTool(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUISetting();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
	}

	/// <summary>
	/// Runs only when the current language index is 1 or 4. It removes the line limit and resizes
	/// every label in the new panel, including inactive ones because the argument is true. Labels
	/// named "world_name" get 150x80 at font size 20, and all others get 100x50 with their font
	/// size unchanged. The old panel's labels are never touched.
	/// </summary>
	private void InitGlobal()
	{
		if (KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 1 || KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 4)
		{
			UILabel[] componentsInChildren = m_goNewContents.GetComponentsInChildren<UILabel>(true);
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				if (componentsInChildren[i].name.Equals("world_name"))
				{
					componentsInChildren[i].maxLineCount = 0;
					componentsInChildren[i].width = 150;
					componentsInChildren[i].height = 80;
					componentsInChildren[i].fontSize = 20;
				}
				else
				{
					componentsInChildren[i].maxLineCount = 0;
					componentsInChildren[i].width = 100;
					componentsInChildren[i].height = 50;
				}
			}
		}
	}
}
