using System;
using UnityEngine;
using TypeDefine;

/// <summary>
/// Shared helpers: finding children and components by name, attaching nodes, layers, colours,
/// percentages, distances and the conversion between server items (W2Item) and client items (KItem).
/// </summary>
public static class KUtil
{
	#region GameObject
	/// <summary>
	/// Depth-first search under root, root itself included; the first object with that exact name
	/// wins. Inactive objects are searched too unless includeInactive is false.
	/// </summary>
	public static GameObject FindGameObjectByName(GameObject root, string name, bool includeInactive = true)
	{
		if (null == root)
			return null;

		Transform found = FindTransform(root.transform, name, includeInactive);
		if (null == found)
			return null;

		return found.gameObject;
	}

	static Transform FindTransform(Transform tm, string name, bool includeInactive)
	{
		if (false == includeInactive && false == tm.gameObject.activeSelf)
			return null;

		if (tm.name == name)
			return tm;

		for (int i = 0; i < tm.childCount; ++i)
		{
			Transform found = FindTransform(tm.GetChild(i), name, includeInactive);
			if (null != found)
				return found;
		}

		return null;
	}

	/// <summary>
	/// The first T under root (root included, inactive objects included) whose object has that
	/// name, or null.
	/// </summary>
	public static T FindComponentByName<T>(GameObject root, string name) where T : Component
	{
		if (null == root)
			return null;

		T[] components = root.GetComponentsInChildren<T>(true);
		for (int i = 0; i < components.Length; ++i)
		{
			if (components[i].gameObject.name == name)
				return components[i];
		}

		return null;
	}

	/// <summary>
	/// Walks up from go, go itself included, to the first object with that name.
	/// </summary>
	public static GameObject FindParentGameObjectByName(GameObject go, string name)
	{
		if (null == go)
			return null;

		Transform tm = go.transform;
		while (null != tm)
		{
			if (tm.name == name)
				return tm.gameObject;

			tm = tm.parent;
		}

		return null;
	}

	public static T AddComponet<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Puts child under parent and resets its local position, rotation and scale.
	/// </summary>
	public static void AttachNodeIdentity(GameObject parent, GameObject child)
	{
		Transform tm = child.transform;
		tm.parent = parent.transform;
		tm.localPosition = Vector3.zero;
		tm.localRotation = Quaternion.identity;
		tm.localScale = Vector3.one;
	}

	/// <summary>
	/// Puts child under parent and keeps its local position, rotation and scale.
	/// </summary>
	public static void AttachNode(GameObject parent, GameObject child)
	{
		Transform tm = child.transform;
		Vector3 pos = tm.localPosition;
		Quaternion rot = tm.localRotation;
		Vector3 scale = tm.localScale;

		tm.parent = parent.transform;
		tm.localPosition = pos;
		tm.localRotation = rot;
		tm.localScale = scale;
	}

	/// <summary>
	/// Sets the layer on go, and on every object under it when recursive is true.
	/// </summary>
	public static void SetLayer(GameObject go, int layer, bool recursive = false)
	{
		go.layer = layer;

		if (false == recursive)
			return;

		Transform tm = go.transform;
		for (int i = 0; i < tm.childCount; ++i)
		{
			SetLayer(tm.GetChild(i).gameObject, layer, true);
		}
	}
	#endregion

	#region Color
	/// <summary>
	/// Colour from 0-255 channels, opaque.
	/// </summary>
	public static Color ConvertColor(float r, float g, float b)
	{
		return new Color(r / 255f, g / 255f, b / 255f, 1f);
	}

	/// <summary>
	/// Colour from 0-255 channels with alpha.
	/// </summary>
	public static Color ConvertColorA(float r, float g, float b, float a)
	{
		return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}

	/// <summary>
	/// "RRGGBB", the form NGUI's [RRGGBB] colour tag takes.
	/// </summary>
	public static string ColorToHex(Color color)
	{
		int r = Mathf.Clamp(Mathf.RoundToInt(color.r * 255f), 0, 255);
		int g = Mathf.Clamp(Mathf.RoundToInt(color.g * 255f), 0, 255);
		int b = Mathf.Clamp(Mathf.RoundToInt(color.b * 255f), 0, 255);
		return string.Format("{0:X2}{1:X2}{2:X2}", r, g, b);
	}
	#endregion

