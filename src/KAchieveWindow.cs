/*
 * A scrollable achievement list is rebuilt from the achievement manager's entries. Entries whose
 * progress has reached the target are shown first. Each row shows progress and the reward for the
 * current tier, or the sum of rewards when several tiers are claimable. The row button is named
 * after the achievement type, so a click can send a request for that type. A shared flag records
 * whether any row is complete, and the "all" button uses it to decide whether to send a claim-all
 * request.
 */
using System.Collections.Generic;
using UnityEngine;

public class KAchieveWindow : KWindow
{
	UIGrid m_grid;
	UIScrollView m_scrollView;

	bool m_isCompleteAchieve = false;

	public override bool Init()
	{
		base.Init();

		m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
		m_scrollView = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");

		GameObject btn = KUtil.FindGameObjectByName(gameObject, "btn_all");
		UIEventListener.Get(btn).onClick = OnClickRewardAll;
		return true;
	}

	public override void UpdateWindow()
	{
		UpdateAchieveList();
	}

	public void UpdateAchieveList()
	{
		NGUITools.DestroyChildren(m_grid.transform);

		// The flag is reset before rebuilding. Only AddAchievementInfo sets it again, when a row
		// reaches its target.
		m_isCompleteAchieve = false;
		List<TypeDefine.W2AchievementInfo> reorderList = new List<TypeDefine.W2AchievementInfo>();
		List<TypeDefine.W2AchievementInfo> list = new List<TypeDefine.W2AchievementInfo>(KMonoSingletonGeneratable<KAchievementManager>.Instance.Achievements.ToArray());

		rewardcounts.Clear();

		// 게이지가 완료되지 않은 항목 리오더
		for (int i = 0; i < list.Count; i++)
		{
			TypeDefine.W2AchievementInfo info = list[i];

			if(null == info)
				continue;

			KAchievement data = KMonoSingletonGeneratable<KDataManager>.Instance.GetAchievementData((eACHIEVEMENT_TYPE)info.m_achievementType, info.m_receivedCount);
			if(null == data)
				continue;

			long currentCount = info.m_currentCount;
			long targetCount = data.m_tagetCount;
			float value = (float)currentCount / (float)targetCount;
			if (value < 1.0f)
				reorderList.Add(info);
		}

		for(int i = 0; i < reorderList.Count; i++)
		{
			TypeDefine.W2AchievementInfo info = reorderList[i];
			list.Remove(info);
		}

		for(int i = 0; i < reorderList.Count; i++)
		{
			TypeDefine.W2AchievementInfo info = reorderList[i];
			list.Add(info);
		}

		for (int i = 0; i < list.Count; i++)
		{
			TypeDefine.W2AchievementInfo info = list[i];
			AddAchievementInfo(info);
		}

		m_grid.Reposition();
	}

	Dictionary<int, int> rewardcounts = new Dictionary<int, int>();
	List<KAchievement> GetRewardList(TypeDefine.W2AchievementInfo info)
	{
		List<KAchievement> datas = new List<KAchievement>();

		// Every tier of this achievement type is fetched. The loop below keeps tiers above the
		// already-received count and at or below the current progress. For example, with received
		// 10, current 55 and tiers 10, 50 and 100, only 50 is kept.
		KMonoSingletonGeneratable<KDataManager>.Instance.GetAchievementDataList((eACHIEVEMENT_TYPE)info.m_achievementType, out datas);

		List<KAchievement> proper = new List<KAchievement>();

		// 받아야하는 것 찾기
		for(int i = 0; i < datas.Count; i++)
		{
			KAchievement data = datas[i];

			// 이미 받은건
			if (data.m_tagetCount <= info.m_receivedCount)
				continue;

			// 목표치를 달성한 것
			if(data.m_tagetCount <= info.m_currentCount)
			{
				proper.Add(data);
			}
		}

		return proper;
	}

	void AddAchievementInfo(TypeDefine.W2AchievementInfo info)
	{
		KAchievement data = KMonoSingletonGeneratable<KDataManager>.Instance.GetAchievementData((eACHIEVEMENT_TYPE)info.m_achievementType, info.m_receivedCount);
		if (null == data)
			return;

		KItemData item = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(data.m_rewardItemIndex);

		GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_achieve");
		UILabel labDesc = KUtil.FindComponentByName<UILabel>(go, "desc");
		UILabel labRewardCount = KUtil.FindComponentByName<UILabel>(go, "reward_count");

		if (KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 1 || KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 4)
		{
			UILabel messageLabel = KUtil.FindComponentByName<UILabel>(go, "text");
			if (messageLabel)
			{
				messageLabel.width = 80;
			}
		}

		labDesc.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(data.m_langIdx);
		List<KAchievement> rewardList = GetRewardList(info);

		// With zero or one claimable tier, the current tier's reward is shown. With more, the
		// rewards are summed and the label turns yellow.
		if (rewardList.Count == 0 || rewardList.Count == 1)
		{
			labRewardCount.text = data.m_rewardItemCount.ToString();
		}
		else
		{
			int rewardSum = 0;

			for (int i = 0; i < rewardList.Count; i++)
			{
				rewardSum += rewardList[i].m_rewardItemCount;
				labRewardCount.text = rewardSum.ToString();
				labRewardCount.color = KUtil.ConvertColor(255.0f, 255.0f, 0.0f);
			}
				
		}

		KButton btn = go.GetComponentInChildren<KButton>();
		// The button's name carries the numeric achievement type. OnClickReward parses it back
		// with int.Parse.
		btn.name = info.m_achievementType.ToString();
		btn.GetComponent<UIDragScrollView>().scrollView = m_scrollView;

		UISlider attain = KUtil.FindComponentByName<UISlider>(go, "attainment");
		UILabel labPer = KUtil.FindComponentByName<UILabel>(go, "per");

		long currentCount = info.m_currentCount;
		long targetCount = data.m_tagetCount;
		labPer.text = KString.Format("{0} / {1}", currentCount, targetCount);
		float value = (float)currentCount / (float)targetCount;
		attain.value = value;
		// Reaching the target enables this row's button and marks the window as having something
		// to claim.
		if (value >= 1.0f)
		{
			m_isCompleteAchieve = true;
			value = 1.0f;

			btn.SetEnableButton(true);
			UIEventListener.Get(btn.gameObject).onClick = OnClickReward;
		}
		else
			btn.SetEnableButton(false);

		KUtil.AttachNodeIdentity(m_grid.gameObject, go);
	}

	void OnClickReward(GameObject go)
	{
		int index = int.Parse(go.name);

		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ACHIEVE(index);

		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_identify");
	}

	void OnClickRewardAll(GameObject go)
	{
		if (false == m_isCompleteAchieve)
			return;

		// -1 is the index sent to request every completed achievement at once.
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ACHIEVE(-1);
	}
}
