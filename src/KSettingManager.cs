/*
 * Persists player options in Unity PlayerPrefs and applies a few of them to other managers when
 * they change. Every property getter reads its key fresh from PlayerPrefs and copies the result
 * into its backing field before returning it, so the fields only mirror the last read or write and
 * are never the source of truth. Setters write the field and the key together. Some setters, such
 * as Sound, Music and VisibleDamageFont, also push the new value into the sound or damage-font
 * manager. Init and SetActivePowerSavingMode act on the screen and cameras, separately from the
 * stored PowerSavingMode flag.
 */
using UnityEngine;

/// <summary>
/// Reached as KMonoSingletonGeneratable&lt;KSettingManager&gt;.Instance, the same way it reaches
/// the other managers it calls. Boolean options are stored as ints: a setter writes 1 for true and
/// 0 for false, and a getter returns true only when the stored int is exactly 1, so a key holding 2
/// or -1 reads back as false.
/// </summary>
public class KSettingManager : KMonoSingletonGeneratable<KSettingManager>
{
    #region Member Variables
    /// <summary>
    /// These backing fields are overwritten on every get and set. Reading one directly skips
    /// PlayerPrefs and returns whatever was last read or written through this class, not
    /// necessarily what is saved now.
    /// </summary>
    private bool m_isBatchNormal = false;
    private bool m_isBatchRare = false;
    private bool m_isBatchLegend = false;
    private bool m_isBatchSet = false;

    private bool m_isOldUI = false;
    private bool m_visibleDamageFont = false;
    private bool m_sound = false;
    private bool m_music = false;
    private bool m_notification = false;
    private bool m_vibration = false;
    private bool m_chat = false;
    private bool m_lowResolution = false;
    private bool m_powerSavingMode = false;
    private int m_language = 0;

    private bool m_autoSkillEnable = false;
    private bool m_autoSkill = false;
    private bool m_autoHpPotion = false;
    private bool m_autoMpPotion = false;
    private bool m_autoSpecialAction = false;
    private bool m_autoPortal = false;
    private bool m_twoXGamePlay = false;
    private int m_gameSpeed = 0;


    /// <summary>
    /// The Get* options default to true when their key has never been saved, because their getters
    /// pass 1 as the PlayerPrefs default.
    /// </summary>
    private bool m_getNormal = false;
    private bool m_getRare = false;
    private bool m_getLegend = false;
    private bool m_getSet = false;
    private bool m_extractNormal = false;
    private bool m_extractRare = false;
    private bool m_extractLegend = false;
    private bool m_extractSet = false;
    /// <summary>
    /// The Extract*Value ints and ExtractLegendWing use keys of the form KEY_EXTRACT_*, without the
    /// SETTING segment. They are stored separately from the KEY_SETTING_EXTRACT_* on/off flags, and
    /// all of them default to 0 when unsaved.
    /// </summary>
    private int m_extractRareValue = 0;
    private int m_extractLegendValue = 0;
    private int m_extractSetValue = 0;
    private bool m_extractLegendWing = false;

    private bool m_useAutoApple = false;
    private bool m_useMoibios = false;

    /// <summary>
    /// Its getter falls back to 50.0 when the key is unsaved, not to this field's initial 0.
    /// </summary>
    private float m_useHpPotionRate = 0.0f;

    private bool m_isLinkGameCenter = false;

    #endregion

    /// <summary>
    /// Exposed through the read-only Version and ID properties. Nothing in this class assigns them
    /// after their initializers.
    /// </summary>
    private string m_version = "1.0.0";
    private string m_ID = "g00000000000000000000";
    
    /// <summary>
    /// Plain auto-property. Unlike the options below, it is not written to PlayerPrefs, so it
    /// starts as false on every new instance.
    /// </summary>
    public bool UseMoibios { get; set; }
    #region Property
    public string Version
    {
        get { return m_version; }
    }