	#region Percent
	/// <summary>
	/// percent % of value as a whole number, the fraction dropped: GetPercentValue(200, 15) is 30.
	/// Callers add it to int and long amounts (damage, defense, gold, exp).
	/// </summary>
	public static int GetPercentValue(float value, float percent)
	{
		return (int)(value * percent / 100f);
	}

	public static double GetPercentValueDouble(double value, double percent)
	{
		return value * percent / 100.0;
	}

	/// <summary>
	/// percent % of value rounded down: GetPercentValueFloor(7, 50) is 3.
	/// </summary>
	public static float GetPercentValueFloor(float value, float percent)
	{
		return Mathf.Floor(value * percent / 100f);
	}

	/// <summary>
	/// value less percent % of it: GetReduceValueByPercent(200, 15) is 170.
	/// </summary>
	public static float GetReduceValueByPercent(float value, float percent)
	{
		return value - (value * percent / 100f);
	}

	/// <summary>
	/// A rate shown as its increase in percent: 1.15 is 15, 1 is 0.
	/// </summary>
	public static int GetIncreasePercent(float rate)
	{
		return Mathf.RoundToInt((rate - 1f) * 100f);
	}
	#endregion

	#region Distance
	public static bool IsZero(Vector3 v)
	{
		return v.x == 0f && v.y == 0f && v.z == 0f;
	}

	/// <summary>
	/// True when the two points are no farther apart than distance.
	/// </summary>
	public static bool IsInsideDistance(Vector3 pos1, Vector3 pos2, float distance)
	{
		return (pos1 - pos2).sqrMagnitude <= distance * distance;
	}

	/// <summary>
	/// Like IsInsideDistance, but on the ground plane: the heights are ignored.
	/// </summary>
	public static bool IsInsideDistanceEx(Vector3 pos1, Vector3 pos2, float distance)
	{
		float x = pos1.x - pos2.x;
		float z = pos1.z - pos2.z;
		return x * x + z * z <= distance * distance;
	}

	/// <summary>
	/// True when two spheres touch or overlap.
	/// </summary>
	public static bool IsCollisionSphere(Vector3 pos1, Vector3 pos2, float radius1, float radius2)
	{
		float radius = radius1 + radius2;
		return (pos1 - pos2).sqrMagnitude <= radius * radius;
	}

	/// <summary>
	/// Rotation about the Y axis only that turns an object at from to face target.
	/// </summary>
	public static Quaternion GetRotationY(Vector3 target, Vector3 from)
	{
		Vector3 dir = target - from;
		dir.y = 0f;
		return Quaternion.LookRotation(dir);
	}
	#endregion

	#region String
	/// <summary>
	/// Drops what a typed name or guild text must not carry: NGUI's markup brackets and control
	/// characters such as line breaks.
	/// </summary>
	public static string GetValidationString(string text)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (c == '[' || c == ']' || char.IsControl(c))
				continue;

