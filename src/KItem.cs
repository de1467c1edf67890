/*
 * Models inventory items: a base item holds identity, counts, obscured stats and a list of
 * options, and weapon, armor and accessory subclasses turn m_performanceValue plus a per-category
 * enchant bonus into damage, defense or resist. Callers fill the fields, notably
 * m_performanceValue and m_options, and then call InitItem, which computes the subclass stat and
 * lastly initialises and applies each option. ApplyAbility adds the item's own stat to a
 * KUnitAbility before the options add theirs. The description methods build colour-tagged tooltip
 * text from option data, localized text and the champion's current enchant level. Static helpers
 * map an item class to colours, sprite names and localized names.
 */
using System.Collections.Generic;

using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class KItem
{
    public ObscuredInt m_version;

    /// <summary>
    /// Assigned by InitItem; GetOptionDescription reads its m_questIndex to decide whether to
    /// append the kill count.
    /// </summary>
    public KItemData m_data;

    public ulong m_ID;	    //아이템 고유키
    public int m_presetIndex;  //프리셋 인덱스
    public ushort m_slotIndex;	//슬롯인덱스

    public eITEM_CLASS m_class;    //아이템 클래스 등급
    public eITEM_TYPE m_type;	   //아이템 타입	

    public string m_title;			//아이템 이름
    public string m_typeName;			//아이템 타입 이름

    public ulong m_champID; //아이템 소유 챔프

    public ObscuredBool m_identify;		//식별 완료
    public ObscuredBool m_acuire = false;		//아이템 획득

    public int m_index;				//아이템 인덱스
    public ObscuredInt m_count;			//아이템 갯수

    public ObscuredInt m_enchant;			//아이템 강화 수치
    public ObscuredInt m_maxEnchant;		//아이템 최대 강화 수치

    public bool m_equiped;	//아이템 착용 중
    public bool m_isLock;

    /// <summary>
    /// InitItem initialises and applies these in list order, so options must be in the list before
    /// InitItem runs; options added later are not initialised by it.
    /// </summary>
    public List<KOption> m_options = new List<KOption>();

    public ObscuredInt m_requireLevel;
    public ObscuredBool m_isEvo = false;
    public ObscuredInt m_isAncient = 0;

    /// <summary>
    /// Key for the KPerformanceData lookup used when an option's growth type scales its shown
    /// value.
    /// </summary>
    public ObscuredInt m_level;				//아이템 레벨
    /// <summary>
    /// Base figure that the weapon, armor and accessory InitItem overloads turn into damage,
    /// defense or resist, so it must be set before InitItem.
    /// </summary>
    public ObscuredInt m_performanceValue;	//아이템 성능	
    /// <summary>
    /// Checked against the item data's PvariationMin..PvariationMax range to choose the quality
    /// colour tag in the weapon, armor and accessory descriptions.
    /// </summary>
    public ObscuredInt m_performanceValue2;	//아이템 성능	
    public ObscuredInt m_acquireFloorNumber;	//무기 획득 층	

    /// <summary>
    /// Shown by GetOptionDescription only when the item data's m_questIndex is 1.
    /// </summary>
    public ObscuredInt m_killedMonsterCount;
    public ObscuredBool m_costumeFlag;


    /// <summary>
    /// Written by the GetDescription overrides with the bare number they display, without colour
    /// tags.
    /// </summary>
    public string m_descValue;
    /// <summary>
    /// Written by the weapon's GetItemDescription as the bare "min - max" damage range.
    /// </summary>
    public string m_itemDescValue;

    /// <summary>
    /// Only isAncient == 1 puts UI text 158 and a space in front of the localized item text; any
    /// other value returns the plain item text.
    /// </summary>
    public static string GetItemName(KItemData data, int isAncient)
    {
        string name;

        string titleName = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(data.m_index);

        if (isAncient == 1)
        {
            name = KString.Format("{0} {1}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(158), titleName);
        }
        else
        {
            name = titleName;
        }

        return name;
    }

    /// <summary>
    /// Picks a colour tag from where value sits in the min..max range; the upper band is the top
    /// 20% of the span, floored to a whole number. Example with min 0 and max 100: upperlimit is
    /// 20, so 100 or more gives [FF5000], 85 gives [FFFF00], and 70 gives [FFFFFF]. A span below 5
    /// floors to 0, which leaves only values at or above max in a coloured band.
    /// </summary>
    public static string GetStringQuality(float value, float min, float max)
    {
        float distance = max - min;
        float upperlimit = Mathf.FloorToInt(distance * 20f * 0.01f);
        string strColor = string.Empty;

        if (value >= max)
            strColor = "[FF5000]";
        else if (value >= max - upperlimit)
            strColor = "[FFFF00]";
        else
            strColor = "[FFFFFF]";

        return strColor;
    }

    /// <summary>
    /// Same banding as GetStringQuality, except that the top tag needs value to equal max exactly
    /// and the fallback tag is [34A1FD]; a value above max therefore lands in the [FFFF00] band.
    /// </summary>
    public static string GetStringQualityOption(float value, float min, float max)
    {
        float distance = max - min;
        float upperlimit = Mathf.FloorToInt(distance * 20f * 0.01f);
        string strColor = string.Empty;

        if (value == max)
            strColor = "[FF5000]";
        else if (value >= max - upperlimit)
            strColor = "[FFFF00]";
        else
            strColor = "[34A1FD]";

        return strColor;
    }

    /// <summary>
    /// The special flag overrides the class entirely; NORMAL and any class not listed keep white.
    /// </summary>
    public static Color GetItemColor(eITEM_CLASS itemClass, bool special = false)
    {
        Color color = Color.white;

        if (special)
        {
            color = KUtil.ConvertColor(255, 64, 250);
            return color;
        }

        switch (itemClass)
        {
            case eITEM_CLASS.RARE:
                color = Color.yellow;
                break;

            case eITEM_CLASS.LEGEND:
                color = new Color(1f, 0.3137255f, 0f);
                break;

            case eITEM_CLASS.SET:
                color = Color.green;
                break;
        }

        return color;
    }

    /// <summary>
    /// The default branch mirrors NORMAL, so both out parameters are assigned for every class
    /// value.
    /// </summary>
    public static void GetSpriteNameByClass(eITEM_CLASS itemClass, out string classBack, out string classFrm)
    {
        switch (itemClass)
        {
            case eITEM_CLASS.NORMAL:
                classBack = "quality_1";
                classFrm = "item_p5_frame1";
                break;
            case eITEM_CLASS.RARE:
                classBack = "quality_2";
                classFrm = "item_p5_frame2";
                break;
            case eITEM_CLASS.LEGEND:
                classBack = "quality_3";
                classFrm = "item_p5_frame3";
                break;
            case eITEM_CLASS.SET:
                classBack = "quality_4";
                classFrm = "item_p5_frame4";
                break;
            default:
                classBack = "quality_1";
                classFrm = "item_p5_frame1";
                break;
        }
    }

    /// <summary>
    /// A class outside the four listed returns an empty string.
    /// </summary>
    public static string GetItemClassName(eITEM_CLASS itemClass)
    {
        string className = string.Empty;
        switch (itemClass)
        {
            case eITEM_CLASS.NORMAL:
                className = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(55);
                break;
            case eITEM_CLASS.RARE:
                className = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(56);
                break;
            case eITEM_CLASS.LEGEND:
                className = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(57);
                break;
            case eITEM_CLASS.SET:
                className = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(58);
                break;
        }

        return className;
    }

    /// <summary>
    /// MemberwiseClone copies the fields only, so the copy shares the same m_options list, KOption
    /// objects and m_data with the original.
    /// </summary>
    public object ShallowCopy()
    {
        return base.MemberwiseClone();
    }

    /// <summary>
    /// In the base class this overload ignores enchantLevel and does the same work as
    /// InitItem(data); subclasses run their stat calculation first and then call the one-argument
    /// base version.
    /// </summary>
    public virtual void InitItem(KItemData data, int enchantLevel)
    {
        m_data = data;
        m_requireLevel = m_data.m_requireLevel;
        for (int i = 0; i < m_options.Count; i++)
        {
            // Each option gets the item data and this item as its owner before Apply runs, so
            // Apply sees an initialised option.
            m_options[i].Init(null, data, this);
            m_options[i].Apply();
        }
    }

    public virtual void InitItem(KItemData data)
    {
        m_data = data;
        m_requireLevel = m_data.m_requireLevel;
        for (int i = 0; i < m_options.Count; i++)
        {
            m_options[i].Init(null, data, this);
            m_options[i].Apply();
        }
    }

    public virtual string GetDescValues()
    {
        return string.Empty;
    }

    public virtual string GetItemDescValues()
    {
        return string.Empty;
    }

    public virtual string GetDescription()
    {
        return string.Empty;
    }

    public virtual string GetItemDescription()
    {
        return string.Empty;
    }

    /// <summary>
    /// Builds the tooltip text for the single option at idx in the same way GetOptionDescription
    /// builds each line, but without the bullet, the trailing newline or the quest kill count.
    /// </summary>
    public virtual string GetOptionDescriptionByIndex(int idx)
    {
        string description = string.Empty;

        if (m_options == null)
            return description;

        // An index at or past the end gives an empty string instead of an exception.
        if (m_options.Count <= idx)
            return description;

        KOption option = m_options[idx];
        if (option == null)
            return description;

        KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(option.m_index);
        if (optionData == null)
            return description;

        // LEGEND-class options open with the [FF5000] tag; every other class opens with [34A1FD].
        switch (optionData.m_optionClass)
        {
            case eOPTION_CLASS.LEGEND:
                description += "[FF5000]";
                break;

            default:
                description += "[34A1FD]";
                break;
        }

        string tempText = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetOptionText(optionData.m_type);

        // The localized option text is a comma-separated template, and each segment is formatted
        // on its own; because the commas are dropped here and never re-added, the segments end up
        // joined without them.
        string[] tempTextArray = tempText.Split(',');

        ObscuredFloat value = 0;
        ObscuredFloat minValue = 0;
        ObscuredFloat maxValue = 0;

        int optioncount = 0;
        // Each segment that contains {0} takes the next entry of option.m_values, m_min and m_max
        // in order. Example: the template "A {0},B,C {0}" uses index 0 for segment A, zeros for B
        // and index 1 for segment C.
        for (int i = 0; i < tempTextArray.Length; i++)
        {
            if (!tempTextArray[i].Contains("{0}"))
            {
                // A segment without a placeholder gets value, min and max of 0, which
                // GetStringQualityOption sees as value == max, so it still emits the [FF5000] tag.
                value = minValue = maxValue = (ObscuredFloat)0;
            }
            else
            {
                value = option.m_values[optioncount];
                minValue = optionData.m_min[optioncount];
                maxValue = optionData.m_max[optioncount];
                optioncount++;
            }

            description += GetStringQualityOption(value, minValue, maxValue);

            // Growth types 1, 2 and 3 scale the stored value by the level's STR, VIT or INT option
            // figure through KUtil.GetPercentValueFloor; any other type shows the stored value
            // unchanged.
            switch ((int)optionData.m_grow)
            {
                case 1:
                    {
                        KPerformanceData perfomanceData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_level);
                        float str = KUtil.GetPercentValueFloor(perfomanceData.m_optionSTR, value);
                        // A scaled result of 0 is shown as 1.
                        if (str == 0)
                            str = 1;
                        description += KString.Format(tempTextArray[i], str);
                    }
                    break;

                case 2:
                    {
                        KPerformanceData perfomanceData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_level);
                        float vit = KUtil.GetPercentValueFloor(perfomanceData.m_optionVIT, value);
                        if (vit == 0)
                            vit = 1;
                        description += KString.Format(tempTextArray[i], vit);
                    }
                    break;

                case 3:
                    {
                        KPerformanceData perfomanceData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_level);
                        float intel = KUtil.GetPercentValueFloor(perfomanceData.m_optionINT, value);
                        if (intel == 0)
                            intel = 1;
                        description += KString.Format(tempTextArray[i], intel);
                    }
                    break;

                default:
                    description += KString.Format(tempTextArray[i], value);
                    break;
            }

            // Each segment closes with [34A1FD], so the colour chosen for one segment does not run
            // into the next.
            description += "[34A1FD]";
        }

        return description;
    }

    /// <summary>
    /// Builds one bullet line per option, skipping null options and options with no option data, in
    /// the same per-segment format as GetOptionDescriptionByIndex. Quest items then get an extra
    /// line with the kill count.
    /// </summary>
    public virtual string GetOptionDescription()
    {
        string description = string.Empty;

        if (m_options == null)
            return description;

        for (int i = 0; i < m_options.Count; i++)
        {
            KOption option = m_options[i];
            if (option == null)
                continue;

            KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(option.m_index);
            if (optionData == null)
                continue;

            switch (optionData.m_optionClass)
            {
                case eOPTION_CLASS.LEGEND:
                    description += "[FF5000]";
                    break;

                default:
                    description += "[34A1FD]";
                    break;
            }

            // Bullet prefix written after the class colour tag at the start of each option line.
            description += "ㆍ ";

            string tempText = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetOptionText(optionData.m_type);

            string[] tempTextArray = tempText.Split(',');

            ObscuredFloat value = 0;
            ObscuredFloat minValue = 0;
            ObscuredFloat maxValue = 0;

            int optioncount = 0;
            for (int j = 0; j < tempTextArray.Length; j++)
            {
                if (!tempTextArray[j].Contains("{0}"))
                {
                    value = minValue = maxValue = (ObscuredFloat)0;
                }
                else
                {
                    value = option.m_values[optioncount];
                    minValue = optionData.m_min[optioncount];
                    maxValue = optionData.m_max[optioncount];
                    optioncount++;
                }
                description += GetStringQualityOption(value, minValue, maxValue);

                switch ((int)optionData.m_grow)
                {
                    case 1:
                        {
                            KPerformanceData perfomanceData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_level);
                            float str = KUtil.GetPercentValueFloor(perfomanceData.m_optionSTR, value);
                            if (str == 0)
                                str = 1;
                            description += KString.Format(tempTextArray[j], str);
                        }
                        break;

                    case 2:
                        {
                            KPerformanceData perfomanceData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_level);
                            float vit = KUtil.GetPercentValueFloor(perfomanceData.m_optionVIT, value);
                            if (vit == 0)
                                vit = 1;
                            description += KString.Format(tempTextArray[j], vit);
                        }
                        break;

                    case 3:
                        {
                            KPerformanceData perfomanceData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_level);
                            float intel = KUtil.GetPercentValueFloor(perfomanceData.m_optionINT, value);
                            if (intel == 0)
                                intel = 1;
                            description += KString.Format(tempTextArray[j], intel);
                        }
                        break;

                    default:
                        description += KString.Format(tempTextArray[j], value);
                        break;
                }

                description += "[34A1FD]";
            }

            description += "\n";
        }

        // Only data with m_questIndex 1 gets UI text 159 formatted with m_killedMonsterCount; a
        // null m_data skips this line.
        if (m_data != null && m_data.m_questIndex == 1)
        {
            description += KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(159), m_killedMonsterCount);
            description += "\n";
        }

        return description;
    }

    public virtual eITEM_CATEGORY GetCategory() { return eITEM_CATEGORY.NONE; }

    /// <summary>
    /// Hands the ability to each option and lets it apply itself, in list order. Subclasses add
    /// their own stat first and call this last, so the options run after the item's base stat is in
    /// place.
    /// </summary>
    public virtual void ApplyAbility(ref KUnitAbility ability)
    {
        for (int i = 0; i < m_options.Count; i++)
        {
            KOption option = m_options[i];
            option.m_ability = (ability);
            option.ApplyAbility();
        }
    }

    /// <summary>
    /// Variant that applies the options directly to a unit; no subclass adds its own stat through
    /// this path.
    /// </summary>
    public virtual void ApplyAbilityEx(KUnit unit)
    {
        for (int i = 0; i < m_options.Count; i++)
        {
            KOption option = m_options[i];
            option.ApplyAbility(unit);
        }
    }
}

