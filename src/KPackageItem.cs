/*
 * Shows one purchasable package in the shop UI and keeps the client's list of bought packages,
 * which it uses to answer buff and reward-badge queries. KPackageItem.Init binds child widgets by
 * name and fills them from a KPackageData row, and its buy button sends a package purchase request
 * for cash-priced entries. KPackageManager holds m_buyedPackageList, which AddPackage fills and
 * every query walks. Each query joins an entry with its shop data and reward rows from
 * KDataManager. It then compares the highest received reward index and a reward condition against
 * the champion's level, cleared floor or the current day.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class KPackageItem : MonoBehaviour
{
    /// <summary>
    /// Package row supplied to Init. The click handlers and ActiveExplainGoods read its item index
    /// and package index, so Init must run before either.
    /// </summary>
    KPackageData m_data;

    UISprite m_sprBannerImage;
    UILabel m_labTitle;
    UILabel m_labDescription;
    UILabel m_labRefer;

    UITexture m_texBonusIcon;
    UILabel m_labBonusCount;

    KButton m_btnBuy;
    UILabel m_labPrice;
    UILabel m_LabMonetaryUnit;

    KButton m_btnexplainGoods;
    UILabel m_labexplainGoods;
    /// <summary>
    /// Reveals the help button under the child named Explaingoods only when a_Active is true and
    /// KDataManager has a help data group for this package's item index. With no group it returns
    /// after caching the button and leaves the button's active state untouched; with a_Active false
    /// it does nothing. It reads m_data, so it must be called after Init, and clicking the revealed
    /// button opens help for the same item index.
    /// </summary>
    public void ActiveExplainGoods(bool a_Active)
    {
        if (a_Active) {
            GameObject _expItem = KUtil.FindGameObjectByName(this.gameObject, "Explaingoods", true);
            // The true argument includes inactive children, so the button is found even while it
            // is hidden.
            m_btnexplainGoods = _expItem.GetComponentInChildren<KButton>(true);
            if (KMonoSingletonGeneratable<KDataManager>.Instance.GetHelpDataGroup(m_data.m_itemIndex) == null)
                return;
            m_btnexplainGoods.gameObject.SetActive(true);
            m_labexplainGoods = KUtil.FindComponentByName<UILabel>(m_btnexplainGoods.gameObject, "lab_explain");
            m_labexplainGoods.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7038);
            UIEventListener.Get(m_btnexplainGoods.gameObject).onClick = OnClickExplainItem;
        }
    }
    public void OnClickExplainItem(GameObject go)
    {
        KMonoSingletonGeneratable<KHelpSystem>.Instance.OpenHelpByItemIndex(m_data.m_itemIndex, false);
    }

    /// <summary>
    /// Caches child widgets by their object names, then fills them from data. The banner sprite
    /// comes from m_bannerName, the title from the item text, and the description and info lines
    /// from two UI text indices. The bonus icon and count come from the bonus item, and the price
    /// comes from the billing system by product ID.
    /// </summary>
    public void Init(KPackageData data)
    {
        m_data = data;

        // The banner is the UISprite on this object itself, not on a child.
        m_sprBannerImage = gameObject.GetComponent<UISprite>();

        m_labTitle = KUtil.FindComponentByName<UILabel>(gameObject, "lab_title");
        m_labTitle.maxLineCount = 1;

        m_labDescription = KUtil.FindComponentByName<UILabel>(gameObject, "lab_desc");

        m_labRefer = KUtil.FindComponentByName<UILabel>(gameObject, "lab_info");

        m_texBonusIcon = KUtil.FindComponentByName<UITexture>(gameObject, "icon");
        m_labBonusCount = KUtil.FindComponentByName<UILabel>(gameObject, "count");

        m_btnBuy = KUtil.FindComponentByName<KButton>(gameObject, "btn_buy");
        m_labPrice = KUtil.FindComponentByName <UILabel>(m_btnBuy.gameObject, "lab_price");
        m_LabMonetaryUnit = KUtil.FindComponentByName<UILabel>(m_btnBuy.gameObject, "spr");
        m_LabMonetaryUnit.text= KMonoSingletonGeneratable<TalreLorDataManager>.Instance.GetmonetaryUnitbyUserInfo();
        m_LabMonetaryUnit.gameObject.SetActive(true);
        // The info label is pinned to a fixed local position, 260 wide and one line, whatever its
        // prefab layout was.
        m_labRefer.gameObject.transform.localPosition = new Vector3(-320, -170, 0);
        m_labRefer.width = 260;
        m_labRefer.maxLineCount = 1;

        UIEventListener.Get(m_btnBuy.gameObject).onClick = OnClickButton;

        m_sprBannerImage.spriteName = m_data.m_bannerName;

        m_labTitle.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(m_data.m_itemIndex);
        m_labDescription.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(m_data.m_infoIdx1);
        m_labRefer.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(m_data.m_infoIdx2);

        // The bonus item's image name builds the resource path: an image named X loads
        // texture/icon/X.
        KItemData _itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData((int)m_data.m_bonusIndex);
        m_texBonusIcon.mainTexture = Resources.Load(KString.Format("texture/icon/{0}",_itemData.m_image)) as Texture;
        m_labBonusCount.text = KString.FormatSubstring("x {0:N}", ".", m_data.m_bonusCount);

        m_LabMonetaryUnit.gameObject.SetActive(false);


        // The price text comes from the store by product ID rather than from the data row.
        m_labPrice.text = KMonoSingletonGeneratable<KBillingSystem>.Instance.GetPriceAosProductById(m_data.m_productID);
    }

    /// <summary>
    /// Only the CASH price type sends a request; the other types leave the switch without action.
    /// For CASH, package index 11 first asks for confirmation when the user already has the
    /// GAME_SPEED_3 assist buff, and buys only if confirmed. Every other index, or 11 without that
    /// buff, sends REQ_BUY_PACKAGE at once.
    /// </summary>
    void OnClickButton(GameObject go)
    {
        switch((ePRICE_TYPE)m_data.m_priceType)
        {
            case ePRICE_TYPE.AD:
                break;
            case ePRICE_TYPE.CASH:
                if (m_data.m_index == 11u) {
                    if (KMonoSingletonGeneratable<KMy>.Instance.User.IsGetAssistBuff(DEFINE.GAME_SPEED_3)) {
                        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(
                            eMASSEGE_TYPE.OK_CANCEL,
                            KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                            KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(157),
                                delegate (GameObject sender) {
                                    // Runs only from the confirm callback of the message box.
                                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_PACKAGE((int)m_data.m_index);
                                },
                                null,
                            false);
                    } else {
                        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_PACKAGE((int)m_data.m_index);
                    }
                }else
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_PACKAGE((int)m_data.m_index);
                break;
            case ePRICE_TYPE.DIAMOND:
                break;
            case ePRICE_TYPE.GOLD:
                break;
        }
    }

    void OnClickExplainGoods(GameObject go)
    {

    }
}

/// <summary>
/// One reward step of a package. KPackageManager treats a step as received when the package's
/// m_receivedIdx is at least m_rewardIndex. Depending on the package type, it compares m_condition1
/// with the champion's level or cleared floor, or uses it to bound the climbing floor window.
/// </summary>
public class KPackageRewardData
{
    public int m_rewardIndex;
    public int m_packageIndex;
    public int m_condition1;
    public int m_condition2;
    public string m_desc;
    
    public List<int> m_itemIndexs = new List<int>();
    public List<int> m_itemCounts = new List<int>();
}

/// <summary>
/// One bought package as held in m_buyedPackageList. m_ID identifies the purchase and m_packageIdx
/// the shop row; AddPackage allows several entries to share m_packageIdx with different m_ID
/// values.
/// </summary>
public class KPackageInfo
{
    public ulong m_ID;
    public int m_packageIdx;
    /// <summary>
    /// Highest reward index already received. Reward rows with m_rewardIndex at or below it are
    /// skipped as claimed.
    /// </summary>
    public int m_receivedIdx;

    /// <summary>
    /// Parsed from a string in AddPackage; the attendance checks compare its DayOfYear with
    /// today's.
    /// </summary>
    public DateTime m_receivedDateTime;
    /// <summary>
    /// For new-climbing-king packages, any value above 0 marks a reward as available.
    /// </summary>
    public int m_receivedDiffDay;
}

public class KPackageManager : KMonoSingletonGeneratable<KPackageManager>
{
    /// <summary>
    /// Filled only by AddPackage and walked in insertion order by every query, so the first
    /// matching entry wins in the lookups and buff getters.
    /// </summary>
    public List<KPackageInfo> m_buyedPackageList = new List<KPackageInfo>();

    public bool Init()
    {
        return true;
    }

    /// <summary>
    /// True only when the package index is owned and the user's IsInfinityConsumable check passes.
    /// The package's type and rewards are not consulted, so any owned index gives the same answer.
    /// </summary>
    public bool IsApplyPackage(int packageIdx)
    {
        KPackageInfo packageInfo = GetPackageInfoByPackageIndex(packageIdx);

        if (packageInfo != null)
        {
            if(KMonoSingletonGeneratable<KMy>.Instance.User.IsInfinityConsumable())
            {
                return true;
            }

            return false;
        }

        return false;
    }

    /// <summary>
    /// Returns 1 outside the GAME scene and 100 when IsNewClimbingKing holds. Otherwise it returns
    /// the buff weight of the first bought climbing-king package whose floor window contains the
    /// current floor, else 1. The window runs from the first reward's condition minus 19 up to the
    /// last reward's condition. For conditions 20 through 100 it covers floors 1 to 100, so floor
    /// 100 gets the weight and floor 101 does not.
    /// </summary>
    public float GetBuffValueByClimbingKing()
    {
        if (KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() != eSCENE_TYPE.GAME)
            return 1f;

        if (KMonoSingletonGeneratable<KMy>.Instance.User.IsNewClimbingKing())
            return 100f;

        int currFloor = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber;
        for(int i=0; i<m_buyedPackageList.Count; ++i)
        {
            KPackageInfo pi = m_buyedPackageList[i];
            KPackageData pd = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageShopData(pi.m_packageIdx);
            ePACKAGE_TYPE packageType = (ePACKAGE_TYPE)pd.m_groupID;

            if (packageType != ePACKAGE_TYPE.PGI_CLIMBING_KING)
                continue;

            List<KPackageRewardData> reward = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageRewardData(pi.m_packageIdx);

            // A climbing-king package with no reward rows ends the search with 1 instead of
            // checking later packages.
            if (reward.Count == 0)
                return 1f;

            int start = reward[0].m_condition1;
            int end = reward[reward.Count - 1].m_condition1;

            if (currFloor >= start-19 && currFloor <= end)
            {
                return pd.m_buffweight;
            }
        }

        return 1f;
    }

    /// <summary>
    /// Returns the buff weight of the first bought adventure-king package whose final reward is
    /// still unclaimed and whose final floor condition is at or above the cleared floor, or 0 if
    /// none qualifies. With a last condition of 50, cleared floor 30 or 50 returns the weight and
    /// floor 51 skips the package. The last row is read without a count check, so each such package
    /// needs at least one reward row.
    /// </summary>
    public float GetGoldBuffValueByAdventureKing()
    {
        int currFloor = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber;
        for(int i=0; i<m_buyedPackageList.Count; ++i)
        {
            KPackageInfo pi = m_buyedPackageList[i];
            KPackageData pd = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageShopData(pi.m_packageIdx);
            ePACKAGE_TYPE packageType = (ePACKAGE_TYPE)pd.m_groupID;

            if (packageType != ePACKAGE_TYPE.PGI_ADVENTURE_KING)
                continue;

            List<KPackageRewardData> reward = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageRewardData(pi.m_packageIdx);
            KPackageRewardData lastReward = reward[reward.Count - 1];

            // A package whose last reward index has been received is fully claimed and gives no
            // buff.
            if (pi.m_receivedIdx >= lastReward.m_rewardIndex)
                continue;

            if (lastReward.m_condition1 >= currFloor)
            {
                return pd.m_buffweight;
            }                
        }

        return 0f;
    }

    /// <summary>
    /// Same rule as the gold buff but for grow packages and the champion's level. The weight
    /// applies while the final reward is unclaimed and its level condition is at or above the
    /// current level; otherwise the result is 0.
    /// </summary>
    public float GetExpBuffValueByGrow()
    {
        int currLevel = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level;
        for(int i=0; i<m_buyedPackageList.Count; ++i)
        {
            KPackageInfo pi = m_buyedPackageList[i];
            KPackageData pd = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageShopData(pi.m_packageIdx);
            ePACKAGE_TYPE packageType = (ePACKAGE_TYPE)pd.m_groupID;

            if (packageType != ePACKAGE_TYPE.PGI_GROW)
                continue;

            List<KPackageRewardData> reward = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageRewardData(pi.m_packageIdx);
            KPackageRewardData lastReward = reward[reward.Count - 1];

            if (pi.m_receivedIdx >= lastReward.m_rewardIndex)
                continue;

            if (lastReward.m_condition1 >= currLevel)
            {
                return pd.m_buffweight;
            }
        }

        return 0f;
    }

    /// <summary>
    /// True when the owned package has a reward ready to claim. Grow and adventure-king packages
    /// need an unclaimed reward (index above m_receivedIdx) whose condition is at or below the
    /// champion's level or cleared floor; for example, with receivedIdx 2, reward 3 with condition
    /// 10 is ready at level 10. Attendance needs any unclaimed reward plus a stored day-of-year
    /// different from today's, and new-climbing-king needs m_receivedDiffDay above 0. Unowned
    /// packages, missing reward lists and other types give false.
    /// </summary>
    public bool IsNewPackage(int packageIdx)
    {
        KPackageInfo packageInfo = GetPackageInfoByPackageIndex(packageIdx);

        if (packageInfo == null)
            return false;

        List<KPackageRewardData> rewardList = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageRewardData(packageIdx);
        if (rewardList == null)
            return false;

        KPackageData packageData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageShopData(packageIdx);
        ePACKAGE_TYPE packageType = (ePACKAGE_TYPE)packageData.m_groupID;

        switch(packageType)
        {
            case ePACKAGE_TYPE.PGI_GROW:
                {
                    for (int i = 0; i < rewardList.Count; ++i)
                    {
                        KPackageRewardData reward = rewardList[i];

                        if (packageInfo.m_receivedIdx >= reward.m_rewardIndex)
                            continue;

                        if (reward.m_condition1 <= KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level)
                        {
                            return true;
                        }
                    }
                }
                break;

            case ePACKAGE_TYPE.PGI_ADVENTURE_KING:
                {
                    for (int i = 0; i < rewardList.Count; ++i)
                    {
                        KPackageRewardData reward = rewardList[i];

                        if (packageInfo.m_receivedIdx >= reward.m_rewardIndex)
                            continue;

                        if (reward.m_condition1 <= (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber)
                        {
                            return true;
                        }
                    }
                }
                break;

            case ePACKAGE_TYPE.PGI_ATTENDANCE:
                {
                    for (int i = 0; i < rewardList.Count; ++i)
                    {
                        KPackageRewardData reward = rewardList[i];

                        if (packageInfo.m_receivedIdx >= reward.m_rewardIndex)
                            continue;

                        DateTime time = DateTime.Parse(packageInfo.m_receivedDateTime.ToString());
                        if(time.DayOfYear != DateTime.Now.DayOfYear)
                        {
                            return true;
                        }
                    }
                }
                break;

            case ePACKAGE_TYPE.PGI_NEW_CLIMBING_KING:
                {
                    if (packageInfo.m_receivedDiffDay > 0)
                        return true;
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Applies the same per-type ready checks as IsNewPackage to every bought package and returns
    /// true if any passes. Packages whose received index equals the last reward's index are skipped
    /// first as fully claimed. The inner break leaves only the reward loop, so the outer loop keeps
    /// running after a hit, which does not change the result.
    /// </summary>
    public bool IsNewRewardPackage()
    {
        bool IsNewRewardPackage = false;

        for(int i=0; i<m_buyedPackageList.Count; ++i)
        {
            KPackageInfo packageInfo = m_buyedPackageList[i];

            List<KPackageRewardData> rewardList = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageRewardData(packageInfo.m_packageIdx);
            if (rewardList == null)
                continue;

            KPackageRewardData finalReward = rewardList[rewardList.Count - 1];
            if (finalReward.m_rewardIndex == packageInfo.m_receivedIdx)
                continue;

            KPackageData packageData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageShopData(packageInfo.m_packageIdx);
            ePACKAGE_TYPE packageType = (ePACKAGE_TYPE)packageData.m_groupID;

            switch(packageType)
            {
                case ePACKAGE_TYPE.PGI_GROW:
                    {
                        for (int j = 0; j < rewardList.Count; ++j)
                        {
                            KPackageRewardData reward = rewardList[j];

                            if (packageInfo.m_receivedIdx >= reward.m_rewardIndex)
                                continue;

                            if (reward.m_condition1 <= KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level)
                            {
                                IsNewRewardPackage = true;
                                break;
                            }
                        }
                    }
                    break;

                case ePACKAGE_TYPE.PGI_ADVENTURE_KING:
                    {
                        for (int j = 0; j < rewardList.Count; ++j)
                        {
                            KPackageRewardData reward = rewardList[j];

                            if (packageInfo.m_receivedIdx >= reward.m_rewardIndex)
                                continue;

                            if (reward.m_condition1 <= (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber)
                            {
                                IsNewRewardPackage = true;
                                break;
                            }
                        }
                    }
                    break;

                case ePACKAGE_TYPE.PGI_ATTENDANCE:
                    {
                        for (int j = 0; j < rewardList.Count; ++j)
                        {
                            KPackageRewardData reward = rewardList[j];

                            if (packageInfo.m_receivedIdx >= reward.m_rewardIndex)
                                continue;

                            DateTime time = DateTime.Parse(packageInfo.m_receivedDateTime.ToString());
                            if(time.DayOfYear != DateTime.Now.DayOfYear)
                            {
                                IsNewRewardPackage = true;
                                break;
                            }
                        }
                    }
                    break;

                case ePACKAGE_TYPE.PGI_NEW_CLIMBING_KING:
                    {
                        if (packageInfo.m_receivedDiffDay > 0)
                            IsNewRewardPackage = true;
                    }
                    break;
            }
        }

        return IsNewRewardPackage;
    }



    /// <summary>
    /// Inserts or updates a bought package from server values. With no entry for packageIdx it
    /// appends one. Otherwise it overwrites the fields of an entry with both the same index and the
    /// same packageID, or appends a new entry when only the index matches. For example, if index 5
    /// is held with ID 100, AddPackage(200, 5, ...) leaves two entries for index 5, and lookups by
    /// index still return the ID 100 entry. DateTime.Parse throws on a receiveTime it cannot parse.
    /// </summary>
    public void AddPackage(ulong packageID, int packageIdx, int receivedIdx, string receiveTime, int receivedDiffDay)
    {
        KPackageInfo packageInfo = GetPackageInfoByPackageIndex(packageIdx);

        if (packageInfo == null)
        {
            KPackageInfo newPackage = new KPackageInfo();

            newPackage.m_ID = packageID;
            newPackage.m_packageIdx = packageIdx;
            newPackage.m_receivedIdx = receivedIdx;

            newPackage.m_receivedDateTime = System.DateTime.Parse(receiveTime);
            
            newPackage.m_receivedDiffDay = receivedDiffDay;

            m_buyedPackageList.Add(newPackage);
        }
        else
        {
            // When several entries match both index and ID, the last one in the list is updated.
            for (int i = 0; i < m_buyedPackageList.Count; ++i)
                if (m_buyedPackageList[i].m_packageIdx == packageIdx && m_buyedPackageList[i].m_ID == packageID)
                    packageInfo = m_buyedPackageList[i];
            // Still holds the first index match if no ID match was found, which sends control to
            // the append branch.
            if(packageInfo.m_ID == packageID)
            {
                packageInfo.m_ID = packageID;
                packageInfo.m_packageIdx = packageIdx;
                packageInfo.m_receivedIdx = receivedIdx;

                packageInfo.m_receivedDateTime = System.DateTime.Parse(receiveTime);

                packageInfo.m_receivedDiffDay = receivedDiffDay;
            }
            else
            {
                KPackageInfo newPackage = new KPackageInfo();

                newPackage.m_ID = packageID;
                newPackage.m_packageIdx = packageIdx;
                newPackage.m_receivedIdx = receivedIdx;

                newPackage.m_receivedDateTime = System.DateTime.Parse(receiveTime);

                newPackage.m_receivedDiffDay = receivedDiffDay;


                m_buyedPackageList.Add(newPackage);
            }
        }
    }

    /// <summary>
    /// Returns the first entry with this package index, or null. Later entries with the same index
    /// are not returned here.
    /// </summary>
    public KPackageInfo GetPackageInfoByPackageIndex(int packageIndex)
    {
        for(int i=0; i<m_buyedPackageList.Count; ++i)
        {
            if (m_buyedPackageList[i].m_packageIdx != packageIndex)
                continue;

            return m_buyedPackageList[i];
        }

        return null;
    }

    /// <summary>
    /// Returns the package index of the first entry with this purchase ID, or -1 when none matches.
    /// </summary>
    public int GetPackageIndexByID(ulong packageID)
    {
        for (int i = 0; i < m_buyedPackageList.Count; ++i)
        {
            if (m_buyedPackageList[i].m_ID != packageID)
                continue;

            return m_buyedPackageList[i].m_packageIdx;
        }

        return -1;
    }
}
