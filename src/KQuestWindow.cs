/*
 * Shows the current quest picked by CurrentQuestIndex: reward icon, grade sprites, reward count,
 * and a mission line with progress. The whole window is hidden when no quest data exists.
 * UpdateQuest also sets m_isComplete and the "new" marker, and OnClickReward acts on the state
 * left by the last UpdateQuest. A claim is sent only in the lobby, and rewards other than
 * consumables also need a free inventory slot. UpdateQuestProgress refreshes only the mission
 * text.
 */
using UnityEngine;

public class KQuestWindow : KWindow
{
	private UILabel m_labMission;

	private UITexture m_texItemIcon;

	private UISprite m_sprItemGradeOutline;

	private UISprite m_sprItemGradeBoard;

	private UILabel m_labCount;

	private GameObject m_goNew;

	/// <summary>
	/// Set only by UpdateQuest. OnClickReward does nothing while it is false.
	/// </summary>
	private bool m_isComplete;

	public KQuestWindow()
	{
	}

	public override bool Init()
	{
		base.Init();
		this.m_labMission = KUtil.FindComponentByName<UILabel>(base.gameObject, "lab_mission");
		this.m_texItemIcon = KUtil.FindComponentByName<UITexture>(base.gameObject, "icon");
		this.m_labCount = KUtil.FindComponentByName<UILabel>(base.gameObject, "count");
		this.m_sprItemGradeOutline = KUtil.FindComponentByName<UISprite>(base.gameObject, "grade_outline");
		this.m_sprItemGradeBoard = KUtil.FindComponentByName<UISprite>(base.gameObject, "grade_board");
		this.m_goNew = KUtil.FindGameObjectByName(base.gameObject, "new", true);
		this.m_goNew.SetActive(false);
		GameObject go = KUtil.FindGameObjectByName(base.gameObject, "btn_quest_reward", true);
		UIEventListener.Get(go).onClick = new UIEventListener.VoidDelegate(this.OnClickReward);
		return true;
	}

	public override void UpdateWindow()
	{
		this.UpdateQuest();
	}

	public void UpdateQuestProgress()
	{
		KQuest questData = KMonoSingletonGeneratable<KDataManager>.Instance.GetQuestData(KMonoSingletonGeneratable<KQuestManager>.Instance.CurrentQuestIndex);
		if (questData == null)
		{
			base.gameObject.SetActive(false);
			return;
		}
		// Uses CurrentQuestProgress, while UpdateQuest's non-review text uses
		// CurrentQuestTempProgress. The result has the form "text\n(3/10)".
		this.m_labMission.text = KString.Format("{0}\n({1}/{2})", new object[]
		{
			KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(questData.m_langIdx),
			KMonoSingletonGeneratable<KQuestManager>.Instance.CurrentQuestProgress,
			questData.m_tagetCount
		});
	}

	public void UpdateQuest()
	{
		KQuest questData = KMonoSingletonGeneratable<KDataManager>.Instance.GetQuestData(KMonoSingletonGeneratable<KQuestManager>.Instance.CurrentQuestIndex);
		if (questData == null)
		{
			base.gameObject.SetActive(false);
			return;
		}
		KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(questData.m_rewardItemIndex);
		// Without item data, the icon falls back to the drop-item entry for the quest's item type.
		if (itemData != null)
		{
			this.m_texItemIcon.mainTexture = (UnityEngine.Resources.Load(KString.Format("texture/icon/{0}", itemData.m_image)) as UnityEngine.Texture);
		}
		else
		{
			KDropItemData dropItemDataByType = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType(questData.m_itemType);
			this.m_texItemIcon.mainTexture = (UnityEngine.Resources.Load(KString.Format("texture/icon/{0}", dropItemDataByType.m_imageName)) as UnityEngine.Texture);
		}
		string text;
		string text2;
		// The item class selects the board and outline sprite names, returned through the out
		// parameters.
		KItem.GetSpriteNameByClass(questData.m_itemClass, out text, out text2);
		this.m_sprItemGradeBoard.spriteName = text;
		this.m_sprItemGradeOutline.spriteName = text2;
		this.m_labCount.text = questData.m_rewardItemCount.ToString();
		// Review quests show cleared floors against m_conditionFloor, and only when
		// m_conditionFloor is above 0. Otherwise their mission text is left as it was.
		if (questData.m_type == eQUEST_TYPE.REVIEW)
		{
			if (questData.m_conditionFloor > 0)
			{
				this.m_labMission.text = KString.Format("{0}\n({1}/{2})", new object[]
				{
					KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(questData.m_langIdx),
					KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber,
					questData.m_conditionFloor
				});
			}
		}
		else
		{
			this.m_labMission.text = KString.Format("{0}\n({1}/{2})", new object[]
			{
				KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(questData.m_langIdx),
				KMonoSingletonGeneratable<KQuestManager>.Instance.CurrentQuestTempProgress,
				questData.m_tagetCount
			});
		}
		// Completion needs all three: progress at or above the target, cleared floor at or above
		// m_conditionFloor, and level at or above m_conditionLevel. For example, progress 10/10 at
		// floor 4 with a floor condition of 5 stays incomplete.
		if (KMonoSingletonGeneratable<KQuestManager>.Instance.CurrentQuestProgress >= questData.m_tagetCount)
		{
			if (questData.m_conditionFloor <= (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber && questData.m_conditionLevel <= KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level)
			{
				this.m_isComplete = true;
				this.m_goNew.SetActive(true);
			}
			else
			{
				this.m_isComplete = false;
				this.m_goNew.SetActive(false);
			}
		}
		else
		{
			this.m_isComplete = false;
			this.m_goNew.SetActive(false);
		}
	}

	private void OnClickReward(UnityEngine.GameObject go)
	{
		if (KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() != eSCENE_TYPE.LOBBY)
		{
			return;
		}
		if (!this.m_isComplete)
		{
			return;
		}
		KQuest questData = KMonoSingletonGeneratable<KDataManager>.Instance.GetQuestData(KMonoSingletonGeneratable<KQuestManager>.Instance.CurrentQuestIndex);
		// A non-consumable reward needs at least one free slot. With no free slot, a message box
		// shows and nothing is sent.
		if (questData.m_itemType != eITEM_TYPE.CONSUMABLE)
		{
			int remainSlot = KMonoSingletonGeneratable<KMy>.Instance.User.GetRemainSlot();
			if (1 > remainSlot)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(14), null, null, false);
				return;
			}
		}
		if (questData.m_type == eQUEST_TYPE.REVIEW)
		{
			string message = KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(146), KMonoSingletonGeneratable<KMy>.Instance.User.m_name);
			// Review quests open a confirm box whose OK callback opens a URL. The request below is
			// sent straight away either way and does not wait for the answer.
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), message, delegate(UnityEngine.GameObject sender)
			{
				Application.OpenURL("market://details?id=com.example.game");
			}, null, false);
		}
		// The request uses the current quest index as it is at click time.
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_QUEST_REWARD(KMonoSingletonGeneratable<KQuestManager>.Instance.CurrentQuestIndex);
	}
}