/// <summary>
/// Weapon whose damage range comes from m_performanceValue widened by the data's damage gaps plus
/// the weapon enchant bonus at m_masteryValues[0]; it also carries range and speed copied from the
/// weapon data.
/// </summary>
public class KWeaponItem : KItem
{
    public ObscuredInt m_weaponMinDamage;	//무기 최소 대미지
    public ObscuredInt m_weaponMaxDamage;	//무기 최대 대미지
    public ObscuredFloat m_range;	//사정거리
    public ObscuredFloat m_weaponSpeed;	//무기 속도
    public ObscuredInt m_baseMin;
    public ObscuredInt m_baseMax;

    public override eITEM_CATEGORY GetCategory() { return eITEM_CATEGORY.WEAPON; }

    /// <summary>
    /// Uses the given enchant level instead of the champion's current one; unlike the one-argument
    /// overload, it leaves m_baseMin and m_baseMax unchanged and does not check the enchant data
    /// for null.
    /// </summary>
    public override void InitItem(KItemData data, int enchantLevel)
    {
        KWeaponItemData weaponItemData = (KWeaponItemData)data;

        KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(enchantLevel);

        // Each bound is m_performanceValue plus a share of it set by the data's damage gap,
        // computed by KUtil.GetPercentValue, and the enchant bonus is then added to both bounds.
        m_weaponMinDamage = m_performanceValue + KUtil.GetPercentValue(m_performanceValue, weaponItemData.m_damageGapMin);
        m_weaponMaxDamage = m_performanceValue + KUtil.GetPercentValue(m_performanceValue, weaponItemData.m_damageGapMax);
        m_weaponMinDamage += enchantData.m_masteryValues[0];
        m_weaponMaxDamage += enchantData.m_masteryValues[0];

        m_range = weaponItemData.m_range;
        m_weaponSpeed = weaponItemData.m_weaponSpeed;

        base.InitItem(data);
    }