    public string ID
    {
        get { return m_ID; }
    }

    public bool IsLinkGameCenter
    {
        get
        {
            // An unsaved key returns the default 0, so this reads as false until the setter has
            // stored 1.
            m_isLinkGameCenter = (PlayerPrefs.GetInt("KEY_SETTING_LINKGAMECENTER", 0) == 1) ? true : false;
            return m_isLinkGameCenter;
        }
        set
        {
            m_isLinkGameCenter = value;
            PlayerPrefs.SetInt("KEY_SETTING_LINKGAMECENTER", (m_isLinkGameCenter == false) ? 0 : 1);
        }
    }

    public bool IsBatchNormal
    {
        get
        {
            m_isBatchNormal = (PlayerPrefs.GetInt("KEY_SETTING_BATCH_NORMAL", 0) == 1) ? true : false;
            return m_isBatchNormal;
        }
        set
        {
            m_isBatchNormal = value;
            PlayerPrefs.SetInt("KEY_SETTING_BATCH_NORMAL", (m_isBatchNormal == false) ? 0 : 1);
        }
    }

    public bool IsBatchRare
    {
        get
        {
            m_isBatchRare = (PlayerPrefs.GetInt("KEY_SETTING_BATCH_RARE", 0) == 1) ? true : false;
            return m_isBatchRare;
        }
        set
        {
            m_isBatchRare = value;
            PlayerPrefs.SetInt("KEY_SETTING_BATCH_RARE", (m_isBatchRare == false) ? 0 : 1);
        }
    }

    public bool IsBatchLegend
    {
        get
        {
            // Getter and setter must use the identical key string. Values already saved on a
            // device are found only under this exact spelling, so a changed key makes them read
            // back as the default.
            m_isBatchLegend = (PlayerPrefs.GetInt("KEY_SETTING_BACTH_LEGEND", 0) == 1) ? true : false;
            return m_isBatchLegend;
        }
        set
        {
            m_isBatchLegend = value;
            PlayerPrefs.SetInt("KEY_SETTING_BACTH_LEGEND", (m_isBatchLegend == false) ? 0 : 1);
        }
    }

    public bool IsBatchSet
    {
        get
        {
            m_isBatchSet = (PlayerPrefs.GetInt("KEY_SETTING_BATCH_SET", 0) == 1) ? true : false;
            return m_isBatchSet;
        }
        set
        {
            m_isBatchSet = value;
            PlayerPrefs.SetInt("KEY_SETTING_BATCH_SET", (m_isBatchSet == false) ? 0 : 1);
        }
    }

    public bool IsOldUI
    {
        get
        {
            m_isOldUI = (PlayerPrefs.GetInt("KEY_SETTING_OLD_UI", 0) == 1) ? true : false;
            return m_isOldUI;
        }
        set
        {
            m_isOldUI = value;
            PlayerPrefs.SetInt("KEY_SETTING_OLD_UI", (m_isOldUI == false) ? 0 : 1);
            KMonoSingletonGeneratable<KDamageFontManager>.Instance.SetVisible(value);
        }
    }

    public bool VisibleDamageFont
    {
        get
        {
            // Defaults to 1, so damage numbers are shown until turned off. The setter hands the
            // value to the damage-font manager right away as well as persisting it.
            m_visibleDamageFont = (PlayerPrefs.GetInt("KEY_SETTING_VISIBLE_DAMAGE_FONT", 1) == 1) ? true : false;
            return m_visibleDamageFont;
        }
        set
        {
            m_visibleDamageFont = value;
            PlayerPrefs.SetInt("KEY_SETTING_VISIBLE_DAMAGE_FONT", (m_visibleDamageFont == false) ? 0 : 1);
            KMonoSingletonGeneratable<KDamageFontManager>.Instance.SetVisible(value);
        }
    }

