using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules the windows and units lean on: KUtil's lookups on a view tree, an option applied to a
/// unit's ability, and KTime under KApp's pause.
/// </summary>
public class RuleTests : IDisposable
{
	readonly string m_dataFolder = Path.Combine(Path.GetTempPath(), "ruletests_" + Guid.NewGuid().ToString("N"));

	public RuleTests()
	{
		Directory.CreateDirectory(m_dataFolder);
		EngineLoop.ResourcesFolder = null;
		EngineLoop.DataFolder = m_dataFolder;
		EngineLoop.Reset();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		EngineLoop.DataFolder = null;
		Directory.Delete(m_dataFolder, true);
	}

	[Fact]
	public void LookupsByNameFindInactiveChildrenOfAnInstantiatedView()
	{
		// The message box the game shows: its unused buttons are switched off before the lookups.
		GameObject go = UnityEngine.Object.Instantiate(Resources.Load("gui/root massege")) as GameObject;
		GameObject btn1 = KUtil.FindGameObjectByName(go, "btn_1");
		btn1.SetActive(false);

		Assert.Same(btn1, KUtil.FindGameObjectByName(go, "btn_1", true));
		Assert.Same(btn1, KUtil.FindComponentByName<UIButton>(go, "btn_1").gameObject);
		Assert.Equal("OK", KUtil.FindComponentByName<UILabel>(btn1, "txt").text);
		// Depth first: the first "txt" is the one under btn_0; none is found by a wrong name.
		Assert.Same(KUtil.FindGameObjectByName(go, "btn_0").transform, KUtil.FindGameObjectByName(go, "txt").transform.parent);
		Assert.Null(KUtil.FindGameObjectByName(go, "btn_3"));
		Assert.Null(KUtil.FindComponentByName<UILabel>(go, "btn_0"));
	}

	[Fact]
	public void AttachNodeKeepsTheChildsLocalPlacementUnderItsNewParent()
	{
		GameObject parent = new GameObject("ui root");
		parent.transform.position = new Vector3(10f, 0f, 0f);
		GameObject child = new GameObject("gui camera");
		child.transform.localPosition = new Vector3(1f, 2f, 3f);
		child.transform.localScale = new Vector3(2f, 2f, 2f);

		KUtil.AttachNode(parent, child);

		Assert.Same(parent.transform, child.transform.parent);
		Assert.Equal(new Vector3(1f, 2f, 3f), child.transform.localPosition);
		Assert.Equal(new Vector3(2f, 2f, 2f), child.transform.localScale);
		Assert.Equal(new Vector3(11f, 2f, 3f), child.transform.position);
		Assert.Same(parent, KUtil.FindParentGameObjectByName(child, "ui root"));
	}

	[Fact]
	public void AnAttackOptionOfAnArmorAddsItsValueToTheUnitsWeaponDamageAndStacks()
	{
		KItemData armor = new KItemData();
		armor.m_type = eITEM_TYPE.ARMOR;
		KUnitAbility ability = new KUnitAbility();

		// As KChampionInfo builds an item's options and KChampion applies them.
		for (int i = 0; i < 2; ++i)
		{
			KOption option;
			KOptionGenerator.GenerateOption(eOPTION_TYPE.ATK_PER, out option);
			Assert.IsType<KOption_ATK_PER>(option);
			option.m_values.Add(7f);
			option.m_values.Add(0f);
			option.Init(null, armor, null);
			option.m_ability = ability;
			option.ApplyAbility();
		}

		Assert.Equal(14f, (float)ability.m_weaponDamage);
	}

	[Fact]
	public void ASkillTakesTheDamageBuffsOnce()
	{
		KUnitAbility ability = new KUnitAbility();
		ability.m_realAttackMinDamage = 100f;
		ability.m_realAttackMaxDamage = 100f;
		ability.m_skillDamage = 200f;
		ability.m_buffAddDamagePer = 50f;

		Assert.Equal(150f, ability.Attack);
		Assert.Equal(300f, ability.SkillDamage);
		Assert.Equal(300f, ability.SkillMaxDamage);
	}

	[Fact]
	public void AnActionScriptReadsItsDecimalsAlikeWhereTheCultureWritesADecimalComma()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			// The whirlwind's hit circles last duration="0.1".
			KActionSequence sequence = new KActionSequence();
			sequence.Load("ActionData/3/3_skill01");
			KActionJudgeCircle circle = (KActionJudgeCircle)sequence.m_datas.Find(data => data is KActionJudgeCircle);
			Assert.Equal(0.1f, circle.m_durationTime, 5);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void GameTimeStopsWhileTheAppIsPausedAndResumesAtTheChosenSpeed()
	{
		// KApp's Start (every service) is not needed for the pause, so the script is left disabled.
		KApp app = new GameObject("KApp").AddComponent<KApp>();
		app.enabled = false;
		KMonoSingleton<KApp>.Instance.m_currentTimeScale = 2f;
		KMonoSingleton<KApp>.Instance.Execute();
		EngineLoop.RunFrame();
		Assert.Equal(2f * EngineLoop.FrameStep, KTime.deltaTime, 5);

		KMonoSingleton<KApp>.Instance.Pause();
		EngineLoop.RunFrame();
		Assert.Equal(0f, KTime.deltaTime);

		KMonoSingleton<KApp>.Instance.Execute();
		EngineLoop.RunFrame();
		Assert.Equal(2f * EngineLoop.FrameStep, KTime.deltaTime, 5);
	}
}