			sb.Append(c);
		}
		return sb.ToString();
	}

	public static bool IsIncludeNumber(string text)
	{
		for (int i = 0; i < text.Length; ++i)
		{
			if (char.IsDigit(text[i]))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Server timestamps count seconds from 1970-01-01 09:00 (the server's local time), like
	/// KChattingManager.ToDateTime.
	/// </summary>
	public static DateTime ToDateTime(int timestamp)
	{
		return new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(timestamp);
	}
	#endregion

	#region Item
	/// <summary>
	/// The extract settings keep one hex digit per gear type, WEAPON (0) in the highest:
	/// 0x10000000 is WEAPON, 0x00000001 the eighth type (see KExtractDetailWindow). Later types are
	/// never included.
	/// </summary>
	public static bool IsIncludeItemType(eITEM_TYPE type, int value)
	{
		int index = (int)type;
		if (index < 0 || 8 <= index)
			return false;

		int flag = 0x10000000 >> (index * 4);
		return flag == (flag & value);
	}

	/// <summary>
	/// Builds a client item from a server record (a chat link, an item book entry), options
	/// included. Null when the item index is not in the item table.
	/// </summary>
	public static KItem W2ItemToKItem(W2Item w2Item)
	{
		KItemData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData((int)w2Item.m_itemBase.m_itemIndex);
		if (null == data)
			return null;

		KItem item = null;
		switch (data.m_category)
		{
			case eITEM_CATEGORY.WEAPON:		item = new KWeaponItem();		break;
			case eITEM_CATEGORY.WEAR:		item = new KArmorItem();		break;
			case eITEM_CATEGORY.ACCESSORY:	item = new KAccessoryItem();	break;
			case eITEM_CATEGORY.CONSUMABLE:	item = new KConsumableItem();	break;
			case eITEM_CATEGORY.RUNE_ITEM:	item = new KRuneItem();			break;
			case eITEM_CATEGORY.COSTUME:	item = new KCostumeItem();		break;
			default:						return null;
		}

		item.m_ID = w2Item.m_itemBase.m_itemId;
		item.m_type = data.m_type;
		item.m_class = (eITEM_CLASS)w2Item.m_itemBase.m_itemClass;
		item.m_champID = 0;
		item.m_index = (int)w2Item.m_itemBase.m_itemIndex;
		item.m_count = w2Item.m_itemBase.m_itemCount;
		item.m_equiped = false;
		item.m_identify = true;
		item.m_level = w2Item.m_itemBase.m_itemOrigen + w2Item.m_itemLevel;
		item.m_isLock = (1 == w2Item.m_isLocked);
		item.m_presetIndex = w2Item.m_presetIndex;
		item.m_performanceValue = w2Item.m_itemPerformance;
		item.m_performanceValue2 = w2Item.m_itemPerformance2;
		item.m_isAncient = (int)w2Item.m_isAncient;
		item.m_killedMonsterCount = w2Item.m_killedMonsterCount;
		item.m_costumeFlag = (1 == w2Item.m_costumeFlag);

		item.m_options.Clear();
		for (int i = 0; i < w2Item.m_options.Count; ++i)
		{
			ItemOption op = w2Item.m_options[i];
			KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData((int)op.m_optionIndex);
			if (null == optionData)
				continue;

			KOption option;
			KOptionGenerator.GenerateOption(optionData.m_type, out option);
			if (null == option)
				continue;

			option.m_index = optionData.m_index;
			option.m_values.Add(op.m_optionValue);
			option.m_values.Add(op.m_optionValue2);
			option.Init(null, data, item);

			item.m_options.Add(option);
		}

		item.InitItem(data);
		item.m_slotIndex = (ushort)item.m_type;

		return item;
	}

	/// <summary>
	/// The server record of a client item, as sent with a chat item link. The level goes whole into
	/// the origin level, so W2ItemToKItem gives the same level back.
	/// </summary>
	public static W2Item KItemToW2Item(KItem item)
	{
		W2Item w2Item = new W2Item();

		w2Item.m_itemBase.m_itemId = item.m_ID;
		w2Item.m_itemBase.m_itemClass = (ushort)item.m_class;
		w2Item.m_itemBase.m_itemType = (ushort)item.m_type;
		w2Item.m_itemBase.m_itemIndex = (uint)item.m_index;
		w2Item.m_itemBase.m_itemCount = item.m_count;
		w2Item.m_itemBase.m_itemOrigen = item.m_level;
		w2Item.m_itemBase.m_isIdentifyed = (byte)(item.m_identify ? 1 : 0);

		w2Item.m_itemPerformance = item.m_performanceValue;
		w2Item.m_itemPerformance2 = item.m_performanceValue2;
		w2Item.m_itemLevel = 0;
		w2Item.m_isLocked = (byte)(item.m_isLock ? 1 : 0);
		w2Item.m_killedMonsterCount = item.m_killedMonsterCount;
		w2Item.m_isAncient = (byte)(int)item.m_isAncient;
		w2Item.m_presetIndex = (byte)item.m_presetIndex;
		w2Item.m_costumeFlag = (byte)(item.m_costumeFlag ? 1 : 0);

		for (int i = 0; i < item.m_options.Count; ++i)
		{
			KOption option = item.m_options[i];
			ItemOption op = new ItemOption();
			op.m_optionIndex = (uint)option.m_index;
			if (0 < option.m_values.Count)
				op.m_optionValue = (int)(float)option.m_values[0];
			if (1 < option.m_values.Count)
				op.m_optionValue2 = (int)(float)option.m_values[1];

			w2Item.m_options.Add(op);
		}

		return w2Item;
	}
	#endregion
}
