/*
 * Runs scripted tutorials and holds the sandbox item lists they use. Load(idx) tells the server
 * the tutorial is done if it isn't in the local completed list, then resets and builds a
 * KTutorialSequence from resource "tutorial/t_{idx}". Tick pops one step into m_currentTutorial
 * and calls OnEnter. NextStep calls OnExit and empties the slot, so the next Tick or ImmediateNext
 * takes the following step. When the queue runs out, the index goes back to 0 and Clear drops the
 * sequence and calls KApp.Execute. The Init*Data methods fill m_warehouse and m_runes with virtual
 * items for particular tutorials.
 */
using UnityEngine;
using System.Collections.Generic;
using TypeDefine;

public class KTutorialManager : KMonoSingletonGeneratable<KTutorialManager>
{
	/// <summary>
	/// A null sequence means no tutorial is loaded, and Tick returns at once.
	/// </summary>
	KTutorialSequence	m_seq;
	/// <summary>
	/// While this is non-null, Tick won't pop another step; NextStep has to clear it first.
	/// </summary>
	KTutorialData		m_currentTutorial;
	/// <summary>
	/// 0 means no tutorial is running. IsOnGoingTutorial and CheckCompleteTutorial test for this,
	/// so index 0 can't be told apart from idle.
	/// </summary>
	uint				m_currentTutorialIdx;

	public int			m_warehouseCount = 1;
	public int			m_runePageCount = 3;
	public List<KItem>	m_warehouse = new List<KItem>();
	public List<KItem>	m_runes = new List<KItem>();

	public List<W2CollectedItemBookInfo> m_collectedItemBookInfo = new List<W2CollectedItemBookInfo>();
	public List<KItem>	m_equipRuneItems = new List<KItem>();
	List<uint> m_completeTutorial = new List<uint>();

	/////////////////////////////////////////////////////////////////////
	#region Data

	void InitCommonData()
	{
		// ClearAll empties only the book info and equipped runes. m_warehouse and m_runes keep
		// their contents here, so the Init*Data methods append to them. ClearData, the Create*
		// methods, RegisterItembook and the error or end paths empty them.
		ClearAll();
		// The warehouse count comes from the player's real user data, while the items stay
		// virtual.
		m_warehouseCount = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouseCount;
	}

	public void ClearData()
	{
		m_warehouse.Clear();
		m_runes.Clear();
	}

	public void ClearAll()
	{
		m_collectedItemBookInfo.Clear();
		m_equipRuneItems.Clear();
	}

	#endregion
	#region For cube mix tutorial
	//////////////////////////////////////////////////////////////////////
	public void InItCubeMixData()
	{
		InitCommonData();

		// init data
		m_warehouse.Add(KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(100001, 1));
		m_warehouse.Add(KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(100031, 1));
		m_warehouse.Add(KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(100041, 1));
	}

	/// <summary>
	/// Replaces the whole sandbox warehouse with the single result item. Its id is returned so the
	/// caller can find it again through GetItemByItemID.
	/// </summary>
	public ulong CreateCubeMixItem()
	{
		m_warehouse.Clear();

		// create item for result
		KItem mixItem = KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(100032, 1);
		m_warehouse.Add(mixItem);

		return mixItem.m_ID;
	}
	#endregion

	#region For cube rune item tutorial
	////////////////////////////////////////////////////////////////////
	public void InitCubeRuneItemData()
	{
		InitCommonData();

		// init data
		m_warehouse.Add(KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(110007, 1));
		m_runes.Add(KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(10004, 1));
		m_runes.Add(KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(10005, 1));
		m_runes.Add(KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(10022, 1));
		m_runes.Add(KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(10009, 1));
		m_runes.Add(KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(10012, 1));
	}

	public ulong CreateCubeRuneItem()
	{
		// Both lists are emptied, so the result item is all that is left.
		m_warehouse.Clear();
		m_runes.Clear();

		// create item for result
		KItem mixItem = KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(111007, 1);
		m_warehouse.Add(mixItem);

		return mixItem.m_ID;
	}
	#endregion

	
	#region For itembook tutorial
	////////////////////////////////////////////////////////////////////
	public void InitItemBookData()
	{
		InitCommonData();

		// init data
		m_warehouse.Add(KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(100002, 1));
	}

	public void InitRunebookData()
	{
		InitCommonData();
		// init data
		m_runes.Add(KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(10008, 1));
		m_runes.Add(KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(10015, 1));
		m_runes.Add(KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(10012, 1));
		m_runes.Add(KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(10025, 1));
	}

	public ulong CreateRuneboolItem()
	{
		m_warehouse.Clear();
		m_runes.Clear();

		// create item for result
		KItem item = KMonoSingletonGeneratable<KItemGenerator>.Instance.CreateVirtualItemByItemIdx(1007010, 1);
		// The slot index is set before the item enters the warehouse, so lookups see it already
		// placed.
		item.m_slotIndex = 3;
		m_warehouse.Add(item);

		return item.m_ID;
	}

	/// <summary>
	/// The item goes into m_equipRuneItems without being checked against m_warehouse, and the
	/// warehouse is then emptied.
	/// </summary>
	public void EquipRuneboolItem(KItem item)
	{
		// register item
		m_equipRuneItems.Add(item);
		m_warehouse.Clear();
	}

	/// <summary>
	/// Matches on m_index, the item template, not on the instance id, so any item with the same
	/// index counts as a tutorial rune.
	/// </summary>
	public bool IsRuneItem(KItem item)
	{
		for (int i = 0; i < m_runes.Count; i++)
		{
			if (m_runes[i].m_index == item.m_index)
				return true;
		}
		return false;
	}

