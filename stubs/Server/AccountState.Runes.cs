// Stand-in game server: an account's rune letters and the rune word rules (which letters make which rune, which word fits which item).
using System.Collections.Generic;
using System.Linq;
using TypeDefine;

namespace Server
{
	/// <summary>
	/// Rune letters are counts per ITEM_RUNEALPHABET index (m_runeElements, HS2C_GET_ITEM_RUNES);
	/// finished runes (ITEM_RUNE) are items. A rune word is the row of RUNECOMBINATIONTABLE (a rune)
	/// or RUNEITEMCOMBINATIONTABLE (a word put on an item) whose letters m_word1..8, in order, are
	/// the letters sent.
	/// </summary>
	public partial class AccountState
	{
		/// <summary>
		/// Neither worn, nor a rune in a slot, nor in the bag or the item book.
		/// </summary>
		public static bool IsInWarehouse(W2Item item)
		{
			return item.m_equipSlot == 0 && item.m_runeSlot == 0 && item.m_inTravelBag == 0 && item.m_inItemBook == 0;
		}

		/// <summary>
		/// The warehouse's slots (m_storageCount) less the items in it.
		/// </summary>
		public int FreeWarehouseSlots()
		{
			int used = 0;
			foreach (W2Item item in m_items.Values)
			{
				if (IsInWarehouse(item))
				{
					++used;
				}
			}
			return m_info.m_storageCount - used;
		}

		public int RuneLetterCount(int runeIndex)
		{
			W2RuneElementInfo rune = m_runeElements.Find(delegate (W2RuneElementInfo r) { return r.m_runeIndex == runeIndex; });
			return rune != null ? rune.m_itemCount : 0;
		}

		/// <summary>
		/// Adds count (may be negative) of a rune letter; returns its entry as the client is sent
		/// it (count 0 takes the letter off the client's list).
		/// </summary>
		public W2RuneElementInfo AddRuneLetters(int runeIndex, int count)
		{
			W2RuneElementInfo rune = m_runeElements.Find(delegate (W2RuneElementInfo r) { return r.m_runeIndex == runeIndex; });
			if (rune == null)
			{
				rune = new W2RuneElementInfo();
				rune.m_runeIndex = runeIndex;
				m_runeElements.Add(rune);
			}
			rune.m_itemCount += count;
			if (rune.m_itemCount <= 0)
			{
				rune.m_itemCount = 0;
				m_runeElements.Remove(rune);
			}
			return rune;
		}

		/// <summary>
		/// True when the account holds every letter of the list, a repeated letter as often as it
		/// is listed.
		/// </summary>
		public bool HasRuneLetters(List<int> runeIndexs)
		{
			Dictionary<int, int> need = new Dictionary<int, int>();
			foreach (int index in runeIndexs)
			{
				int count;
				need.TryGetValue(index, out count);
				need[index] = count + 1;
			}
			foreach (KeyValuePair<int, int> pair in need)
			{
				if (RuneLetterCount(pair.Key) < pair.Value)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Takes the letters of the list; returns the changed entries for HS2C_GET_ITEM_RUNES.
		/// </summary>
		public List<W2RuneElementInfo> TakeRuneLetters(List<int> runeIndexs)
		{
			List<W2RuneElementInfo> changed = new List<W2RuneElementInfo>();
			foreach (int index in runeIndexs)
			{
				W2RuneElementInfo rune = AddRuneLetters(index, -1);
				if (!changed.Contains(rune))
				{
					changed.Add(rune);
				}
			}
			return changed;
		}

		/// <summary>
		/// The row of the rune word table (RUNECOMBINATIONTABLE or RUNEITEMCOMBINATIONTABLE) whose
		/// letters are the letters runeIndexs names, in the same order; null if none.
		/// </summary>
		public static string[] FindRuneWord(string tableName, List<int> runeIndexs)
		{
			ServerTable words = ServerTables.Get(tableName);
			ServerTable letters = ServerTables.Get("ITEM_RUNEALPHABET");
			if (words == null || letters == null)
			{
				return null;
			}
			List<string> sent = new List<string>();
			foreach (int index in runeIndexs)
			{
				string[] letter = letters.FindRow(index);
				if (letter == null)
				{
					return null;
				}
				sent.Add(letters.Get(letter, "m_combinationName"));
			}
			foreach (string[] row in words.m_rows)
			{
				List<string> word = new List<string>();
				for (int i = 1; i <= 8; ++i)
				{
					string letter = words.Get(row, "m_word" + i);
					if (letter.Length > 0)
					{
						word.Add(letter);
					}
				}
				if (word.Count == sent.Count && word.SequenceEqual(sent))
				{
					return row;
				}
			}
			return null;
		}
	}
}