    public bool Sound
    {
        get
        {
            // Reading Sound does not touch the sound manager; only the setter applies the value.
            m_sound = (PlayerPrefs.GetInt("KEY_SETTING_SOUND", 1) == 1) ? true : false;
            return m_sound;
        }
        set
        {
            m_sound = value;
            // The sound manager is updated before the key is saved. When sound is switched off,
            // StopAllSound is called in addition to clearing PlaySound.
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySound = m_sound;
            if (!m_sound)
            {
                KMonoSingletonGeneratable<KSoundManager>.Instance.StopAllSound();
            }
            PlayerPrefs.SetInt("KEY_SETTING_SOUND", (m_sound == false) ? 0 : 1);
        }
    }

    public bool Music
    {
        get
        {
            m_music = (PlayerPrefs.GetInt("KEY_SETTING_MUSIC", 1) == 1) ? true : false;
            return m_music;
        }
        set
        {
            m_music = value;
            KMonoSingletonGeneratable<KSoundManager>.Instance.OnBGM = m_music;
            // BGM volume is set to 1.0 or 0.0 with no value in between. Switching music back on
            // always restores full volume, alongside the OnBGM flag.
            if (m_music)
            {
                KMonoSingletonGeneratable<KSoundManager>.Instance.SetVolumeAllBGM(1.0f);
            }
            else
            {
                KMonoSingletonGeneratable<KSoundManager>.Instance.SetVolumeAllBGM(0.0f);
            }
            PlayerPrefs.SetInt("KEY_SETTING_MUSIC", (m_music == false) ? 0 : 1);
        }
    }

    public bool Notification
    {
        get
        {
            // Stored under KEY_SETTING_PUSH, and on by default.
            m_notification = (PlayerPrefs.GetInt("KEY_SETTING_PUSH", 1) == 1) ? true : false;
            return m_notification;
        }
        set
        {
            m_notification = value;
            PlayerPrefs.SetInt("KEY_SETTING_PUSH", (m_notification == false) ? 0 : 1);
        }
    }

    public bool Vibration
    {
        get
        {
            m_vibration = (PlayerPrefs.GetInt("KEY_SETTING_VIBRATION", 1) == 1) ? true : false;
            return m_vibration;
        }
        set
        {
            m_vibration = value;
            PlayerPrefs.SetInt("KEY_SETTING_VIBRATION", (m_vibration == false) ? 0 : 1);
        }
    }

    public bool Chat
    {
        get
        {
            m_chat = (PlayerPrefs.GetInt("KEY_SETTING_CHAT", 1) == 1) ? true : false;
            return m_chat;
        }
        set
        {
            m_chat = value;
            PlayerPrefs.SetInt("KEY_SETTING_CHAT", (m_chat == false) ? 0 : 1);
        }
    }

    public bool LowResolution
    {
        get
        {
            m_lowResolution = (PlayerPrefs.GetInt("KEY_SETTING_LOWRESOLUTION", 0) == 1) ? true : false;
            return m_lowResolution;
        }
        set
        {
            m_lowResolution = value;
            PlayerPrefs.SetInt("KEY_SETTING_LOWRESOLUTION", (m_lowResolution == false) ? 0 : 1);
        }
    }

    public bool PowerSavingMode
    {
        get
        {
            m_powerSavingMode = (PlayerPrefs.GetInt("KEY_SETTING_POWERSAVINGMODE", 0) == 1) ? true : false;
            return m_powerSavingMode;
        }
        set
        {
            m_powerSavingMode = value;
            PlayerPrefs.SetInt("KEY_SETTING_POWERSAVINGMODE", (m_powerSavingMode == false) ? 0 : 1);
        }
    }

    public int Language
    {
        get
        {
            // Stored as a raw int code, with 100 returned for an unsaved key. No range check is
            // made, so any int passed to the setter is saved as is.
            m_language = PlayerPrefs.GetInt("KEY_SETTING_LANGUAGE_CODE", 100);
            return m_language;
        }
        set
        {
            m_language = value;
            PlayerPrefs.SetInt("KEY_SETTING_LANGUAGE_CODE", m_language);
        }
    }