    /// <summary>
    /// Reads the enchant level the current champion has for the WEAPON category, so the result
    /// depends on the champion at the time of the call.
    /// </summary>
    public override void InitItem(KItemData data)
    {
        KWeaponItemData weaponItemData = (KWeaponItemData)data;

        int enchantLevel = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(GetCategory());
        KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(enchantLevel);

        // When the level has no enchant data, a message box shows the level and the method returns
        // before base.InitItem, so m_data and the options are left as they were.
        if (enchantData == null)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KString.Format("{0} Level = {1}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(241), enchantLevel), null, null, false);
            return;
        }

        m_weaponMinDamage = m_performanceValue + KUtil.GetPercentValue(m_performanceValue, weaponItemData.m_damageGapMin);
        m_weaponMaxDamage = m_performanceValue + KUtil.GetPercentValue(m_performanceValue, weaponItemData.m_damageGapMax);
        m_weaponMinDamage += enchantData.m_masteryValues[0];
        m_weaponMaxDamage += enchantData.m_masteryValues[0];

        m_range = weaponItemData.m_range;
        m_weaponSpeed = weaponItemData.m_weaponSpeed;

        // Stores the damage after the enchant bonus has been added.
        m_baseMin = m_weaponMinDamage;
        m_baseMax = m_weaponMaxDamage;

        base.InitItem(data);
    }

