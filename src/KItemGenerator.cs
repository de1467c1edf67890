/*
 * Builds KItem instances and spawns item and money drops. Created items get IDs from GetUniqueID,
 * a counter persisted in PlayerPrefs, while display items from CreateVirtualItemByItemIdx use a
 * separate per-session counter. ItemDrop rolls whether and what drops and spawns a KDropItem
 * through KActorManager. AcquireItem builds an unidentified item from a drop entry. GenerateItem
 * fills an item from a random data row, rolling random options for RARE through GetRandomOption or
 * copying the row's fixed options for LEGEND and SET, then initialises and applies every option.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KItemGenerator : KMonoSingletonGeneratable<KItemGenerator>
{
	private const string ITEM_GENERATOR_KEY = "ITEM_GENERATOR_KEY";
	private const int OPTION_MIN_COUNT = 1;
	/// <summary>
	/// Bounds for each RARE option roll; Random.Range on ints excludes its max, so the +1 at the
	/// call site gives 1 to 3 inclusive.
	/// </summary>
	private const int OPTION_MAX_COUNT = 3;

	/// <summary>
	/// Cache of the last ID written by GetUniqueID; it is reloaded from PlayerPrefs on every call.
	/// </summary>
	ulong						m_uniqueID;
	TypeDefine.W2DropItemCountInfo m_dropCountInfo;
	/// <summary>
	/// Per-session counter for virtual items; it starts at 0, so the first one is 1, and it is
	/// never saved.
	/// </summary>
	ulong m_virtualID;


	// ----------------------------------------------------------

	public TypeDefine.W2DropItemCountInfo DropCountInfo
	{
		set { m_dropCountInfo = value; }
	}

	public bool Init()
	{
		return true;
	}

	// ----------------------------------------------------------

	ulong GetVirtualID()
	{
		m_virtualID++;
		return m_virtualID;
	}

	/// <summary>
	/// Builds a fully identified, unlocked, count-1 item at the given level. The category picks the
	/// subclass and, for weapons, armour and accessories, the matching performance value from that
	/// level's row.
	/// </summary>
	public KItem CreateVirtualItemByItemIdx(int itemIndex, int level=1)
	{
		KItem item = null;
		KPerformanceData performanceData = 	KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(level);
		KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(itemIndex);

		switch (itemData.m_category)
		{
			case eITEM_CATEGORY.WEAPON: 
				item = new KWeaponItem();
				item.m_performanceValue = performanceData.m_weapon;
				break;
			case eITEM_CATEGORY.WEAR: 
				item = new KArmorItem();
				item.m_performanceValue = performanceData.m_armor;
				break;
			case eITEM_CATEGORY.ACCESSORY: 
				item = new KAccessoryItem();
				item.m_performanceValue = performanceData.m_accesory;
				break;
			case eITEM_CATEGORY.CONSUMABLE: 
				item = new KConsumableItem();
				break;
			case eITEM_CATEGORY.RUNE_ITEM: 
				item = new KRuneItem();
				item.m_slotIndex = 0;
				break;
			case eITEM_CATEGORY.COSTUME: 
				item = new KCostumeItem();
				break;
		}

		item.m_ID = GetVirtualID();
		item.m_type = itemData.m_type;
		item.m_class = itemData.m_class;
		item.m_champID = 0;
		item.m_index = itemIndex;
		item.m_count = 1;
		item.m_equiped = false;
		item.m_identify = true;
		item.m_level = level;
		item.m_isLock = false;
		item.m_options.Clear();
		item.m_performanceValue2 = 0;
		item.m_isAncient = 0;
		item.m_killedMonsterCount = 0;
		item.m_options.Clear();

		item.InitItem(itemData);
		// Set after InitItem and derived from the item type, so it replaces the 0 assigned to
		// runes above.
		item.m_slotIndex = (ushort)item.m_type;

		return item;
	}
	
	eITEM_CLASS GetRandomItemClass()
	{
		eITEM_CLASS itemClass = eITEM_CLASS.MAX;

		// Compared with <= against the configured legend rate as a percentage: with a rate of 5,
		// rolls from 0 to 5 give LEGEND and all others give RARE.
		float randomValue = Random.Range(0, 100f);

		if (randomValue <= KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_legendDropRate)
		{
			itemClass = eITEM_CLASS.LEGEND;
		}
		else
		{
			itemClass = eITEM_CLASS.RARE;
		}

		return itemClass;
	}

	public void GenerateEnigmaticItem(ref KItem item)
	{
		KItemData itemData = null;
		int count = 0;

		// Both the data row and the stack count come back through the refs from the random-box
		// table; the item is changed in place, not replaced.
		KMonoSingletonGeneratable<KDataManager>.Instance.GetRandomBoxItemData(ref itemData, ref count);

		item.InitItem(itemData);
		item.m_identify = true;
		item.m_index = itemData.m_index;
		item.m_requireLevel = itemData.m_requireLevel;
		item.m_count = count;
	}

	public KItem GetRandomItem()
	{
		KItem item = null;

		// With the class fixed to SET and the type to WEAPON, the switch builds a KWeaponItem, and
		// GenerateItem takes its LEGEND/SET branch at level 1.
		eITEM_CLASS itemClass = eITEM_CLASS.SET;

		eITEM_TYPE itemType = eITEM_TYPE.WEAPON;
		switch (itemType)
		{
			case eITEM_TYPE.WEAPON:
				item = new KWeaponItem();
				break;

			case eITEM_TYPE.ARMOR:
			case eITEM_TYPE.HELMET:
			case eITEM_TYPE.BOOTS:
			case eITEM_TYPE.GLOVES:
			case eITEM_TYPE.WING:
				item = new KArmorItem();
				break;

			case eITEM_TYPE.NECKLACE:
			case eITEM_TYPE.EARRING:
			case eITEM_TYPE.RING:
				item = new KAccessoryItem();
				break;

			case eITEM_TYPE.CONSUMABLE:
				item = new KConsumableItem();
				break;

			case eITEM_TYPE.RUNE:
				item = new KRuneItem();
				break;
		}

		item.m_ID = GetUniqueID();
		item.m_class = itemClass;
		item.m_type = itemType;
		item.m_level = 1;

		GenerateItem(itemClass, itemType, ref item);

		return item;
	}

	/// <summary>
	/// 아이템을 생성합니다.
	/// </summary>
	public void GenerateItem(eITEM_CLASS itemClass, eITEM_TYPE itemType, ref KItem item)
	{
		// The row is chosen by class, type and the item's level, so m_level must be set before
		// this is called.
		KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetRandomItemData(itemClass, itemType, item.m_level);

		item.InitItem(itemData);
		item.m_identify = true;
		item.m_index = itemData.m_index;
		item.m_requireLevel = itemData.m_requireLevel;

		switch (itemClass)
		{
			case eITEM_CLASS.RARE:

				int optionCount1 = Random.Range(OPTION_MIN_COUNT, OPTION_MAX_COUNT + 1);
				int optionCount2 = Random.Range(OPTION_MIN_COUNT, OPTION_MAX_COUNT + 1);
				List<KOptionData> firstOptions = new List<KOptionData>();
				List<KOptionData> secondOptions = new List<KOptionData>();
				// The second call sees the options the first one added to item.m_options, so its
				// types exclude those. Each call rolls 1 to 3 options, fewer if the valid types
				// run out.
				GetRandomOption(itemType, optionCount1, ref KMonoSingletonGeneratable<KDataManager>.Instance.m_optionDatas, ref firstOptions, ref item.m_options);
				GetRandomOption(itemType, optionCount2, ref KMonoSingletonGeneratable<KDataManager>.Instance.m_optionDatas, ref secondOptions, ref item.m_options);

				// The title joins the name of the first option row from each roll, giving "A B"
				// for rows named A and B.
				item.m_title = KString.Format("{0} {1}", firstOptions[0].m_name, secondOptions[0].m_name);
				break;


			case eITEM_CLASS.LEGEND:
			case eITEM_CLASS.SET:
				if (itemData.m_options != null)
				{
					for (int i = 0; i < itemData.m_options.Count; i++)
					{
						int optionIndex = itemData.m_options[i];
						KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(optionIndex);

						KOption option = null;

						KOptionGenerator.GenerateOption(optionData.m_type, out option);

						if (option != null)
						{
							option.m_index = optionData.m_index;
							// Each option gets two values, for slot 0 and slot 1, each a roll
							// between the row's min and max rounded up: min 3.2, max 7.5 and a
							// roll of 5.1 store 6.
							option.m_values.Add(Mathf.CeilToInt(Random.Range(optionData.m_min[0], optionData.m_max[0])));
							option.m_values.Add(Mathf.CeilToInt(Random.Range(optionData.m_min[1], optionData.m_max[1])));

							item.m_options.Add(option);
						}
					}
				}

				bool isEven = 0 == itemData.m_optionCount % 2;
				int optionCount = 0;
				int secondOptionCount = 0;

				if (!isEven)
				{
					optionCount = Mathf.CeilToInt(itemData.m_optionCount / 2.0f);
				 secondOptionCount = itemData.m_optionCount - optionCount;
				}
				else
				{
					optionCount = secondOptionCount = itemData.m_optionCount / 2;
				}				

				List<KOptionData> options = new List<KOptionData>();
				List<KOptionData> secondOption = new List<KOptionData>(); 		

				// LEGEND and SET titles come from the localised item text rather than from option
				// names.
				item.m_title = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(itemData.m_index);

				break;
		}

		// Runs for every class, so options from either branch are initialised against the row and
		// applied to this item.
		for (int i = 0; i < item.m_options.Count; i++)
		{
			item.m_options[i].Init(null, itemData, item);
			item.m_options[i].Apply();
		}
	}
	
	public KItem GetConsumableItem(int index, int count)
	{
		// 아이템 데이타를 읽어옵니다.
		KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetConsumableItemData(index);
	
		// Returns null when the index has no consumable row.
		if (itemData == null)
		{
			return null;
		}

		KItem item = new KConsumableItem();

		item.m_ID = GetUniqueID();
		item.m_index = itemData.m_index;
		item.m_type = eITEM_TYPE.CONSUMABLE;
		// Consumables built here are always NORMAL class, whatever any drop roll gave.
		item.m_class = eITEM_CLASS.NORMAL;
		item.m_count = count;

		// 감정이 완료된 상태로 뽑아냅니다.
		item.m_identify = true;
		item.m_isLock = false;

		// 데이타를 세팅합니다.
		item.InitItem(itemData);
				
		return item;
	}

	/// <summary>
	/// 드롭아이템 인덱스를 이용해서 아이템을 생성합니다.
	/// </summary>
	public KItem AcquireItem(int index, eITEM_CLASS itemClass)
	{
		// Builds an unidentified shell for a drop entry; only armour pieces and consumables get
		// m_index from the entry here.
		KDropItemData dropItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByIndex(index);

		KItem item = null;

		switch (dropItemData.m_type)
		{
			case eITEM_TYPE.WEAPON:
				item = new KWeaponItem();
				break;
			case eITEM_TYPE.ARMOR:
			case eITEM_TYPE.HELMET:
			case eITEM_TYPE.BOOTS:
			case eITEM_TYPE.GLOVES:
			case eITEM_TYPE.WING:
				item = new KArmorItem();
				item.m_index = dropItemData.m_itemIndex;
				break;
			case eITEM_TYPE.NECKLACE:
			case eITEM_TYPE.EARRING:
			case eITEM_TYPE.RING:
				item = new KAccessoryItem();
				break;
			case eITEM_TYPE.CONSUMABLE:
				item = new KConsumableItem();
				item.m_index = dropItemData.m_itemIndex;

				// 포션은 감정이 필요없습니다. 
				// 포션은 드랍 되었을 때 이미 개수가 들어가 있습니다.
				item.m_identify = true;
				break;
			case eITEM_TYPE.RUNE:
				item = new KRuneItem();
				break;
		}

		item.m_ID = GetUniqueID();
		item.m_type = dropItemData.m_type;
		item.m_class = itemClass;

		// Placeholder title for the unidentified item.
		item.m_title = "알 수 없음";
		// Only a consumable keeps the identified flag the switch gave it.
		item.m_identify = item.m_type == eITEM_TYPE.CONSUMABLE;
		item.m_equiped = false;

		item.m_isLock = false;
		// Records the floor the champion is on when the item is acquired.
		item.m_acquireFloorNumber = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber;



		// The type name puts a class label from the UI text table in front of the localised item
		// text; NORMAL gets no type name here.
		switch(item.m_class)
		{
			case eITEM_CLASS.RARE:
				item.m_typeName = KString.Format("{0} {1}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(50), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(dropItemData.m_itemIndex));
				break;
			case eITEM_CLASS.LEGEND:
				item.m_typeName = KString.Format("{0} {1}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(57), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(dropItemData.m_itemIndex));
				break;
			case eITEM_CLASS.SET:
				item.m_typeName = KString.Format("{0} {1}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(58), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(dropItemData.m_itemIndex));
				break;
		}

		return item;
	}

	public void MoneyDrop(Vector3 pos, int money, bool isSound=true)
	{
		KChampion champion = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;

		// Spawned 0.5 above the given position; the sound plays unless isSound is false.
		Vector3 dropPos = new Vector3(pos.x, pos.y + 0.5f, pos.z);
		KDropMoney drop = KMonoSingletonGeneratable<KActorManager>.Instance.CreateDropMoney(dropPos, money);
		if (isSound)
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_moeny");
	}

	/// <summary>
	/// Item drop.
	/// </summary>
	/// <param name="pos">Position.</param>
	/// <param name="onlyDrop">If set to <c>true</c> only drop.</param>
	/// <param name="legendDrop">If set to <c>true</c> legend drop.</param>
	public void ItemDrop(Vector3 pos, bool onlyDrop = false, bool legendDrop = false)
	{
		// 드랍 비율
		if (!onlyDrop)
		{
			float randomValue = Random.Range(0f, 100f);
			// The drop threshold is the configured rate raised by the champion's luck through
			// KUtil.GetPercentValue; the drop is skipped when the 0–100 roll exceeds it.
			float stv = KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_itemDropRate + KUtil.GetPercentValue(KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_itemDropRate, KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_luck);
			if (stv < randomValue)
				return;
		}

		eITEM_CLASS itemClass;
		KDropItemData dropItemData;

		// legendDrop forces LEGEND and asks the data manager for a row with its flag set to true;
		// otherwise the class is rolled, and a consumable row is forced to NORMAL.
		if (legendDrop)
		{
			itemClass = eITEM_CLASS.LEGEND;
			dropItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetRandomDropItemData(true);
		}
		else
		{
			itemClass = GetRandomItemClass();
			dropItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetRandomDropItemData(false);
			if (dropItemData.m_type == eITEM_TYPE.CONSUMABLE)
				itemClass = eITEM_CLASS.NORMAL;
		}
		// Passes the drop row's index, so the spawned drop is tied to that row.
		ItemDrop(pos, dropItemData.m_index, itemClass);
	}

	public void ItemDrop(Vector3 pos, int dropItemindex, eITEM_CLASS itemClass, bool isSound = true, bool fake=false)
	{
		Vector3 dropPos = new Vector3(pos.x, pos.y + 0.5f, pos.z);
		// fake is handed to CreateDropItem, and the item info uses the player champion's current
		// level.
		KDropItem drop = KMonoSingletonGeneratable<KActorManager>.Instance.CreateDropItem(dropItemindex, dropPos, fake);
		drop.SetItemInfo(dropItemindex, itemClass, 	KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level);

		// NORMAL shares the rare effect and sound; SET has its own effect but uses the legend
		// sound; classes without a case spawn no effect.
		switch (itemClass)
		{
			case eITEM_CLASS.NORMAL:
			case eITEM_CLASS.RARE:
				KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(drop.gameObject, "vfx/kvfx_shinyitem_rare", "root", new Vector3(0, 0.2f, 0), 1.0f, 1.0f, -1);
				if (isSound)
					KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_rare");
				break;
			case eITEM_CLASS.LEGEND:
				KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(drop.gameObject, "vfx/kvfx_shinyitem_legend", "root", new Vector3(0, 0.2f, 0), 1.0f, 1.0f, -1);

				if (isSound)
					KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_legend");
				break;
			case eITEM_CLASS.SET:
				KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(drop.gameObject, "vfx/kvfx_shinyitem_set", "root", new Vector3(0, 0.2f, 0), 1.0f, 1.0f, -1);
				if (isSound)
					KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_legend");
				break;
		}
	}

	/// <summary>
	/// 미리보는 용도의 랜덤 드롭 리스트를 생성합니다.
	/// </summary>
	public KItem GetRandomDropItem()
	{
		// A preview item that still advances the persistent ID counter. Weapons get a KWeaponItem
		// and every other type a plain KItem, unidentified and with a rolled class.
		KChampionInfo m_champManager = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;

		KDropItemData dropItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetRandomDropItemData(false);

		KItem item = null;

		switch (dropItemData.m_type)
		{
			case eITEM_TYPE.WEAPON:
				item = new KWeaponItem();
				break;
			default:
				item = new KItem();
				break;

		}

		item.m_ID = GetUniqueID();
		item.m_class = GetRandomItemClass();
		item.m_title = "알 수 없음";
		item.m_identify = false;
		item.m_equiped = false;
		item.m_isLock = false;

		return item;
	}

	/// <summary>
	/// Picks up to count options, each of a distinct type that is allowed for the item type and not
	/// already on myOptions. Each data row is appended to options and each built KOption to
	/// myOptions.
	/// </summary>
	void GetRandomOption(eITEM_TYPE type, int count, ref Dictionary<eOPTION_TYPE, Dictionary<int, KOptionData>> optionTable, ref List<KOptionData> options, ref List<KOption> myOptions)
	{ 
		List<eOPTION_TYPE> validOptionList = new List<eOPTION_TYPE>();

		var enumerator = optionTable.GetEnumerator();
		while (enumerator.MoveNext())
		{
			var optionEnumerator = enumerator.Current.Value.GetEnumerator();
			// Whether a type is allowed is read only from the first entry of its dictionary,
			// indexed by the item type's integer value.
			optionEnumerator.MoveNext();

			bool addOption = (bool)(optionEnumerator.Current.Value.m_possibleClass[(int)type]);

			if (addOption)
				validOptionList.Add(enumerator.Current.Key);
		}

		// 중복 옵션 제거 
		for (int i = 0; i < myOptions.Count; i++)
		{
			KOption option = myOptions[i];
			KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(option.m_index);
			validOptionList.Remove(optionData.m_type);
		}

		for (int i = 0; i < count; i++)
		{
			if (validOptionList.Count == 0)
				break;

			// Removing the chosen type keeps the picks distinct: with valid [A, B, C] and count 2,
			// a roll of 1 takes B and leaves [A, C] for the next pick.
			int randomValue = Random.Range(0, validOptionList.Count);
			eOPTION_TYPE optionType = validOptionList[randomValue];
			validOptionList.RemoveAt(randomValue);
			
			// A random entry of that type is found by walking the dictionary's enumerator to the
			// rolled position, since a Dictionary has no index.
			randomValue = Random.Range(0, optionTable[optionType].Count);

			var dicEnum = optionTable[optionType].GetEnumerator();
			int loopCount = 0;
			KOptionData optionData = null;
			while (dicEnum.MoveNext())
			{
				if (loopCount == randomValue)
				{
					optionData = dicEnum.Current.Value;
				}

				loopCount++;
			}

			options.Add(optionData);

			KOption option = null;

			KOptionGenerator.GenerateOption(optionType, out option);

			if (option != null)
			{
				option.m_index = optionData.m_index;

				// The list is created if the new option has none, before the two values are added.
				if (option.m_values == null)
					option.m_values = new List<ObscuredFloat>();
				option.m_values.Add(Mathf.CeilToInt(Random.Range(optionData.m_min[0], optionData.m_max[0])));
				option.m_values.Add(Mathf.CeilToInt(Random.Range(optionData.m_min[1], optionData.m_max[1])));

				myOptions.Add(option);
			}
		}

	}

	public ulong GetUniqueID()
	{
		// Reads the last ID from PlayerPrefs with "0" as the default, adds one and writes it back,
		// so IDs continue across sessions: a stored 41 returns 42 and stores 42. ulong.Parse
		// throws if the stored string is not a number.
		string uniqueID = PlayerPrefs.GetString(ITEM_GENERATOR_KEY, "0");

		m_uniqueID = ulong.Parse(uniqueID);
		m_uniqueID++;

		PlayerPrefs.SetString(ITEM_GENERATOR_KEY, m_uniqueID.ToString());

		return m_uniqueID;
	}
}
