/*
 * A window shows the player's cumulative attendance day out of the maximum, the diamond count for
 * the current and next reward tiers, and a claim button. UpdateWindow reads the user's reward
 * index and tier data to fill the labels. Clicking claim asks for confirmation before the
 * accumulated-reward request is sent.
 */
using UnityEngine;

public class KAccumRewardWindow : KWindow
{
	UILabel m_labDay;
	UILabel m_labCurrentDiamond;
	UILabel m_labNextDiamond;
	KButton m_btnReward;

	public override bool Init()
	{
		base.Init();

		m_labDay = KUtil.FindComponentByName<UILabel>(gameObject, "lab_day");
		m_labCurrentDiamond = KUtil.FindComponentByName<UILabel>(gameObject, "lab_cur_diamond");
		m_labNextDiamond = KUtil.FindComponentByName<UILabel>(gameObject, "lab_next_diamond");
		m_btnReward = KUtil.FindComponentByName<KButton>(gameObject, "btn_reward");
		UIEventListener.Get(m_btnReward.gameObject).onClick = OnClickReward;

		InitGlobal();

		return true;
	}

	private void InitGlobal()
	{
		// For language index 1 only, the "text" label under "bot" is set to a width of 200.
		if (KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 1)
		{
			GameObject messageBox = KUtil.FindGameObjectByName(this.gameObject, "bot");
			UILabel messageLabel = KUtil.FindComponentByName<UILabel>(messageBox, "text");
			if (messageLabel)
			{
				messageLabel.width = 200;
			}
		}
	}

	public override void UpdateWindow()
	{
		int currentIndex = KMonoSingletonGeneratable<KMy>.Instance.User.m_attendRewardIndex;
		// The next tier is clamped to the last day. At the maximum day, current and next both show
		// the final tier.
		int nextIndex = currentIndex + 1;
		if(nextIndex > DEFINE.ACCUM_REWARD_MAX_DAY)
		{
			nextIndex = DEFINE.ACCUM_REWARD_MAX_DAY;
		}

		KAccumRewardData currentData = KMonoSingletonGeneratable<KDataManager>.Instance.GetAccumRewardData(currentIndex);
		KAccumRewardData nextData = KMonoSingletonGeneratable<KDataManager>.Instance.GetAccumRewardData(nextIndex);

		m_labDay.text = KString.Format("{0} / {1}", currentIndex, DEFINE.ACCUM_REWARD_MAX_DAY);

		// A missing current tier, such as index 0, is shown as zero diamonds. The next tier has no
		// such check.
		if (currentData == null)
			m_labCurrentDiamond.text = KString.Format("x {0}", 0);
		else
			m_labCurrentDiamond.text = KString.Format("x {0}", currentData.m_itemCount);
		m_labNextDiamond.text = KString.Format( "x {0}", nextData.m_itemCount);

		if (KMonoSingletonGeneratable<KMy>.Instance.User.m_attendRewardIndex < 1)
		{
			m_btnReward.SetEnableButton(false);
		}
		else
		{
			m_btnReward.SetEnableButton(true);
		}
	}

	void OnClickReward(GameObject go)
	{
		// The same rule that disables the button in UpdateWindow is checked again here, so nothing
		// is sent below index 1.
		if(KMonoSingletonGeneratable<KMy>.Instance.User.m_attendRewardIndex < 1)
		{
			return;
		}
		
		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText((int)eTEXT.MESSEGE_TEXT_40),
				KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText((int)eTEXT.MESSEGE_TEXT_32), (GameObject sender) =>
				{
					// The request is sent only from the callback passed to the message box, not
					// directly on click.
					KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ACCUM_REWARD();
				});
	}
}