    /// <summary>
    /// Adds damage to the ability and sets range and attack speed; a nonzero fixed range or fixed
    /// speed on the ability takes precedence over the weapon's own value.
    /// </summary>
    public override void ApplyAbility(ref KUnitAbility ability)
    {
        ability.m_attackMinDamage += m_weaponMinDamage;
        ability.m_attackMaxDamage += m_weaponMaxDamage;
        if (ability.m_fixedAttackRange != 0)
            ability.m_attackRange = ability.m_fixedAttackRange;
        else
            ability.m_attackRange = m_range;

        // Skill range always follows the attack range chosen just above, fixed or not.
        ability.m_skillRange = ability.m_attackRange;

        if (ability.m_fixedAttackSpeed != 0)
            ability.m_baseAttackSpeed = ability.m_fixedAttackSpeed;
        else
            ability.m_baseAttackSpeed = m_weaponSpeed;
        // Runs after the weapon's own values are set, so the options act on the updated ability.
        base.ApplyAbility(ref ability);
    }


    /// <summary>
    /// Splits the stored damage back into a base part and the enchant part for display, using the
    /// champion's current weapon enchant level. Example: a stored range of 110 - 140 with a bonus
    /// of 10 shows "100 - 130 (+10)".
    /// </summary>
    public override string GetItemDescription()
    {
        string description;

        KPerformanceData perfomanceData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_level);
        KWeaponItemData weaponItemData = (KWeaponItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_index);