    public bool AutoSkillEnable
    {
        get
        {
            // AutoSkillEnable and AutoSkill use separate keys and both default to off. Each can be
            // set without the other.
            m_autoSkillEnable = (PlayerPrefs.GetInt("KEY_SETTING_AUTO_SKILL_ENABLE", 0) == 1) ? true : false;
            return m_autoSkillEnable;
        }
        set
        {
            m_autoSkillEnable = value;
            PlayerPrefs.SetInt("KEY_SETTING_AUTO_SKILL_ENABLE", (m_autoSkillEnable == false) ? 0 : 1);
        }
    }

    public bool AutoSkill
    {
        get
        {
            m_autoSkill = (PlayerPrefs.GetInt("KEY_SETTING_AUTO_SKILL", 0) == 1) ? true : false;
            return m_autoSkill;
        }
        set
        {
            m_autoSkill = value;
            PlayerPrefs.SetInt("KEY_SETTING_AUTO_SKILL", (m_autoSkill == false) ? 0 : 1);
        }
    }

    public bool UseAutoApple
    {
        get
        {
            m_useAutoApple = (PlayerPrefs.GetInt("KEY_SETTING_USE_APPLE", 0) == 1) ? true : false;
            return m_useAutoApple;
        }
        set
        {
            m_useAutoApple = value;
            PlayerPrefs.SetInt("KEY_SETTING_USE_APPLE", (m_useAutoApple == false) ? 0 : 1);
        }
    }

    public bool ExtractNormal
    {
        get
        {
            m_extractNormal = (PlayerPrefs.GetInt("KEY_SETTING_EXTRACT_NORMAL", 0) == 1) ? true : false;
            return m_extractNormal;
        }
        set
        {
            m_extractNormal = value;
            PlayerPrefs.SetInt("KEY_SETTING_EXTRACT_NORMAL", (m_extractNormal == false) ? 0 : 1);
        }
    }

    public bool ExtractRare
    {
        get
        {
            m_extractRare = (PlayerPrefs.GetInt("KEY_SETTING_EXTRACT_RARE", 0) == 1) ? true : false;
            return m_extractRare;
        }
        set
        {
            m_extractRare = value;
            PlayerPrefs.SetInt("KEY_SETTING_EXTRACT_RARE", (m_extractRare == false) ? 0 : 1);
        }
    }

    public bool ExtractLegend
    {
        get
        {
            m_extractLegend = (PlayerPrefs.GetInt("KEY_SETTING_EXTRACT_LEGEND", 0) == 1) ? true : false;
            return m_extractLegend;
        }
        set
        {
            m_extractLegend = value;
            PlayerPrefs.SetInt("KEY_SETTING_EXTRACT_LEGEND", (m_extractLegend == false) ? 0 : 1);
        }
    }

    public int ExtractRareValue
    {
        get
        {
            m_extractRareValue = PlayerPrefs.GetInt("KEY_EXTRACT_RARE", 0);
            return m_extractRareValue;
        }
        set
        {
            m_extractRareValue = value;
            PlayerPrefs.SetInt("KEY_EXTRACT_RARE", m_extractRareValue);
        }
    }

    public int ExtractLegendValue
    {
        get
        {
            m_extractLegendValue = PlayerPrefs.GetInt("KEY_EXTRACT_LEGEND", 0);
            return m_extractLegendValue;
        }
        set
        {
            m_extractLegendValue = value;
            PlayerPrefs.SetInt("KEY_EXTRACT_LEGEND", m_extractLegendValue);
        }
    }

    public bool ExtractLegendWing
    {
        get
        {
            m_extractLegendWing = (PlayerPrefs.GetInt("KEY_EXTRACT_LEGEND_WING", 0) == 1) ? true : false;
            return m_extractLegendWing;
        }
        set
        {
            m_extractLegendWing = value;
            PlayerPrefs.SetInt("KEY_EXTRACT_LEGEND_WING", (m_extractLegendWing == false) ? 0 : 1);
        }
    }