	public KItem GetItemByItemID(ulong itemID)
	{
		KItem item = null;
		for (int i = 0; i < m_warehouse.Count; i++)
		{
			item = m_warehouse[i];
			if (item.m_ID == itemID)
				return item;
		}
		return null;
	}

	/// <summary>
	/// Entries are deduplicated by m_itemID. The first one stays, and later entries with the same
	/// id are ignored.
	/// </summary>
	public void AddCollectedItemBookInfo(W2CollectedItemBookInfo info)
	{
		for (int i = 0; i < m_collectedItemBookInfo.Count; i++)
		{
			W2CollectedItemBookInfo han = m_collectedItemBookInfo[i];
			if (han.m_itemID == info.m_itemID)
				return;
		}

		m_collectedItemBookInfo.Add(info);
	}

	public void RegisterItembook()
	{
		// A fixed entry with book index 1 and item id 1 is recorded, and the sandbox lists are
		// then emptied.
		W2CollectedItemBookInfo info = new W2CollectedItemBookInfo();
		info.m_bookIndex = 1;
		info.m_itemID = 1;

		AddCollectedItemBookInfo(info);

		ClearData();
	}
	#endregion
	/////////////////////////////////////////////////////////////////

	public bool Init()
	{
		return true;
	}

	/// <summary>
	/// Each call starts at most one step. When the pop yields null the tutorial is over, so the
	/// index resets before Clear calls KApp.Execute.
	/// </summary>
	public void Tick()
	{
		if (m_seq == null)
			return;

		if (m_currentTutorial != null)
			return;

		m_currentTutorial = PopTutorialData();
		if (m_currentTutorial != null)
		{
			m_currentTutorial.OnEnter();
		}
		else
		{
			m_currentTutorialIdx = 0;
			Clear();
		}
	}

	public void AddCompleteTutorialIndex(uint idx)
	{
		// This keeps m_completeTutorial free of repeated indices.
		if(false == IsCompleteTuorial(idx))
			m_completeTutorial.Add(idx);
	}

	bool IsCompleteTuorial(uint idx)
	{
		for(int i=0;i<m_completeTutorial.Count;i++)
		{
			if (m_completeTutorial[i] == idx)
				return true;
		}
		return false;
	}

	public void ClearCompleteInfo()
	{
		m_completeTutorial.Clear();
	}

	/// <summary>
	/// Clear leaves m_currentTutorialIdx and m_currentTutorial alone, so callers reset them
	/// separately.
	/// </summary>
	public void Clear()
	{
		m_seq = null;
		KMonoSingleton<KApp>.Instance.Execute();
	}

	// 튜토리얼 다음스텝을 즉시 수행
	public void ImmediateNext()
	{
		NextStep();
		// After an error, NextStep has already set m_seq to null. The pop then returns null and
		// the else branch runs its teardown again.
		m_currentTutorial = PopTutorialData();
		if (m_currentTutorial != null)
		{
			m_currentTutorial.OnEnter();
		}
		else
		{
			Clear();
			ClearData();
			m_currentTutorialIdx = 0;
		}
	}

	public bool IsOnGoingTutorial()
	{
		if (m_currentTutorialIdx != 0)
			return true;

		return false;
	}

	public bool CheckCompleteTutorial(uint idx)
	{
		// Returns true only when no tutorial is running and idx is not in the completed list. In
		// that case it also starts the tutorial through Load. The index is not added to
		// m_completeTutorial here.
		if (m_currentTutorialIdx != 0)
			return false;

		for (int i = 0; i < m_completeTutorial.Count; i++)
		{
			uint han = (uint)m_completeTutorial[i];
			if (han == idx)
				return false;
		}
		Load(idx);
		return true;
	}

	public void NextStep()
	{
		if (m_currentTutorial == null)
			return;

		// m_isError is read after OnExit, so a flag raised during either OnEnter or OnExit ends
		// the whole tutorial.
		m_currentTutorial.OnExit();
		if (m_currentTutorial.m_isError)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.PopAllTutoWindow();

			Clear();
			ClearData();
			m_currentTutorialIdx = 0;
		}
		m_currentTutorial = null;
	}

	public void Load(uint idx)
	{
		// Only the local list decides whether the request goes out. Load doesn't add idx to that
		// list.
		if(false == IsCompleteTutorial(idx))
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_COMPLETE_TUTORIAL(idx);

		Clear();
		m_currentTutorialIdx = idx;
		// For example, idx 3 gives the resource path "tutorial/t_3".
		string path = KString.Format("tutorial/t_{0}", idx);

		m_seq = new KTutorialSequence();
		m_seq.Load(path);
	}

	/// <summary>
	/// Steps are taken from the front and removed. Each loaded sequence can be played through once,
	/// and replaying it needs another Load.
	/// </summary>
	KTutorialData PopTutorialData()
	{
		if (m_seq == null)
			return null;

		if (m_seq.m_datas.Count < 1)
			return null;

		KTutorialData item = m_seq.m_datas[0];
		m_seq.m_datas.RemoveAt(0);
		return item;
	}

	public bool IsCompleteTutorial(uint idx)
	{
		for (int i = 0; i < m_completeTutorial.Count; i++)
		{
			uint han = (uint)m_completeTutorial[i];
			if (han == idx)
				return true;
		}
		return false;
	}
}