        float p_variation_min = weaponItemData.m_PvariationMin;
        float p_variation_max = weaponItemData.m_PvariationMax;


        int enchantLevel = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(GetCategory());
        KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(enchantLevel);

        // Rounded up with CeilToInt, the same rounding armor and accessory use when they add their
        // bonus.
        int baseValueEnchantAdd = Mathf.CeilToInt(enchantData.m_masteryValues[0]);

        int minDamage = (int)m_weaponMinDamage - baseValueEnchantAdd;
        int maxDamage = (int)m_weaponMaxDamage - baseValueEnchantAdd;

        // Without a positive bonus, the stored damage is shown as it is, with no "(+n)" part.
        if (baseValueEnchantAdd > 0)
        {
            description = KString.Format("{0}{4} {1} - {2}[34A1FD](+{3})[ffffff]\n", GetStringQuality(m_performanceValue2, p_variation_min, p_variation_max), minDamage, maxDamage, baseValueEnchantAdd, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1027));
        }
        else
        {
            description = KString.Format("{0}{3} {1} - {2}\n", GetStringQuality(m_performanceValue2, p_variation_min, p_variation_max), m_weaponMinDamage, m_weaponMaxDamage, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1027));
        }


        // Ends the colour started by the quality tag before the speed and range text.
        description += "[-]";
        description += KString.Format("{1} {0:F2}    ", this.m_weaponSpeed, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1012));
        description += KString.Format("{1} {0:F2}\n", this.m_range, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1028));

        // Side effect: records the full damage range, bonus included, for callers that need it
        // without markup.
        m_itemDescValue = KString.Format("{0} - {1}", this.m_weaponMinDamage, this.m_weaponMaxDamage);
        return description;
    }

    /// <summary>
    /// Shows a single damage score, rounded up: the average damage times weapon speed, scaled by
    /// the expected critical gain and by the attack-speed bonus from the options.
    /// </summary>
    public override string GetDescription()
    {
        string description;

        // Starting values of 5% critical chance and 50% critical damage, to which the options'
        // first values are added.
        float critical = 5f;
        float criDamage = 50f;
        float aps = 0;

        int i;
        KOption option;
        KOptionData optionData;
        eOPTION_TYPE type;
        // Only ATTACK_SPEED, CRITICAL_PER and CRITICAL_DMG options affect the score, and each
        // contributes only m_values[0].
        for (i = 0; i < m_options.Count; i++)
        {
            option = m_options[i];
            optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(option.m_index);
            type = optionData.m_type;
            switch (type)
            {
                case eOPTION_TYPE.ATTACK_SPEED:
                    aps += option.m_values[0];
                    break;

                case eOPTION_TYPE.CRITICAL_PER:
                    critical += option.m_values[0];
                    break;

                case eOPTION_TYPE.CRITICAL_DMG:
                    criDamage += option.m_values[0];
                    break;
            }
        }
        // Example: damage 100 - 140 and speed 1 with no options give 120 × 1 × (1 + 0.05 × 0.5) =
        // 123; an ATTACK_SPEED option of 10 multiplies that by 1.1 to about 135.3, which rounds up
        // to 136.
        float value = ((int)m_weaponMinDamage + (int)m_weaponMaxDamage) * 0.5f * m_weaponSpeed * (1 + critical / 100f * (criDamage / 100f)) * (1 + aps / 100f);
        description = KString.Format("{1} {0}", Mathf.CeilToInt(value), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1029));
        m_descValue = KString.Format("{0}", Mathf.CeilToInt(value));
        return description;
    }
}

