/*
 * Drives one reward cell in a package reward list. Init fills up to four bonus slots with item
 * icons and counts, sets a title that depends on the package's group type, and then sets the claim
 * button's caption, enabled state and click handler from the player's package progress.
 * InitWithIndex stores a one-based cell number before calling Init, and only the
 * PGI_NEW_CLIMBING_KING title reads that number, so cells of that type need InitWithIndex. A click
 * runs OnClickButton or OnClickRewardNewClimbingKing. Both look up the package info again and send
 * REQ_PACKAGE_REWARD for this cell's package and reward index.
 */
using System;

public class KPackageRewardItem : UnityEngine.MonoBehaviour
{
	private const int PACKAGE_REWARD_ITEM_MAX_COUNT = 4;

	private KPackageRewardData m_data;

	private UILabel m_title;

	private KButton m_button;

	private UILabel m_btnName;

	/// <summary>
	/// One entry per child object named bonus1 to bonus4, found again on every Init.
	/// </summary>
	private UnityEngine.GameObject[] m_goBonuss = new UnityEngine.GameObject[4];

	/// <summary>
	/// One-based position of this cell in its list, set by InitWithIndex. It is read only when
	/// building the PGI_NEW_CLIMBING_KING title.
	/// </summary>
	private int m_CellCount;

	public KPackageRewardItem()
	{
	}

	public void InitWithIndex(KPackageRewardData data, int Count)
	{
		// A zero-based list position becomes a one-based cell number. For example, Count 2 gives
		// cell 3.
		this.m_CellCount = Count + 1;
		this.Init(data);
	}