    public int ExtractSetValue
    {
        get
        {
            m_extractSetValue = PlayerPrefs.GetInt("KEY_EXTRACT_SET", 0);
            return m_extractSetValue;
        }
        set
        {
            m_extractSetValue = value;
            PlayerPrefs.SetInt("KEY_EXTRACT_SET", m_extractSetValue);
        }
    }

    public bool ExtractSet
    {
        get
        {
            m_extractSet = (PlayerPrefs.GetInt("KEY_SETTING_EXTRACT_SET", 0) == 1) ? true : false;
            return m_extractSet;
        }
        set
        {
            m_extractSet = value;
            PlayerPrefs.SetInt("KEY_SETTING_EXTRACT_SET", (m_extractSet == false) ? 0 : 1);
        }
    }

    public bool GetNormal
    {
        get
        {
            m_getNormal = (PlayerPrefs.GetInt("KEY_SETTING_GET_NORMAL", 1) == 1) ? true : false;
            return m_getNormal;
        }
        set
        {
            m_getNormal = value;
            PlayerPrefs.SetInt("KEY_SETTING_GET_NORMAL", (m_getNormal == false) ? 0 : 1);
        }
    }

    public bool GetRare
    {
        get
        {
            m_getRare = (PlayerPrefs.GetInt("KEY_SETTING_GET_RARE", 1) == 1) ? true : false;
            return m_getRare;
        }
        set
        {
            m_getRare = value;
            PlayerPrefs.SetInt("KEY_SETTING_GET_RARE", (m_getRare == false) ? 0 : 1);
        }
    }

    public bool GetLegend
    {
        get
        {
            m_getLegend = (PlayerPrefs.GetInt("KEY_SETTING_GET_LEGEND", 1) == 1) ? true : false;
            return m_getLegend;
        }
        set
        {
            m_getLegend = value;
            PlayerPrefs.SetInt("KEY_SETTING_GET_LEGEND", (m_getLegend == false) ? 0 : 1);
        }
    }

    public bool GetSet
    {
        get
        {
            m_getSet = (PlayerPrefs.GetInt("KEY_SETTING_GET_SET", 1) == 1) ? true : false;
            return m_getSet;
        }
        set
        {
            m_getSet = value;
            PlayerPrefs.SetInt("KEY_SETTING_GET_SET", (m_getSet == false) ? 0 : 1);
        }
    }

	public bool AutoHpPotion
	{
		get 
		{
			// AutoHpPotion, AutoMpPotion and AutoSpecialAction default to on when unsaved, while
			// AutoSkill and AutoPortal default to off.
			m_autoHpPotion = (PlayerPrefs.GetInt("KEY_SETTING_AUTO_HP_POTION", 1) == 1) ? true : false; 
			return m_autoHpPotion; 
		}
		set 
		{ 
			m_autoHpPotion = value; 
			PlayerPrefs.SetInt("KEY_SETTING_AUTO_HP_POTION", (m_autoHpPotion == false) ? 0 : 1);
		}
	}

	public bool AutoMpPotion
	{
		get 
		{ 
			m_autoMpPotion = (PlayerPrefs.GetInt("KEY_SETTING_AUTO_MP_POTION", 1) == 1) ? true : false; 
			return m_autoMpPotion; 
		}
		set 
		{ 
			m_autoMpPotion = value; 
			PlayerPrefs.SetInt("KEY_SETTING_AUTO_MP_POTION", (m_autoMpPotion == false) ? 0 : 1);
		}
	}
	