/// <summary>
/// Armor whose defense is m_performanceValue plus the armor enchant bonus at m_masteryValues[1],
/// rounded up.
/// </summary>
public class KArmorItem : KItem
{
    public ObscuredInt m_defense;	//방어력


    public override eITEM_CATEGORY GetCategory() { return eITEM_CATEGORY.WEAR; }

    /// <summary>
    /// Uses the given enchant level; the one-argument overload reads the champion's current WEAR
    /// enchant level instead.
    /// </summary>
    public override void InitItem(KItemData data, int enchantLevel)
    {
        KArmorItemData armorItemData = (KArmorItemData)data;

        KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(enchantLevel);

        m_defense = m_performanceValue;
        // The bonus is rounded up before it is added. Example: m_performanceValue 50 with a
        // mastery value of 3.2 gives defense 54.
        m_defense += Mathf.CeilToInt(enchantData.m_masteryValues[1]);
        base.InitItem(data);
    }

    public override void InitItem(KItemData data)
    {
        KArmorItemData armorItemData = (KArmorItemData)data;

        int enchantLevel = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(GetCategory());
        KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(enchantLevel);

        m_defense = m_performanceValue;
        m_defense += Mathf.CeilToInt(enchantData.m_masteryValues[1]);
        base.InitItem(data);
    }

