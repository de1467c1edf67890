/*
 * Drives the in-field HUD: Init looks widgets up once and wires the buttons, UpdateWindow
 * refreshes text and bars from the champion and KMy, and separate setters handle values that
 * change mid-fight such as fury, cooldowns and the portal gauge. Game speed is kept in three
 * places at once, the setting, KApp's current scale and Unity's Time.timeScale, and a pause keeps
 * the last one from being written. Potion buttons apply the effect locally, start the cooldown and
 * then report the use to the server.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The field screen ("gui/root game"): the hero's HP, MP and fury, level, floor, bag, potions with
/// their cooldowns, the portal button and cast gauge, the game speed, the pause button, the
/// auto-extract settings and the damage meter. Every widget is looked up by name and may be
/// missing from a view; a missing one is simply not updated.
/// </summary>
public class TalreLorWindow : KWindow
{
	/// <summary>
	/// Item table indexes of the two potions; the counts, the item lookup and the use report all go
	/// through these.
	/// </summary>
	const int HP_POTION_INDEX		= 900004;
	const int MP_POTION_INDEX		= 900006;
	/// <summary>
	/// The fury bar shows point divided by 100, so 50 fills half of it.
	/// </summary>
	const int MAX_FURY_POINT		= 100;
	const int DAMAGE_METER_COUNT	= 5;

	UISlider		m_sldHP;
	UILabel			m_labHP;
	UISlider		m_sldMP;
	UILabel			m_labMP;
	UISlider		m_sldFury;
	UILabel			m_labLevel;
	UILabel			m_labStage;
	UILabel			m_labBagCount;
	UILabel			m_labBagGold;

	GameObject		m_goBtnPortal;
	UILabel			m_labPortalCount;
	GameObject		m_goPortalGauge;
	UISlider		m_sldPortalGauge;

	UILabel			m_labHpPotionCount;
	UISlider		m_sldHpPotionCool;
	UILabel			m_labMpPotionCount;
	UISlider		m_sldMpPotionCool;

	UILabel			m_labGameSpeed;
	GameObject		m_goTowerPoint;
	UILabel			m_labTowerPoint;

	UIGrid			m_gridDamageMeter;
	KWindow			m_extractDetail;
	List<KCellDemageMeter> m_damageMeters = new List<KCellDemageMeter>();

	bool			m_isChallengeTower;
	bool			m_isPause;
	bool			m_fastGameSpeed;

	public TalreLorWindow() : base()
	{
	}

	public override bool Init()
	{
		base.Init();

		m_sldHP				= KUtil.FindComponentByName<UISlider>(gameObject, "hp");
		m_labHP				= KUtil.FindComponentByName<UILabel>(gameObject, "lab_hp");
		m_sldMP				= KUtil.FindComponentByName<UISlider>(gameObject, "mp");
		m_labMP				= KUtil.FindComponentByName<UILabel>(gameObject, "lab_mp");
		m_sldFury			= KUtil.FindComponentByName<UISlider>(gameObject, "fury");
		m_labLevel			= KUtil.FindComponentByName<UILabel>(gameObject, "lab_level");
		m_labStage			= KUtil.FindComponentByName<UILabel>(gameObject, "lab_stage");
		m_labBagCount		= KUtil.FindComponentByName<UILabel>(gameObject, "lab_bag_count");
		m_labBagGold		= KUtil.FindComponentByName<UILabel>(gameObject, "lab_bag_gold");

		m_goBtnPortal		= KUtil.FindGameObjectByName(gameObject, "btn_portal", true);
		m_labPortalCount	= KUtil.FindComponentByName<UILabel>(gameObject, "lab_portal_count");
		m_goPortalGauge		= KUtil.FindGameObjectByName(gameObject, "portal_gauge", true);
		m_sldPortalGauge	= KUtil.FindComponentByName<UISlider>(gameObject, "portal_gauge");

		m_labHpPotionCount	= KUtil.FindComponentByName<UILabel>(gameObject, "lab_hp_potion");
		m_sldHpPotionCool	= KUtil.FindComponentByName<UISlider>(gameObject, "hp_potion_cool");
		m_labMpPotionCount	= KUtil.FindComponentByName<UILabel>(gameObject, "lab_mp_potion");
		m_sldMpPotionCool	= KUtil.FindComponentByName<UISlider>(gameObject, "mp_potion_cool");

		m_labGameSpeed		= KUtil.FindComponentByName<UILabel>(gameObject, "lab_speed");
		m_goTowerPoint		= KUtil.FindGameObjectByName(gameObject, "tower_point", true);
		m_labTowerPoint		= KUtil.FindComponentByName<UILabel>(gameObject, "lab_tower_point");

		m_gridDamageMeter	= KUtil.FindComponentByName<UIGrid>(gameObject, "mon_grid");

		SetClick("btn_portal", OnClickPortal);
		SetClick("btn_pause", OnClickPause);
		SetClick("btn_hp_potion", OnClickHpPotion);
		SetClick("btn_mp_potion", OnClickMpPotion);
		SetClick("btn_speed", OnClickGameSpeed);
		SetClick("btn_extract", OnClickExtractDetail);

		// The gauge and tower point start hidden; SetVisiblePortalGauge and SetChallengeTower turn
		// them on later.
		SetVisiblePortalGauge(false);
		SetActive(m_goTowerPoint, false);

		return true;
	}

	/// <summary>
	/// The extract window opened from this screen closes with it.
	/// </summary>
	public override void Release()
	{
		base.Release();
		// Only the last extract window opened from here is held, since each click overwrites the
		// field, so only that one is popped.
		if (null != m_extractDetail)
			KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(m_extractDetail);
	}

	public override void UpdateWindow()
	{
		UpdateHP();
		UpdateMP();
		UpdateLevel();
		UpdateStage();
		UpdateBagCount();
		UpdateBagGold();
		UpdateHpPotionCount();
		UpdateMpPotionCount();
		UpdatePortalCount();
		UpdateGameSpeed();
	}

	//=====================================
	// HP / MP / 분노

	public void UpdateHP()
	{
		// Values go through float before int, and the int cast truncates, so 99.7 HP shows as 99.
		KChampion champ = Champion;
		if (null == champ || null == champ.Ablility)
			return;

		if (null != m_sldHP)
			m_sldHP.value = Rate(champ.Ablility.m_HP, champ.Ablility.m_maxHP);
		if (null != m_labHP)
			m_labHP.text = KString.Format("{0} / {1}", (int)(float)champ.Ablility.m_HP, (int)(float)champ.Ablility.m_maxHP);
	}

	public void UpdateMP()
	{
		KChampion champ = Champion;
		if (null == champ || null == champ.Ablility)
			return;

		if (null != m_sldMP)
			m_sldMP.value = Rate(champ.Ablility.m_MP, champ.Ablility.m_maxMP);
		if (null != m_labMP)
			m_labMP.text = KString.Format("{0} / {1}", (int)(float)champ.Ablility.m_MP, (int)(float)champ.Ablility.m_maxMP);
	}

	public void SetFuryPoint(ObscuredInt point)
	{
		if (null != m_sldFury)
			m_sldFury.value = Rate(point, MAX_FURY_POINT);
	}

	//=====================================
	// 레벨 / 층 / 가방

	public void UpdateLevel()
	{
		if (null != m_labLevel)
			m_labLevel.text = KString.Format("Lv.{0}", ChampInfo.m_level);
	}

	/// <summary>
	/// The floor number, or the tower point in the challenge tower.
	/// </summary>
	public void UpdateStage()
	{
		if (null == m_labStage)
			return;

		// The tower point is shown without the F suffix the floor number gets.
		if (m_isChallengeTower)
			m_labStage.text = KString.Format("{0}", ChampInfo.m_towerPoint);
		else
			m_labStage.text = KString.Format("{0}F", (int)ChampInfo.m_floorNumber);
	}

	public void UpdateBagCount()
	{
		// Items held against bag slots, for example 12 / 30.
		if (null != m_labBagCount)
			m_labBagCount.text = KString.Format("{0} / {1}", ChampInfo.m_inventory.Count, (int)ChampInfo.m_bagSlotCount);
	}

	public void UpdateBagGold()
	{
		if (null != m_labBagGold)
			m_labBagGold.text = KString.FormatSubstring("{0:N}", ".", (int)ChampInfo.m_pickupGold);
	}

	//=====================================
	// 포션

	public void UpdateHpPotionCount()
	{
		if (null != m_labHpPotionCount)
			m_labHpPotionCount.text = KString.Format("{0}", KMonoSingletonGeneratable<KMy>.Instance.User.GetItemCountByIndex(HP_POTION_INDEX));
	}

	public void UpdateMpPotionCount()
	{
		if (null != m_labMpPotionCount)
			m_labMpPotionCount.text = KString.Format("{0}", KMonoSingletonGeneratable<KMy>.Instance.User.GetItemCountByIndex(MP_POTION_INDEX));
	}

	/// <summary>
	/// rate is the remaining share of the cooldown (1 just used, 0 ready).
	/// </summary>
	public void SetCoolTimeHpPotion(float rate, ObscuredFloat time)
	{
		if (null != m_sldHpPotionCool)
			m_sldHpPotionCool.value = Mathf.Clamp01(rate);
	}

	public void SetCoolTimeMpPotion(float rate, ObscuredFloat time)
	{
		if (null != m_sldMpPotionCool)
			m_sldMpPotionCool.value = Mathf.Clamp01(rate);
	}

	//=====================================
	// 포탈

	public void SetActivePortalButton(bool active)
	{
		SetActive(m_goBtnPortal, active);
	}

	public void UpdatePortalCount()
	{
		if (null != m_labPortalCount)
			m_labPortalCount.text = KString.Format("{0}", KMonoSingletonGeneratable<KMy>.Instance.User.GetPortalCount());
	}

	/// <summary>
	/// Showing the gauge also resets it to 0 so a new cast starts empty; hiding leaves the slider
	/// value as it was.
	/// </summary>
	public void SetVisiblePortalGauge(bool visible)
	{
		SetActive(m_goPortalGauge, visible);
		if (visible)
			SetPortalGauge(0f);
	}

	public void SetPortalGauge(float rate)
	{
		if (null != m_sldPortalGauge)
			m_sldPortalGauge.value = Mathf.Clamp01(rate);
	}

	//=====================================
	// 모드

	/// <summary>
	/// Dragon world and guild dungeon: there is no floor portal to go home by.
	/// </summary>
	public void SetDragonWorld()
	{
		SetActivePortalButton(false);
	}

	public void SetChallenge(bool challenge)
	{
		// The portal button is hidden in challenge mode and shown again when challenge is turned
		// off.
		SetActivePortalButton(false == challenge);
	}

	public void SetChallengeTower(bool challengeTower)
	{
		m_isChallengeTower = challengeTower;
		SetActivePortalButton(false == challengeTower);
		SetActive(m_goTowerPoint, challengeTower);
	}

	public void SetTowerPoint(int point)
	{
		if (null != m_labTowerPoint)
			m_labTowerPoint.text = KString.Format("{0}", point);
	}

	//=====================================
	// 일시정지 / 속도

	/// <summary>
	/// Stops the game and opens the pause window; closing it calls Play.
	/// </summary>
	public void Pause()
	{
		// The flag keeps a second click from stacking another pause window; Play only clears it
		// and leaves resuming the clock to its caller.
		if (m_isPause)
			return;

		m_isPause = true;
		KMonoSingleton<KApp>.Instance.Pause();
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIPause();
	}

	public void Play()
	{
		m_isPause = false;
	}

	/// <summary>
	/// The 3x speed was just bought: switch to it at once.
	/// </summary>
	public void ActiveFastGameSpeed()
	{
		// Setting the flag lets MaxGameSpeed return 3 even without the assist buff, for as long as
		// this window lives.
		m_fastGameSpeed = true;
		SetGameSpeed(3);
	}

	private void UpdateGameSpeed()
	{
		// A saved speed above what is allowed now falls back to 1, not to the maximum: a stored 3
		// after the 3x buff is gone becomes 1, not 2.
		int speed = KMonoSingletonGeneratable<KSettingManager>.Instance.GameSpeed;
		if (speed > MaxGameSpeed())
			speed = 1;

		SetGameSpeed(speed);
	}

	private int MaxGameSpeed()
	{
		if (m_fastGameSpeed || KMonoSingletonGeneratable<KMy>.Instance.User.IsGetAssistBuff(DEFINE.GAME_SPEED_3))
			return 3;

		return 2;
	}

	private void SetGameSpeed(int speed)
	{
		KMonoSingletonGeneratable<KSettingManager>.Instance.GameSpeed = speed;
		KMonoSingleton<KApp>.Instance.m_currentTimeScale = speed;

		// Time.timeScale is only written while not paused and not already stopped, so a speed
		// change during a pause is kept in the setting and KApp without starting the clock.
		if (false == m_isPause && Time.timeScale > 0f)
			Time.timeScale = speed;

		if (null != m_labGameSpeed)
			m_labGameSpeed.text = KString.Format("x{0}", speed);
	}

	//=====================================
	// 데미지 미터

	/// <summary>
	/// Shows the largest damage entries of the current floor.
	/// </summary>
	public void UpdateDemageMeter()
	{
		if (null == m_gridDamageMeter)
			return;

		// Sorted on a copy so the champion's own damage list keeps its order; the comparison is
		// reversed so the largest damage comes first.
		List<KDamageData> datas = new List<KDamageData>(ChampInfo.GetDamageList());
		datas.Sort((KDamageData a, KDamageData b) => b.damage.CompareTo(a.damage));

		int count = Mathf.Min(datas.Count, DAMAGE_METER_COUNT);
		// Cells are created on demand and never destroyed; if a clone fails the method returns
		// before filling any cell, and the next call tries again.
		while (m_damageMeters.Count < count)
		{
			GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_demage_meter");
			if (null == go)
				return;

			KUtil.AttachNodeIdentity(m_gridDamageMeter.gameObject, go);
			KCellDemageMeter cell = KUtil.AddComponet<KCellDemageMeter>(go);
			cell.Init();
			m_damageMeters.Add(cell);
			// Asks the grid to lay its children out again after each new cell.
			m_gridDamageMeter.repositionNow = true;
		}

		// Cells past count are hidden: after a floor with 5 entries, one with 2 shows two cells
		// and hides three.
		for (int i = 0; i < m_damageMeters.Count; ++i)
		{
			if (i < count)
			{
				m_damageMeters[i].SetVisible(true);
				m_damageMeters[i].SetData(datas[i]);
			}
			else
			{
				m_damageMeters[i].SetVisible(false);
			}
		}
	}

	//=====================================
	// 버튼

	private void OnClickPortal(GameObject go)
	{
		// Ignored when there is no champion or it cannot be controlled; otherwise the champion
		// enters its RETURN state.
		KChampion champ = Champion;
		if (null == champ || false == champ.IsPossibleControl())
			return;

		champ.SetNextState(eUNIT_STATE.RETURN);
	}

	private void OnClickPause(GameObject go)
	{
		Pause();
	}

	private void OnClickHpPotion(GameObject go)
	{
		KChampion champ = Champion;
		// Ignored while dead, while the HP cooldown runs, or when no potion item is found.
		if (null == champ || champ.IsDie() || champ.Ablility.m_coolTimeHpPotion > 0)
			return;

		KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(HP_POTION_INDEX);
		if (null == item)
			return;

		// Recovery is GetPercentValue of max HP by m_potionRecoveryPer, rounded up by CeilToInt,
		// so 301.5 is applied as 302.
		float recoveryHP = KUtil.GetPercentValue(champ.Ablility.m_maxHP, champ.Ablility.m_potionRecoveryPer);
		champ.SetRecoveryHP(Mathf.CeilToInt(recoveryHP), true);
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_potion_0001");

		// Max and current cooldown both take the reduced value, so the countdown starts full; the
		// heal is applied before the server is told.
		champ.Ablility.m_maxCoolTimePotion = KUtil.GetReduceValueByPercent(DEFINE.COOLTIME_POTION, champ.Ablility.m_coolTimePotionReduce);
		champ.Ablility.m_coolTimeHpPotion = champ.Ablility.m_maxCoolTimePotion;

		KMonoSingletonGeneratable<KNetwork>.Instance.SND_USE_ITEM(item.m_ID, HP_POTION_INDEX);
		UpdateHP();
	}

	private void OnClickMpPotion(GameObject go)
	{
		KChampion champ = Champion;
		if (null == champ || champ.IsDie() || champ.Ablility.m_coolTimeMpPotion > 0)
			return;

		KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(MP_POTION_INDEX);
		if (null == item)
			return;

		// Restores up to full MP with a fixed cooldown and no reduction, unlike the HP potion, and
		// the MP bar is not redrawn here.
		champ.SetRecoveryMP(champ.Ablility.m_maxMP, true);
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_potion_0001");

		champ.Ablility.m_coolTimeMpPotion = DEFINE.MP_POTION_COOLTIME;

		KMonoSingletonGeneratable<KNetwork>.Instance.SND_USE_ITEM(item.m_ID, MP_POTION_INDEX);
	}

	/// <summary>
	/// 1x, 2x and, with the speed buff, 3x. Without it, the game speed package in the mailbox
	/// offers 3x: it is used, and the answer turns 3x on (ActiveFastGameSpeed).
	/// </summary>
	private void OnClickGameSpeed(GameObject go)
	{
		// Cycles 1, 2 and, when allowed, 3, then back to 1. Without the buff, going from 2 to 3
		// requests the package purchase if one is in the mailbox, but 3 is still above the max of
		// 2, so speed wraps to 1 until the reply calls ActiveFastGameSpeed.
		int speed = KMonoSingletonGeneratable<KSettingManager>.Instance.GameSpeed + 1;
		if (3 == speed && 3 > MaxGameSpeed() && KMonoSingletonGeneratable<KMailManager>.Instance.IsHaveGameSpeedPackage())
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_FAST_GAMESPEED();

		if (speed > MaxGameSpeed())
			speed = 1;

		SetGameSpeed(speed);
	}

	/// <summary>
	/// The auto-extract grades, which the extract after each floor follows.
	/// </summary>
	private void OnClickExtractDetail(GameObject go)
	{
		m_extractDetail = KMonoSingletonGeneratable<KGUI>.Instance.CreateUIExtractDetail().GetComponent<KExtractDetailWindow>();
	}

	//=====================================

	private KChampion Champion
	{
		get { return KMonoSingletonGeneratable<KActorManager>.Instance.Chamion; }
	}

	private KChampionInfo ChampInfo
	{
		get { return KMonoSingletonGeneratable<KMy>.Instance.ChampInfo; }
	}

	private void SetClick(string name, UIEventListener.VoidDelegate onClick)
	{
		// A missing button is skipped, so its handler never fires; assigning onClick replaces any
		// earlier handler rather than adding one.
		GameObject go = KUtil.FindGameObjectByName(gameObject, name, true);
		if (null != go)
			UIEventListener.Get(go).onClick = onClick;
	}

	private static void SetActive(GameObject go, bool active)
	{
		// SetActive is called only when the state actually changes.
		if (null != go && go.activeSelf != active)
			go.SetActive(active);
	}

	/// <summary>
	/// Clamped fraction of value over max; a max of zero or less gives 0 instead of dividing by
	/// zero. For example 150 of 200 gives 0.75, and 250 of 200 clamps to 1.
	/// </summary>
	private static float Rate(float value, float max)
	{
		if (max <= 0f)
			return 0f;

		return Mathf.Clamp01(value / max);
	}
}