	public void Init(KPackageRewardData data)
	{
		this.m_data = data;
		// All four slots are looked up and hidden first, so a cell that is initialised again shows
		// no slots left over from earlier data.
		for (int i = 0; i < 4; i++)
		{
			int num = i + 1;
			this.m_goBonuss[i] = KUtil.FindGameObjectByName(base.gameObject, KString.Format("bonus{0}", num), true);
			this.m_goBonuss[i].SetActive(false);
		}
		// Only as many slots as there are item indexes are shown again. Slot j reads
		// m_itemIndexs[j] and m_itemCounts[j] in parallel, so the counts list needs an entry for
		// every index.
		for (int j = 0; j < this.m_data.m_itemIndexs.Count; j++)
		{
			this.m_goBonuss[j].SetActive(true);
			KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(this.m_data.m_itemIndexs[j]);
			UITexture uITexture = KUtil.FindComponentByName<UITexture>(this.m_goBonuss[j], "bonus_img");
			// The icon is loaded from Resources under texture/icon/ by the item's image name. A
			// missing asset makes the as-cast yield null, which leaves the texture empty.
			uITexture.mainTexture = (UnityEngine.Resources.Load(KString.Format("texture/icon/{0}", itemData.m_image)) as UnityEngine.Texture);
			UILabel uILabel = KUtil.FindComponentByName<UILabel>(this.m_goBonuss[j], "bonus_count");
			// For example, a count of 5 shows "x 5".
			uILabel.text = KString.Format("x {0}", this.m_data.m_itemCounts[j]);
		}
		this.m_title = KUtil.FindComponentByName<UILabel>(base.gameObject, "title");
		this.m_button = KUtil.FindComponentByName<KButton>(base.gameObject, "btn");
		// The button caption is the first UILabel found under the button object.
		this.m_btnName = this.m_button.gameObject.GetComponentInChildren<UILabel>();
		KPackageData packageShopData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageShopData((int)this.m_data.m_packageIndex);
		ePACKAGE_TYPE groupID = (ePACKAGE_TYPE)packageShopData.m_groupID;
		// The title text depends on the package's group. A group not listed here leaves the title
		// label unchanged.
		switch (groupID)
		{
		case ePACKAGE_TYPE.PGI_GROW:
			// For example, m_condition1 of 10 gives "10Lv".
			this.m_title.text = KString.Format("{0}Lv", new object[]
			{
				this.m_data.m_condition1
			});
			break;
		case ePACKAGE_TYPE.PGI_ADVENTURE_KING:
			this.m_title.text = KString.Format("{0}{1}", new object[]
			{
				this.m_data.m_condition1,
				KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(163)
			});
			break;
		case ePACKAGE_TYPE.PGI_ATTENDANCE:
			this.m_title.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(162);
			break;
		case ePACKAGE_TYPE.PGI_CLIMBING_KING:
			this.m_title.text = KString.Format("{0}{1}", new object[]
			{
				this.m_data.m_condition1,
				KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(163)
			});
			break;
		case ePACKAGE_TYPE.PGI_NEW_CLIMBING_KING:
			// Language index 3 uses UI text 7016 as a format string that takes the cell number.
			// Index 1 builds ordinal suffixes. Every other language appends text 7016 after the
			// number.
			if (KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 3)
			{
				this.m_title.text = KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7016), new object[]
				{
					this.m_CellCount
				});
			}
			else if (KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 1)
			{
				string text = KString.Format("{0}{1}", this.m_CellCount, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7016));
				// Only 1 and 21 get "st", 2 and 22 get "nd", and 3 and 23 get "rd". Every other
				// number keeps text 7016 as its suffix, so 22 gives "22nd" while 4 gives "4"
				// followed by text 7016.
				if (this.m_CellCount == 1 || this.m_CellCount == 21)
				{
					text = KString.Format("{0}{1}", this.m_CellCount, "st");
				}
				else if (this.m_CellCount == 2 || this.m_CellCount == 22)
				{
					text = KString.Format("{0}{1}", this.m_CellCount, "nd");
				}
				else if (this.m_CellCount == 3 || this.m_CellCount == 23)
				{
					text = KString.Format("{0}{1}", this.m_CellCount, "rd");
				}
				this.m_title.text = text;
			}
			else
			{
				this.m_title.text = KString.Format("{0}{1}", this.m_CellCount, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7016));
			}
			break;
		}
		KPackageInfo packageInfoByPackageIndex = KMonoSingletonGeneratable<KPackageManager>.Instance.GetPackageInfoByPackageIndex((int)this.m_data.m_packageIndex);
		// With no package info, the button is hidden and no handler is wired, so the button setup
		// below is skipped.
		if (packageInfoByPackageIndex == null)
		{
			this.m_button.gameObject.SetActive(false);
			return;
		}
		// In every group, a cell whose m_rewardIndex is at or below m_receivedIdx shows UI text
		// 164 and stays disabled. The groups differ only in how a higher cell becomes claimable.
		switch ((ePACKAGE_TYPE)packageShopData.m_groupID)
		{
		case ePACKAGE_TYPE.PGI_GROW:
			// Worked case: with m_receivedIdx 2, this cell's rewardIndex 3 and m_condition1 20,
			// the button is enabled only once the champion's level is at least 20.
			if (packageInfoByPackageIndex.m_receivedIdx >= this.m_data.m_rewardIndex)
			{
				this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(164);
				this.m_button.SetEnableButton(false);
			}
			else if (this.m_data.m_condition1 <= (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level)
			{
				this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(107);
				// The onClick delegate is assigned rather than added, so calling Init again does
				// not stack handlers.
				UIEventListener.Get(this.m_button.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickButton);
				this.m_button.SetEnableButton(true);
			}
			else
			{
				this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(107);
				this.m_button.SetEnableButton(false);
			}
			break;
		case ePACKAGE_TYPE.PGI_ADVENTURE_KING:
			if (packageInfoByPackageIndex.m_receivedIdx >= this.m_data.m_rewardIndex)
			{
				this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(164);
				this.m_button.SetEnableButton(false);
			}
			else if (this.m_data.m_condition1 <= KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber)
			{
				this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(107);
				UIEventListener.Get(this.m_button.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickButton);
				this.m_button.SetEnableButton(true);
			}
			else
			{
				this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(107);
				this.m_button.SetEnableButton(false);
			}
			break;
		case ePACKAGE_TYPE.PGI_CLIMBING_KING:
			if (packageInfoByPackageIndex.m_receivedIdx >= this.m_data.m_rewardIndex)
			{
				this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(164);
				this.m_button.SetEnableButton(false);
			}
			else if (this.m_data.m_condition1 <= KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber)
			{
				this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(107);
				UIEventListener.Get(this.m_button.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickButton);
				this.m_button.SetEnableButton(true);
			}
			else
			{
				this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(107);
				this.m_button.SetEnableButton(false);
			}
			break;
		case ePACKAGE_TYPE.PGI_ATTENDANCE:
		{
			if (packageInfoByPackageIndex.m_receivedIdx >= this.m_data.m_rewardIndex)
			{
				this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(164);
				this.m_button.SetEnableButton(false);
				break;
			}
			// The received time is turned into a string and parsed back into a DateTime. Only the
			// day of the month is compared with today's.
			DateTime t = DateTime.Parse(packageInfoByPackageIndex.m_receivedDateTime.ToString());
			// Only the next reward index can be enabled. For example, with m_receivedIdx 4, only
			// the cell with rewardIndex 5 is enabled, and only when its day of the month differs
			// from today's.
			if (t.Day != DateTime.Now.Day && packageInfoByPackageIndex.m_receivedIdx + 1 == this.m_data.m_rewardIndex)
			{
				this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(107);
				UIEventListener.Get(this.m_button.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickButton);
				this.m_button.SetEnableButton(true);
				break;
			}
			this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(107);
			this.m_button.SetEnableButton(false);
			break;
		}
		case ePACKAGE_TYPE.PGI_NEW_CLIMBING_KING:
			if (packageInfoByPackageIndex.m_receivedIdx >= this.m_data.m_rewardIndex)
			{
				this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(164);
				this.m_button.SetEnableButton(false);
			}
			else
			{
				DateTime t2 = DateTime.Parse(packageInfoByPackageIndex.m_receivedDateTime.ToString());
				if (t2.Day != DateTime.Now.Day)
				{
					// Claimable cells run from m_receivedIdx + 1 to m_receivedIdx +
					// m_receivedDiffDay. For example, m_receivedIdx 3 with a diff of 2 enables
					// reward indexes 4 and 5.
					if (packageInfoByPackageIndex.m_receivedIdx < this.m_data.m_rewardIndex && this.m_data.m_rewardIndex <= packageInfoByPackageIndex.m_receivedIdx + packageInfoByPackageIndex.m_receivedDiffDay)
					{
						this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7004);
						// This handler skips the next-index check, because several cells can be
						// open at the same moment.
						UIEventListener.Get(this.m_button.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickRewardNewClimbingKing);
						this.m_button.SetEnableButton(true);
					}
					else
					{
						this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7004);
						this.m_button.SetEnableButton(false);
					}
				}
				else
				{
					this.m_btnName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7004);
					this.m_button.SetEnableButton(false);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Re-reads the package info at click time instead of relying on what Init saw. When
	/// m_receivedIdx is 0, any cell's request is sent. Otherwise only rewardIndex m_receivedIdx + 1
	/// is sent, and any other cell shows a message box with texts 200 and 175.
	/// </summary>
	private void OnClickButton(UnityEngine.GameObject go)
	{
		KPackageInfo packageInfoByPackageIndex = KMonoSingletonGeneratable<KPackageManager>.Instance.GetPackageInfoByPackageIndex((int)this.m_data.m_packageIndex);
		if (packageInfoByPackageIndex == null)
		{
			return;
		}
		if (packageInfoByPackageIndex.m_receivedIdx == 0)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PACKAGE_REWARD(packageInfoByPackageIndex.m_ID, (int)this.m_data.m_packageIndex, this.m_data.m_rewardIndex);
			return;
		}
		int num = packageInfoByPackageIndex.m_receivedIdx + 1;
		if (num != this.m_data.m_rewardIndex)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(175), null, null, false);
			return;
		}
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PACKAGE_REWARD(packageInfoByPackageIndex.m_ID, (int)this.m_data.m_packageIndex, this.m_data.m_rewardIndex);
	}

	/// <summary>
	/// Sends the request for this cell with no order check. The range check happened when Init
	/// enabled the button.
	/// </summary>
	private void OnClickRewardNewClimbingKing(UnityEngine.GameObject go)
	{
		KPackageInfo packageInfoByPackageIndex = KMonoSingletonGeneratable<KPackageManager>.Instance.GetPackageInfoByPackageIndex((int)this.m_data.m_packageIndex);
		if (packageInfoByPackageIndex == null)
		{
			return;
		}
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PACKAGE_REWARD(packageInfoByPackageIndex.m_ID, (int)this.m_data.m_packageIndex, this.m_data.m_rewardIndex);
	}
}