    /// <summary>
    /// Adds defense before the options run, so options see the armor's defense already counted.
    /// </summary>
    public override void ApplyAbility(ref KUnitAbility ability)
    {
        ability.m_defense += m_defense;
        base.ApplyAbility(ref ability);
    }

    /// <summary>
    /// Shows defense as base plus "(+n)" when the champion's current WEAR enchant bonus is
    /// positive, subtracting that bonus from the stored defense; otherwise it shows the stored
    /// value alone.
    /// </summary>
    public override string GetDescription()
    {
        string description;
        KPerformanceData perfomanceData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_level);
        KArmorItemData armorItemData = (KArmorItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_index);

        float p_variation_min = armorItemData.m_PvariationMin;
        float p_variation_max = armorItemData.m_PvariationMax;

        int enchantLevel = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(GetCategory());
        KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(enchantLevel);

        int baseValueEnchantAdd = Mathf.CeilToInt(enchantData.m_masteryValues[1]);

        int defence = (int)m_defense - baseValueEnchantAdd;

        if (baseValueEnchantAdd > 0)
        {
            description = KString.Format("{0}{3} {1} [34A1FD](+{2})[ffffff]", GetStringQuality(m_performanceValue2, p_variation_min, p_variation_max), defence, baseValueEnchantAdd, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1006));
        }
        else
        {
            description = KString.Format("{0}{2} {1}", GetStringQuality(m_performanceValue2, p_variation_min, p_variation_max), m_defense, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1006));
        }
        description += "[-]";
        // Records the full defense, bonus included.
        m_descValue = KString.Format("{0}", m_defense);
        return description;
    }
}

