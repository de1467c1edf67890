// Small working replacement for NGUI's UIGrid: lays its children out in cells, at once with Reposition() or on the next Update with repositionNow.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
		CellSnap,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
		Custom,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;

	/// <summary>
	/// Cells per row (Horizontal) or column (Vertical); 0 is one line.
	/// </summary>
	public int maxPerLine;

	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>
	/// Whether inactive children are left out of the layout.
	/// </summary>
	public bool hideInactive;

	[NonSerialized] bool m_reposition;

	/// <summary>
	/// Setting true lays the children out on the next Update.
	/// </summary>
	public bool repositionNow
	{
		set
		{
			if (value)
			{
				m_reposition = true;
				enabled = true;
			}
		}
	}

	void Start()
	{
		Reposition();
		enabled = false;
	}

	void Update()
	{
		if (m_reposition)
			Reposition();
		enabled = false;
	}

	/// <summary>
	/// The children taking part in the layout, in layout order.
	/// </summary>
	public List<Transform> GetChildList()
	{
		Transform t = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (!hideInactive || child.gameObject.activeSelf)
				list.Add(child);
		}
		switch (sorting)
		{
			case Sorting.Alphabetic:
				list.Sort(delegate (Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });
				break;
			case Sorting.Horizontal:
				list.Sort(delegate (Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); });
				break;
			case Sorting.Vertical:
				list.Sort(delegate (Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); });
				break;
		}
		return list;
	}

	/// <summary>
	/// Places the children now: from the grid's origin, rightwards and downwards, cellWidth and
	/// cellHeight apart (CellSnap rounds each child to the nearest cell). Depth (z) is kept.
	/// </summary>
	public void Reposition()
	{
		m_reposition = false;
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			Vector3 pos = t.localPosition;
			switch (arrangement)
			{
				case Arrangement.Horizontal:
					pos.x = cellWidth * (maxPerLine > 0 ? i % maxPerLine : i);
					pos.y = 0f - cellHeight * (maxPerLine > 0 ? i / maxPerLine : 0);
					break;
				case Arrangement.Vertical:
					pos.x = cellWidth * (maxPerLine > 0 ? i / maxPerLine : 0);
					pos.y = 0f - cellHeight * (maxPerLine > 0 ? i % maxPerLine : i);
					break;
				case Arrangement.CellSnap:
					if (cellWidth > 0f)
						pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
					if (cellHeight > 0f)
						pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
					break;
			}
			t.localPosition = pos;
		}
	}
}
