/*
 * Shows the level dungeon quick-clear option. It picks a dungeon row from the data table using the
 * player's cleared floor, shows that row's floor, honor price and experience reward, and enables
 * the clear buttons the player's honor can pay for. Init must run first to find the labels and
 * buttons and bind their click handlers. UpdateWindow then sets m_findMyDungeonData, which each
 * click handler reads to send a clear request with a repeat count.
 */
using UnityEngine;

public class KLevelDungeonWindow : KWindow
{
	UILabel m_labQuickClearFloor;
	UILabel m_labQuickClearPrice;
	UILabel m_labQuickClearReward;
	KButton m_btnQuickClear_1;
	KButton m_btnQuickClear_10;
	KButton m_btnQuickClear_Max;

	/// <summary>
	/// Row chosen by UpdateWindow. It stays null until a row matches, and while it is null the
	/// click handlers return without sending anything.
	/// </summary>
	KLevelDungeonData m_findMyDungeonData;

	public KLevelDungeonWindow()
	{

	}

	// Use this for initialization
	public override bool Init () 
	{
		base.Init();

		m_labQuickClearFloor = KUtil.FindComponentByName<UILabel>(this.gameObject, "quickdungeon_floor");
		m_labQuickClearPrice = KUtil.FindComponentByName<UILabel>(this.gameObject, "honor_price");
		m_labQuickClearReward = KUtil.FindComponentByName<UILabel>(this.gameObject, "quickclear_reward");

		m_btnQuickClear_1 = KUtil.FindComponentByName<KButton>(this.gameObject, "btn_quickclear_1");
		// Each handler reads m_findMyDungeonData, so clicks only do something after UpdateWindow
		// has run.
		UIEventListener.Get(m_btnQuickClear_1.gameObject).onClick = OnClickQuickClearDungeon_1;

		m_btnQuickClear_10 = KUtil.FindComponentByName<KButton>(this.gameObject, "btn_quickclear_10");
		UIEventListener.Get(m_btnQuickClear_10.gameObject).onClick = OnClickQuickClearDungeon_10;
		
		m_btnQuickClear_Max = KUtil.FindComponentByName<KButton>(this.gameObject, "btn_quickclear_max");
		UIEventListener.Get(m_btnQuickClear_Max.gameObject).onClick = OnClickQuickClearDungeon_Max;

		GameObject btn_help = KUtil.FindGameObjectByName(this.gameObject, "btn_help", true);
		UIEventListener.Get(btn_help).onClick = OnClickHelp;

		return true;
	}

	public override void Complete()
	{
		// Uses the same tutorial id that the help button loads.
		KMonoSingletonGeneratable<KTutorialManager>.Instance.CheckCompleteTutorial(6);
	}

	public override void UpdateWindow ()
	{
		int curFloor = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber;
		// A cleared floor of 0 is looked up as floor 1, so a player who has cleared nothing still
		// matches a row whose floor is 1.
		if(0 == curFloor)
		{
			curFloor = 1;
		}

		// Keeps the last row, in table order, whose floor is at most curFloor. For example, with
		// rows for floors 1, 5 and 10 and curFloor 7, the loop ends on the floor-5 row.
		for(int i = 0; i < KMonoSingletonGeneratable<KDataManager>.Instance.m_levelDungeonTable.Count; ++i)
		{
			KLevelDungeonData dungeonData = KMonoSingletonGeneratable<KDataManager>.Instance.m_levelDungeonTable[i];
			if(dungeonData.m_floor <= curFloor)
			{
				m_findMyDungeonData = dungeonData;
			}
		}

		m_labQuickClearFloor.text = KString.Format("{0}", m_findMyDungeonData.m_floor);
		m_labQuickClearPrice.text = KString.FormatSubstring("{0:N}", ".", m_findMyDungeonData.m_clearUseHonor);
		m_labQuickClearReward.text = KString.FormatSubstring("{0:N}", ".", m_findMyDungeonData.m_getExp);

		if(m_findMyDungeonData.m_clearUseHonor > KMonoSingletonGeneratable<KMy>.Instance.User.m_honor)
			m_labQuickClearPrice.color = KUtil.ConvertColor(255f, 0f, 0f);

		if(null != m_findMyDungeonData)
		{
			if(m_findMyDungeonData.m_clearUseHonor <= KMonoSingletonGeneratable<KMy>.Instance.User.m_honor)
			{
				m_btnQuickClear_1.SetEnableButton(true);
				m_btnQuickClear_Max.SetEnableButton(true);
			}
			else
			{
				m_btnQuickClear_1.SetEnableButton(false);
				m_btnQuickClear_Max.SetEnableButton(false);
			}

			// The 10-clear button needs ten times the single-clear price. For example, a price of
			// 300 needs 3000 honor.
			int reqHonor = m_findMyDungeonData.m_clearUseHonor * 10;
			if(reqHonor <= KMonoSingletonGeneratable<KMy>.Instance.User.m_honor)
			{
				m_btnQuickClear_10.SetEnableButton(true);
			}
			else
			{
				m_btnQuickClear_10.SetEnableButton(false);
			}
		}
		else
		{
			m_btnQuickClear_1.SetEnableButton(false);
			m_btnQuickClear_Max.SetEnableButton(false);
		}
	}

	void OnClickQuickClearDungeon_1(GameObject go)
	{
		if(null == m_findMyDungeonData) return;

		if(m_findMyDungeonData.m_clearUseHonor <= KMonoSingletonGeneratable<KMy>.Instance.User.m_honor)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_CLEAR_LEVELDUNGEON(m_findMyDungeonData.m_index, 1);
		}
	}

	void OnClickQuickClearDungeon_10(GameObject go)
	{
		if(null == m_findMyDungeonData) return;

		if(m_findMyDungeonData.m_clearUseHonor <= KMonoSingletonGeneratable<KMy>.Instance.User.m_honor)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_CLEAR_LEVELDUNGEON(m_findMyDungeonData.m_index, 10);
		}
	}

	void OnClickQuickClearDungeon_Max(GameObject go)
	{
		if(null == m_findMyDungeonData) return;

		if(m_findMyDungeonData.m_clearUseHonor <= KMonoSingletonGeneratable<KMy>.Instance.User.m_honor)
		{
			// The Max button sends -1 as the count instead of a fixed number.
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_CLEAR_LEVELDUNGEON(m_findMyDungeonData.m_index, -1);
		}
	}

	void OnClickHelp(GameObject go)
	{
		KMonoSingletonGeneratable<KTutorialManager>.Instance.Load(6);
	}
}