/// <summary>
/// Accessory whose resist is m_performanceValue plus the accessory enchant bonus at
/// m_masteryValues[2], rounded up, and is added to magic defense.
/// </summary>
public class KAccessoryItem : KItem
{
    public ObscuredInt m_resist;	//저항력


    public override eITEM_CATEGORY GetCategory() { return eITEM_CATEGORY.ACCESSORY; }

    /// <summary>
    /// Uses the given enchant level; the one-argument overload reads the champion's current
    /// ACCESSORY enchant level.
    /// </summary>
    public override void InitItem(KItemData data, int enchantLevel)
    {
        KAccesoryItemData accessoryItem = (KAccesoryItemData)data;

        KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(enchantLevel);

        m_resist = m_performanceValue;
        m_resist += Mathf.CeilToInt(enchantData.m_masteryValues[2]);
        base.InitItem(data);
    }

    public override void InitItem(KItemData data)
    {
        KAccesoryItemData accessoryItem = (KAccesoryItemData)data;

        int enchantLevel = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(GetCategory());
        KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(enchantLevel);

        m_resist = m_performanceValue;
        m_resist += Mathf.CeilToInt(enchantData.m_masteryValues[2]);
        base.InitItem(data);
    }

    /// <summary>
    /// Adds resist to m_magicDefense before the options run.
    /// </summary>
    public override void ApplyAbility(ref KUnitAbility ability)
    {
        ability.m_magicDefense += m_resist;
        base.ApplyAbility(ref ability);
    }

    /// <summary>
    /// Same layout as the armor description: base resist plus "(+n)" when the current bonus is
    /// positive, otherwise the stored resist alone; m_descValue gets the full resist.
    /// </summary>
    public override string GetDescription()
    {
        string description;
        KPerformanceData perfomanceData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_level);
        KAccesoryItemData accessoryItem = (KAccesoryItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_index);

        float p_variation_min = accessoryItem.m_PvariationMin;
        float p_variation_max = accessoryItem.m_PvariationMax;

        int enchantLevel = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(GetCategory());
        KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(enchantLevel);

        int baseValueEnchantAdd = Mathf.CeilToInt(enchantData.m_masteryValues[2]);

        int resistance = (int)m_resist - baseValueEnchantAdd;

        if (baseValueEnchantAdd > 0)
        {
            description = KString.Format("{0}{3} {1} [34A1FD](+{2})[ffffff]", GetStringQuality(m_performanceValue2, p_variation_min, p_variation_max), resistance, baseValueEnchantAdd, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1007));
        }
        else
        {
            description = KString.Format("{0}{2} {1}", GetStringQuality(m_performanceValue2, p_variation_min, p_variation_max), m_resist, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1007));
        }
        description += "[-]";
        m_descValue = KString.Format("{0}", m_resist);
        return description;
    }
}

/// <summary>
/// Adds no stat and keeps the base InitItem, ApplyAbility and empty descriptions; only the category
/// differs.
/// </summary>
public class KConsumableItem : KItem
{
    public override eITEM_CATEGORY GetCategory() { return eITEM_CATEGORY.CONSUMABLE; }
}

/// <summary>
/// Like the consumable item, this only reports its own category.
/// </summary>
public class KRuneItem : KItem
{
    public override eITEM_CATEGORY GetCategory() { return eITEM_CATEGORY.RUNE_ITEM; }
}

/// <summary>
/// Like the consumable item, this only reports its own category.
/// </summary>
public class KCostumeItem : KItem
{
    public override eITEM_CATEGORY GetCategory() { return eITEM_CATEGORY.COSTUME; }
}
