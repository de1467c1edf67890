/*
 * Runs a gamble shop window. Init finds the UI widgets, wires the three price tabs and the Spine
 * effect's sound events, and builds the GOLD list. SetPriceType rebuilds the grid with one cell
 * for each gamble entry of the chosen price type, and names each cell by its data index so
 * OnClickGamble can look the entry up again. Cell clicks check warehouse space and currency, then
 * either open the select window or send a network request. PlayEnchantResultFx blocks UI input,
 * plays the shared "enchant" animation followed by "success" or "fail", and then unblocks input
 * and refreshes the lobby and item views.
 */
using UnityEngine;
using System.Collections;
using System;
using Spine.Unity;
using Spine;

public class KGambleWindow : KWindow
{
	UIScrollView m_scrollView;
	UIGrid m_grid;
	GameObject m_goEnchantFx;
	SkeletonAnimation m_spine;
	UISlider m_sldAccumReward;
	UILabel m_labAccumCount;
	UIButton m_btnAccumReward;
	UILabel m_labIgnotCount;
	ePRICE_TYPE m_currentPriceType;

	public override bool Init()
	{
		base.Init();

		m_scrollView = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");
		m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
		m_goEnchantFx = KUtil.FindGameObjectByName(gameObject, "enchant_fx", true);
		m_spine = KUtil.FindComponentByName<SkeletonAnimation>(m_goEnchantFx, "enchant_spine");
		// Spine events raised during the effect animations are routed by event name to
		// OnEnchantSound.
		m_spine.state.Event += OnEnchantSound;
		// Clearing the track and applying it immediately with Update(0f) leaves the skeleton
		// without a previous pose before the effect object is hidden.
		m_spine.AnimationState.ClearTrack(0);
		m_spine.AnimationState.Update(0f);
		m_goEnchantFx.SetActive(false);
		m_sldAccumReward = KUtil.FindComponentByName<UISlider>(gameObject, "attainment");
		m_labAccumCount = KUtil.FindComponentByName<UILabel>(gameObject, "per");
		m_btnAccumReward = KUtil.FindComponentByName<UIButton>(gameObject, "btn_accum");
		m_labIgnotCount = KUtil.FindComponentByName<UILabel>(gameObject, "ignot_count");

		// Tab object names must match ePRICE_TYPE member names exactly, because OnClickTab turns
		// go.name back into the enum with Enum.Parse.
		GameObject tab = KUtil.FindGameObjectByName(gameObject, "GOLD", true);
		UIEventListener.Get(tab).onClick = OnClickTab;
		tab = KUtil.FindGameObjectByName(gameObject, "DIAMOND", true);
		UIEventListener.Get(tab).onClick = OnClickTab;
		tab = KUtil.FindGameObjectByName(gameObject, "MILEAGE", true);
		UIEventListener.Get(tab).onClick = OnClickTab;

		SetPriceType(ePRICE_TYPE.GOLD);
		return true;
	}

	public override void UpdateWindow()
	{
		int count = KMonoSingletonGeneratable<KMy>.Instance.m_gambleFeverCount;
		m_labAccumCount.text = KString.Format("{0} / {1}", count, DEFINE.GAMBLE_REWARD_MAX_COUNT);
		// Ratio for the slider. For example, 5 of 10 gives 0.5 and leaves the button disabled;
		// once count reaches the maximum the ratio hits 1 and the reward button becomes clickable.
		float per = (float)count / (float)DEFINE.GAMBLE_REWARD_MAX_COUNT;
		m_sldAccumReward.value = per;
		// 1 이상일때는 버튼을 활성화 시키고 내부 처리를 캔슬한다.
		if(per >= 1f)
		{
			m_btnAccumReward.isEnabled = true;
			// Plain assignment replaces any earlier handler, so calling UpdateWindow repeatedly
			// does not stack reward clicks.
			UIEventListener.Get(m_btnAccumReward.gameObject).onClick = OnClickGambleReward;
		}
		else
		{
			m_btnAccumReward.isEnabled = false;
		}
		m_labIgnotCount.text = KString.FormatSubstring("{0:N}", ".", KMonoSingletonGeneratable<KMy>.Instance.User.GetItemCountByIndex(19));
	}

