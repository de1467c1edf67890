/*
 * Holds the point shop entries as a list that Clear empties, AddPointShopItem appends to and
 * GetPointShopList returns by reference, so all callers share the same list.
 */
using UnityEngine;
using System.Collections.Generic;

public class KPointShopManager : KMonoSingletonGeneratable<KPointShopManager>
{
    public List<KShopData> m_pointShopItems = new List<KShopData>();

    public bool Init()
    {
        return true;
    }

    public void Clear()
    {
        m_pointShopItems.Clear();
    }

    public void AddPointShopItem(KShopData data)
    {
        m_pointShopItems.Add(data);
    }

    public List<KShopData> GetPointShopList()
    {
        return m_pointShopItems;
    }
}
