using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 상품 정보에 대한관리하는 매니저 클래스이다.
/// </summary>
public class KShopManager : KMonoSingletonGeneratable<KShopManager> {

    //상품 리스트
    public List<KShopData> m_shopItems = new List<KShopData>();
    /// <summary>
    /// Kept alongside m_shopItems, but nothing in this class fills or reads it; ClearShopItem
    /// leaves it untouched.
    /// </summary>
    public List<KShopData> m_sortShopItems = new List<KShopData>();

	//패키지 리스트
	public List<KPackageData> m_packageItems = new List<KPackageData>();

	//서버에 관리 되는 패키지 상태값을 캐싱해 놓은 값
	//key 패키지 Index Value 받은 상태값 Index
	public Dictionary<int, int> m_packageStatusInfos = new Dictionary<int, int>();

    /// <summary>
    /// 생성자
    /// </summary>
    public KShopManager() {
    }

    /// <summary>
    /// 초기화
    /// </summary>
    /// <returns></returns>
    public bool Init() {
        return true;
    }

    /// <summary>
    /// 상품데이터 제거
    /// </summary>
    public void ClearShopItem() {
        m_shopItems.Clear();
    }

    /// <summary>
    /// 패키지 데이터 클리어
    /// </summary>
    public void ClearPakageItem() {
        m_packageItems.Clear();
    }

	/// <summary>
	/// 상태값 저장
	/// </summary>
	/// <param name="packageIdx">패키지 Key</param>
	/// <param name="receivedIdx">받을 상태값</param>
	public void SetPackageStatus(int packageIdx ,int receivedIdx)
	{
		int set;
		// Add-or-overwrite: a repeated packageIdx replaces the cached received state rather than
		// throwing on a duplicate key.
		if (m_packageStatusInfos.TryGetValue(packageIdx, out set) == false)
		{
			m_packageStatusInfos.Add(packageIdx, receivedIdx);
		}
		else
		{
			m_packageStatusInfos[packageIdx] = receivedIdx;
		}
	}

	public KPackageData GetPackageItem(int packageIdx)
	{
		// Linear scan returns the first entry whose m_index matches, so a duplicate index added
		// twice is never reached; null when nothing matches.
		for ( int i = 0; i < m_packageItems.Count;  ++i)
		{
			KPackageData data = m_packageItems[i];
			if (data.m_index == packageIdx)
			{
				return data;
			}
		}

		return null;
	}

	/// <summary>
	/// 패키지 데이터 추가 
	/// </summary>
	/// <param name="data"></param>
	public void AddPackageItem(KPackageData data)
	{
		m_packageItems.Add(data);
	}

    /// <summary>
    /// 상품 데이터 추가 
    /// </summary>
    /// <param name="data"></param>
    public void AddShopItem(KShopData data) {
        m_shopItems.Add(data);
    }

    /// <summary>
    /// 상품중 선택 가능한 리스트
    /// </summary>
    /// <returns></returns>
    public List<KShopData> GetShopList() {
        // Returns the live list, not a copy, so callers that modify it change the manager's state.
        return m_shopItems;
    }
}