	void SetPriceType(ePRICE_TYPE type)
	{
		m_currentPriceType = type;

		// Removes the previous tab's cells before the list is rebuilt for the new price type.
		NGUITools.DestroyChildren(m_grid.transform);

		for(int i = 0; i < KMonoSingletonGeneratable<KDataManager>.Instance.m_gambleDatas.Count; ++i)
		{
			KGambleData data = KMonoSingletonGeneratable<KDataManager>.Instance.m_gambleDatas[i];
			if(data.m_priceType != type)
				continue;

			GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_gamble");

			// Lets a drag that starts on a cell scroll the list instead of being absorbed by the
			// cell.
			UIDragScrollView dv = go.AddComponent<UIDragScrollView>();
			dv.scrollView = m_scrollView;

			KUtil.AttachNodeIdentity(m_grid.gameObject, go);
			// The cell name carries the gamble data index. OnClickGamble parses it back with
			// int.Parse, so this name must stay a plain integer.
			go.name = data.m_index.ToString();

			UILabel labDesc = KUtil.FindComponentByName<UILabel>(go, "desc");
			labDesc.text = KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3035),
				KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(data.m_typeLangIdx));

			UITexture texItem = KUtil.FindComponentByName<UITexture>(go, "item_img");
			texItem.mainTexture = Resources.Load("texture/icon/" + data.m_imageName) as Texture;

			UILabel labName = KUtil.FindComponentByName<UILabel>(go, "name");
			labName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(data.m_langIdx);

			UISprite sprPrice = KUtil.FindComponentByName<UISprite>(go, "price_img");
			// After the filter above, data.m_priceType equals type here. A price type not listed
			// keeps the prefab's default sprite.
			switch(data.m_priceType)
			{
			case ePRICE_TYPE.DIAMOND:		sprPrice.spriteName = "inven_003";		break;
			case ePRICE_TYPE.GOLD:			sprPrice.spriteName = "inven_010";		break;
			case ePRICE_TYPE.MILEAGE:		sprPrice.spriteName = "inven_000";		break;
			}

			UILabel labPrice = KUtil.FindComponentByName<UILabel>(go, "price");
			labPrice.text = KString.FormatSubstring("{0:N}", ".", data.m_price);


