/*
 * Spawns floating text prefabs through KResourceManager on the UI_EX layer: damage numbers, heal
 * and mana numbers, buff labels and queued item-pickup icons. The damage, heal and buff methods do
 * nothing unless SetVisible(true) was called, while pickups bypass that flag. Pickups are queued
 * by AddGetItem and shown one at a time by a coroutine that ActiveGetItemFont starts, guarded by
 * m_isGetItemProcessing so only one runner drains the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KDamageData
{
	public int actorId;
	public int monsterIndex;
	public string ActorName;
	public eELEMENT elementType;
	public float damage;
	public int count;
}

public class KGetItemData
{
	public int m_itemIdx;
	public int m_count;
}

public class KDamageFontManager : KMonoSingletonGeneratable<KDamageFontManager>
{
	bool m_visible = false;
	Coroutine m_handle = null;
	/// <summary>
	/// True while CoCreateGetItemFont is draining m_getItemDatas; it blocks a second runner from
	/// starting.
	/// </summary>
	private bool m_isGetItemProcessing;
	List<KGetItemData> m_getItemDatas = new List<KGetItemData>();

	public void SetVisible(bool visible)
	{
		m_visible = visible;
	}

	public bool Init()
	{
		return true;
	}

	public void Clear()
	{
		// Stopping the coroutine leaves its flag set, so the flag is reset here; otherwise
		// ActiveGetItemFont would never start a runner again.
		StopAllCoroutines();
		m_isGetItemProcessing = false;
		m_getItemDatas.Clear();
	}

	public void ActiveGetItemFont()
	{
		if (m_isGetItemProcessing == false)
		{
			// Started by name; entries added while it runs are picked up by its while loop, so
			// callers only need to call this after queuing.
			StartCoroutine("CoCreateGetItemFont");
		}
	}

	public void AddGetItem( int itemIdx , int count )
	{
		KGetItemData data = new KGetItemData();
		data.m_itemIdx = itemIdx;
		data.m_count = count;
		m_getItemDatas.Add(data);
	}

	IEnumerator CoCreateGetItemFont()
	{
		m_isGetItemProcessing = true;

		while(m_getItemDatas.Count > 0)
		{
			// The wait comes before each entry: three queued pickups appear at about 0.5 s, 1.0 s
			// and 1.5 s.
			yield return new WaitForSeconds(0.5f);

			KGetItemData data = m_getItemDatas[0]; 

			GameObject goFont = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("etc/get_item");
			KUtil.SetLayer(goFont, LayerMask.NameToLayer("UI_EX"));
			// Placed at the champion's current position, not at where the item was.
			goFont.transform.position = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.TM.position; 

			UITexture texImg = KUtil.FindComponentByName<UITexture>(goFont, "img");
			UILabel labCount = KUtil.FindComponentByName<UILabel>(goFont, "count");

			KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(data.m_itemIdx);

			texImg.mainTexture = Resources.Load(KString.Format("texture/icon/{0}",itemData.m_image)) as Texture;
			labCount.text = data.m_count.ToString();
			// Removed only after display, so the head entry stays in the list during the wait and
			// Clear can drop it.
			m_getItemDatas.RemoveAt(0);
		}

		m_isGetItemProcessing = false; 
	}

	public void AddHealFont(Vector3 pos, float heal)
	{
		if (!m_visible)
			return;

		GameObject goMain = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("etc/dmg001");

		goMain.transform.position = pos;

		KUtil.SetLayer(goMain, LayerMask.NameToLayer("UI_EX"));

		UILabel labelText = goMain.GetComponentInChildren<UILabel>();
		// Uses float ToString, so fractions show as they are, unlike AddDamageFont, which
		// truncates.
		labelText.text = heal.ToString();
		labelText.gradientTop = Color.green;
		labelText.gradientBottom = Color.yellow;
	}
	/// <summary>
	/// Same prefab as AddHealFont; only the gradient differs, blue over yellow instead of green
	/// over yellow.
	/// </summary>
	public void AddHealMPFont(Vector3 pos, float heal)
	{
		if (!m_visible)
			return;

		GameObject goMain = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("etc/dmg001");

		goMain.transform.position = pos;

		KUtil.SetLayer(goMain, LayerMask.NameToLayer("UI_EX"));

		UILabel labelText = goMain.GetComponentInChildren<UILabel>();
		labelText.text = heal.ToString();
		labelText.gradientTop = Color.blue;
		labelText.gradientBottom = Color.yellow;
	}

	public void AddBuffFont(Vector3 pos, eBUFF_FONT type)
	{
		if (!m_visible)
			return;

		GameObject goMain = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("etc/buff");

		goMain.transform.position = pos;

		KUtil.SetLayer(goMain, LayerMask.NameToLayer("UI_EX"));

		UILabel labelText = goMain.GetComponentInChildren<UILabel>();

		// Types without a case keep whatever text and colour the etc/buff prefab carries.
		switch (type)
		{
			case eBUFF_FONT.IMMUNE:
				labelText.text = "IMMUNE";
				labelText.color = KUtil.ConvertColor(152f, 38f, 236f);
				break;
			case eBUFF_FONT.ATK_UP:
				labelText.text = "+ POWER";
				labelText.color = Color.green;
				break;
			case eBUFF_FONT.ATK_DOWN:
				labelText.text = "- POWER";
				labelText.color = Color.red;
				break;
			case eBUFF_FONT.RANGE_DOWN:
				labelText.text = "- RANGE";
				labelText.color = Color.red;
				break;
			case eBUFF_FONT.HEAL_DOWN:
				labelText.text = "- HEALING";
				labelText.color = Color.red;
				break;
			case eBUFF_FONT.DEF_UP:
				labelText.text = "+ DEFENSE";
				labelText.color = Color.green;
				break;
			case eBUFF_FONT.DEF_DOWN:
				labelText.text = "- DEFENSE";
				labelText.color = Color.red;
				break;
			case eBUFF_FONT.ATK_SPEED_UP:
				labelText.text = "+ ATTACK SPEED";
				labelText.color = Color.green;
				break;
			case eBUFF_FONT.ATK_SPEED_DOWN:
				labelText.text = "- ATTACK SPEED";
				labelText.color = Color.red;
				break;
			case eBUFF_FONT.HEAL:
				labelText.text = "+ HP";
				labelText.color = Color.green;
				break;
			case eBUFF_FONT.SUCK:
				labelText.text = "VAMPIRE";
				labelText.color = Color.red;
				break;
			case eBUFF_FONT.STUN:
				labelText.text = "STUN";
				labelText.color = Color.yellow;
				break;
			case eBUFF_FONT.FREEZE:
				labelText.text = "FREEZING";
				labelText.color = KUtil.ConvertColor(38f, 220f, 236f);
				break;
			case eBUFF_FONT.SLOW:
				labelText.text = "SLOW";
				labelText.color = KUtil.ConvertColor(38f, 162f, 238f);
				break;
			case eBUFF_FONT.RAGE_MODE:
				labelText.text = "CRAZY";
				labelText.color = Color.red;
				break;
			case eBUFF_FONT.DODGE:
				labelText.text = "DODGE";
				labelText.color = KUtil.ConvertColor(236f, 182f, 38f);
				break;
			case eBUFF_FONT.POISON:
				labelText.text = "POISONING";
				labelText.color = Color.green;
				break;
			case eBUFF_FONT.BURN:
				labelText.text = "BURN";
				labelText.color = Color.red;
				break;
		}
	}

	/// <summary>
	/// LIGHT and DARK both give magenta and lift pos by 0.5 through the ref; any other element is
	/// yellow on a critical and white otherwise.
	/// </summary>
	Color GetDamageColor(eELEMENT element, bool critical, ref Vector3 pos)
	{
		Color color = Color.white;

		switch (element)
		{
		case eELEMENT.LIGHT:
			color = new Color(1, 0, 1);
			pos.y += 0.5f;
			break;
		case eELEMENT.DARK:
			color = new Color(1, 0, 1);
			pos.y += 0.5f;
			break;
		default:
			if (critical)
				color = Color.yellow;
			break;
		}

		return color;
	}
	public void AddDamageFont(Vector3 pos, float damage, eTEAM_TYPE team, bool critical, eELEMENT element)
	{
		if (!m_visible)
			return;

		GameObject goMain = null;

		if (critical)
		{
			goMain = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("etc/dmg_cri");
		}
		else
		{
			goMain = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("etc/dmg001");
		}

		goMain.transform.position = pos;

		// The cast to ulong drops the fraction: 12.9 shows as 12.
		ulong damageValue = (ulong)damage;

		KUtil.SetLayer(goMain, LayerMask.NameToLayer("UI_EX"));
		
		UILabel labelText = goMain.GetComponentInChildren<UILabel>();
		labelText.text = damageValue.ToString();
		// The gradient is turned off so the flat colour set below is what shows.
		labelText.applyGradient = false;
	
		switch(team)
		{
			// Red-team numbers are red whether or not the hit is critical; any team other than RED
			// and BLUE keeps the colour the prefab gives.
			case eTEAM_TYPE.RED:
				if (critical)
				{
					labelText.color = Color.red;
				}
				else
				{
					labelText.color = Color.red;
				}
				break;
			case eTEAM_TYPE.BLUE:
				labelText.color = GetDamageColor(element, critical, ref pos);
				// Reapplied because GetDamageColor may have raised pos for LIGHT or DARK.
				goMain.transform.position = pos;

				if (critical)
				{
					TweenScale scale = labelText.gameObject.GetComponent<TweenScale>();
					// Blue-team criticals enlarge the scale tween target to 2 on every axis.
					scale.to = new Vector3(2, 2, 2);
				}
				break;
		}
		
	}

}