    public bool AutoSpecialAction
    {
        get
        {
            m_autoSpecialAction = (PlayerPrefs.GetInt("KEY_SETTING_AUTO_SPECIAL_ACTION", 1) == 1) ? true : false;
            return m_autoSpecialAction;
        }
        set
        {
            m_autoSpecialAction = value;
            PlayerPrefs.SetInt("KEY_SETTING_AUTO_SPECIAL_ACTION", (m_autoSpecialAction == false) ? 0 : 1);
        }
    }

    public bool AutoPortal
    {
        get
        {
            m_autoPortal = (PlayerPrefs.GetInt("KEY_SETTING_AUTO_PORTAL", 0) == 1) ? true : false;
            return m_autoPortal;
        }
        set
        {
            m_autoPortal = value;
            PlayerPrefs.SetInt("KEY_SETTING_AUTO_PORTAL", (m_autoPortal == false) ? 0 : 1);
        }
    }

    public int GameSpeed
    {
        get
        {
            // Defaults to 1 when unsaved. A stored 0 is treated as invalid: it is replaced by 1
            // and written back, so a saved 0 reads as 1 and the key holds 1 afterwards. Other
            // values, including negatives, are returned unchanged.
            m_gameSpeed = PlayerPrefs.GetInt("KEY_SETTING_GAMESPEED", 1);
            if (m_gameSpeed == 0)
            {
                m_gameSpeed = 1;
                PlayerPrefs.SetInt("KEY_SETTING_GAMESPEED", m_gameSpeed);
            }
            return m_gameSpeed;
        }
        set 
        { 
            // No check here. A 0 stored by this setter is turned into 1 by the next get.
            m_gameSpeed = value;
            PlayerPrefs.SetInt("KEY_SETTING_GAMESPEED", m_gameSpeed);
        }
    }

    public bool TwoXGamePlay
    {
        get
        {
            m_twoXGamePlay = (PlayerPrefs.GetInt("KEY_SETTING_TWOX_GAMEPLAY", 0) == 1) ? true : false;
            return m_twoXGamePlay;
        }
        set
        {
            m_twoXGamePlay = value;
            PlayerPrefs.SetInt("KEY_SETTING_TWOX_GAMEPLAY", (m_twoXGamePlay == false) ? 0 : 1);
        }
    }

    public float UseHpPosionRate
    {
        get
        {
            // Defaults to 50.0 when unsaved. No range is enforced, so whatever float the setter
            // receives is saved and returned later.
            m_useHpPotionRate = PlayerPrefs.GetFloat("KEY_SETTING_USE_HPPOTION_RATE", 50.0f);
            return m_useHpPotionRate;
        }
        set
        {
            m_useHpPotionRate = value;
            PlayerPrefs.SetFloat("KEY_SETTING_USE_HPPOTION_RATE", m_useHpPotionRate);
        }
    }
	#endregion

	#region Function
	public bool Init()
    {
		// Stops the device screen from dimming or locking while the app runs. This is a global
		// Unity setting, applied whatever the stored options are. Init always returns true.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

        return true;
    }

    /// <summary>
    /// Changes rendering only. It does not read or write the stored PowerSavingMode flag, and that
    /// flag's setter does not call it. With active true, the camera manager's camera is turned off
    /// and the GUI camera clears to a solid colour, filling the area no longer drawn. With false,
    /// that camera comes back and the GUI camera clears depth only, so the GUI is layered over the
    /// world view.
    /// </summary>
    public void SetActivePowerSavingMode(bool active)
    {
        if (active)
        {
			KMonoSingletonGeneratable<KCameraManager>.Instance.SetActiveCamera(false);
			KMonoSingletonGeneratable<KGUI>.Instance.GuiCamera.clearFlags = CameraClearFlags.SolidColor;
        }
        else
        {
            KMonoSingletonGeneratable<KCameraManager>.Instance.SetActiveCamera(true);
            KMonoSingletonGeneratable<KGUI>.Instance.GuiCamera.clearFlags = CameraClearFlags.Depth;
        }
    }
	#endregion
}