			UIEventListener.Get(go).onClick = OnClickGamble;
		}

		// Runs after all cells are added so the scroll view and grid lay out the new set from the
		// top.
		m_scrollView.ResetPosition();
		m_grid.Reposition();
	}

	public void PlayEnchantResultFx(ulong itemID)
	{
		// Input stays blocked until one of the effect coroutines finishes and unblocks it. NORMAL
		// and RARE items take the fail effect, and LEGEND and SET items take the success effect.
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);

		// The item is looked up in the user's inventory by ID, so it must already be present there
		// when this is called.
		KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(itemID);

		switch(item.m_class)
		{
		case eITEM_CLASS.NORMAL:
		case eITEM_CLASS.RARE:
			StartCoroutine(CoEnchantFailFx(item));
			break;
		case eITEM_CLASS.LEGEND:
		case eITEM_CLASS.SET:
			StartCoroutine(CoEnchantSuccessFx(item));
			break;
		}
	}

	/// <summary>
	/// Plays the shared intro once and yields until Spine reports the track entry complete.
	/// Update(0f) applies the first frame at once, right after the object is activated.
	/// </summary>
	IEnumerator CoEnchantFx()
	{
		m_goEnchantFx.SetActive(true);
		m_spine.AnimationState.ClearTrack(0);
		TrackEntry entry = m_spine.AnimationState.SetAnimation(0, "enchant", false);
		m_spine.AnimationState.Update(0f);
		yield return new WaitForSpineAnimationComplete(entry);
	}

	/// <summary>
	/// CoEnchantFx is started by name, so renaming that method stops the intro from being found.
	/// This coroutine resumes only after the intro completes.
	/// </summary>
	IEnumerator CoEnchantSuccessFx(KItem item)
	{
		// 스파인 방식
		yield return StartCoroutine("CoEnchantFx");

		m_spine.AnimationState.ClearTrack(0);
		TrackEntry entry = m_spine.AnimationState.SetAnimation(0, "success", false);
		m_spine.AnimationState.Update(0f);

		yield return new WaitForSpineAnimationComplete(entry);

		// Teardown order: hide the effect, unblock input, refresh lobby goods, then create the
		// item UI before showing the item in it.
		m_goEnchantFx.SetActive(false);
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
		KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
		KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem(item);
	}

	IEnumerator CoEnchantFailFx(KItem item)
	{
		// 스파인 방식
		yield return StartCoroutine("CoEnchantFx");

		m_spine.AnimationState.ClearTrack(0);
		TrackEntry entry = m_spine.AnimationState.SetAnimation(0, "fail", false);
		m_spine.AnimationState.Update(0f);

		yield return new WaitForSpineAnimationComplete(entry);

		m_goEnchantFx.SetActive(false);
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
		KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
		KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem(item);
	}

	/// <summary>
	/// Every listed event plays the hammer sound. "success" and "fail" also play a result sound,
	/// and any other event name plays nothing.
	/// </summary>
	void OnEnchantSound(TrackEntry trackEntry, Spine.Event e)
	{
		switch(e.Data.Name)
		{
		case "kwang":
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_enchant_hammer_001");
			break;
		case "success":
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_enchant_hammer_001");
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_enchant_success");
			break;
		case "fail":
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_enchant_hammer_001");
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_enchant_fail");
			break;
		}
	}

	void OnClickTab(GameObject go)
	{
		// Enum.Parse throws if the tab's name is not a member of ePRICE_TYPE.
		ePRICE_TYPE type = (ePRICE_TYPE)Enum.Parse(typeof(ePRICE_TYPE), go.name);
		SetPriceType(type);
	}

	/// <summary>
	/// Assigned only once UpdateWindow sees the fever ratio at 1 or above.
	/// </summary>
	void OnClickGambleReward(GameObject go)
	{
		// 보상 눌렀을 때 창고가 가득차면 안됌
		if(KMonoSingletonGeneratable<KMy>.Instance.User.IsFullWarehouse() == true)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(16));
			return;
		}
		// 서버에 소환요청한다.
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GAMBLE_FEVER();
	}

	void OnClickGamble(GameObject go)
	{
		// Recovers the data index stored in the cell name by SetPriceType.
		int index = int.Parse(go.name);
		KGambleData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetGambleData(index);

		// 창고가 가득차면 안됌. 정령컨택 소환회는 예외처리된다.
		if(data.m_index != 1010 && KMonoSingletonGeneratable<KMy>.Instance.User.IsFullWarehouse() == true)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(16));
			return;
		}

		switch(data.m_priceType)
		{
		case ePRICE_TYPE.DIAMOND:
			// Too few diamonds still proceeds when the user has at least one stone count. For
			// example, price 300 with 100 diamonds and a count of 1 opens the select window, while
			// a count of 0 shows the message and stops.
			if(data.m_price > KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond)
			{
				// 보석이 부족할때 정령컨택 소환횟수가 있으면 진행가능하게 해준다.
				if(KMonoSingletonGeneratable<KMy>.Instance.User.GetGambleStonCount() < 1)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(17));
					break;
				}
			}
			// Diamond and gold purchases are not sent from here. They open the select window with
			// this gamble index.
			KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGambleSelect();
			KMonoSingletonGeneratable<KGUI>.Instance.GambleSelectWindow.SetGambleIndex(index);
			break;
		case ePRICE_TYPE.GOLD:
			// The comparison is strict, so gold exactly equal to the price is enough.
			if(data.m_price > KMonoSingletonGeneratable<KMy>.Instance.User.m_gold)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(18));
				break;
			}
			// UI창에 뜨는 메세지
			KMonoSingletonGeneratable<KGUI>.Instance.CreateUIGambleSelect();
			KMonoSingletonGeneratable<KGUI>.Instance.GambleSelectWindow.SetGambleIndex(index);
			break;
		// Mileage skips the select window. REQ_GAMBLE(index, 1) is sent only from the OK callback
		// of the confirmation box, and Cancel sends nothing.
		case ePRICE_TYPE.MILEAGE:
			// 마일리지가 확인 큐브확률이 0으로 나와 한번 더 묻지 말고 에러 처리.
			if (data.m_price > KMonoSingletonGeneratable<KMy>.Instance.User.m_mPoint)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(20));
			}
			else
			{
				// 확인 후 Send
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL
					, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200)
					, KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(19), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(data.m_langIdx))
					, (sender) => { KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GAMBLE(index, 1); }
				);
			}
			break;
		}
	}
}
