/*
 * A Unity component that holds an actor's identity, team, target, model and shadow, and ticks an
 * action controller each frame at a per-actor time scale. Attacks are queued as apply sequences;
 * each tick, after the controller runs, the queued action data whose time has been reached are
 * fired against this actor, and empty sequences are dropped. The costume methods rebuild the
 * visible model under this game object from resource paths, then recreate its HP and dizzy bars
 * and its wing and weapon attachments. Tick does nothing until Init or the ActionController
 * property has created the controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KActor : MonoBehaviour
{
    protected int m_ID;

    protected int m_index;

    protected int m_actionIndex;

    protected int m_skinActionIndex;

    protected KAvatar m_avatar;

    protected KShadow m_shadow;

    protected KActionController m_actionCtrl;

    /// <summary>
    /// Stays eTEAM_TYPE.MAX until Team is assigned.
    /// </summary>
    protected eTEAM_TYPE m_team = eTEAM_TYPE.MAX;

    protected KActor m_targetActor;

    /// <summary>
    /// Pending hit sequences built by AddApplySequence and drained by UpdateApply once they run out
    /// of action data.
    /// </summary>
    protected List<KApplySequence> m_applySequences = new List<KApplySequence>();

    protected Transform m_tm;

    protected bool m_isManualControl;

    protected bool m_autoAction = true;

    protected bool m_autoSkill = true;

    protected bool m_autoPortal = true;

    /// <summary>
    /// Passed to the action controller's Tick on every frame, so each actor can run faster or
    /// slower than the others.
    /// </summary>
    protected float m_tickScale = 1f;

    protected Vector3 m_skillMoveDirection = Vector3.zero;

    protected float m_skillMoveOffset;

    /// <summary>
    /// Loop sound objects registered through AddSound; RemoveAllSound hands each one back to the
    /// sound manager.
    /// </summary>
    protected List<GameObject> m_loopSounds = new List<GameObject>();

    public int ActionIndex
    {
        get
        {
            return this.m_actionIndex;
        }
        set
        {
            this.m_actionIndex = value;
        }
    }

    public bool IsManualControl
    {
        set
        {
            this.m_isManualControl = value;
        }
    }

    public bool AutoSkill
    {
        get
        {
            return this.m_autoSkill;
        }
        set
        {
            this.m_autoSkill = value;
        }
    }

    public bool AutoPortal
    {
        get
        {
            return this.m_autoPortal;
        }
        set
        {
            this.m_autoPortal = value;
        }
    }

    public Vector3 SkillMoveDirection
    {
        get
        {
            return this.m_skillMoveDirection;
        }
        set
        {
            this.m_skillMoveDirection = value;
        }
    }

    public float SkillMoveOffset
    {
        get
        {
            return this.m_skillMoveOffset;
        }
        set
        {
            this.m_skillMoveOffset = value;
        }
    }

    public float TimeScale
    {
        get
        {
            return this.m_tickScale;
        }
        set
        {
            this.m_tickScale = value;
        }
    }

    public bool AutoAction
    {
        get
        {
            return this.m_autoAction;
        }
        set
        {
            this.m_autoAction = value;
        }
    }

    public int ID
    {
        get
        {
            return this.m_ID;
        }
        set
        {
            this.m_ID = value;
        }
    }

    public int Index
    {
        get
        {
            return this.m_index;
        }
        set
        {
            this.m_index = value;
        }
    }

    public KAvatar Avatar
    {
        get
        {
            return this.m_avatar;
        }
        set
        {
            this.m_avatar = value;
        }
    }

    public KShadow Shadow
    {
        get
        {
            return this.m_shadow;
        }
        set
        {
            this.m_shadow = value;
        }
    }

    public eTEAM_TYPE Team
    {
        get
        {
            return this.m_team;
        }
        set
        {
            this.m_team = value;
        }
    }

    public KActor TagetActor
    {
        get
        {
            return this.m_targetActor;
        }
        set
        {
            this.m_targetActor = value;
        }
    }

    public Transform TM
    {
        // The transform is fetched on first use and cached. Unity's overloaded null comparison
        // also treats a destroyed transform as null, so it is fetched again in that case.
        get
        {
            if (null == this.m_tm)
            {
                this.m_tm = base.gameObject.transform;
            }
            return this.m_tm;
        }
    }

    public KActionController ActionController
    {
        // Creates and binds the controller on first access, as Init does. Both paths check for
        // null first, so the actor ends up with a single controller whichever runs first.
        get
        {
            if (this.m_actionCtrl == null)
            {
                this.m_actionCtrl = new KActionController();
                this.m_actionCtrl.Init(this);
            }
            return this.m_actionCtrl;
        }
    }

    /// <summary>
    /// Returns true in every case here; its only work is to make sure the controller exists.
    /// </summary>
    public virtual bool Init()
    {
        if (this.m_actionCtrl == null)
        {
            this.m_actionCtrl = new KActionController();
            this.m_actionCtrl.Init(this);
        }
        return true;
    }

    /// <summary>
    /// The controller advances before the queued apply data are checked, so actions started by this
    /// frame's tick come before any hits fired in the same frame.
    /// </summary>
    public virtual void Tick()
    {
        if (this.m_actionCtrl == null)
        {
            return;
        }
        this.m_actionCtrl.Tick(this.m_tickScale);
        this.UpdateApply();
    }

    public void SetModel(KAvatar model)
    {
        this.m_avatar = model;
    }

    /// <summary>
    /// Reads the controller without a null check, so call it only after Init or ActionController
    /// has created one.
    /// </summary>
    public bool IsActiveAction()
    {
        return this.m_actionCtrl.IsActive();
    }

    public virtual void SetMove(Vector3 pos)
    {
    }

    public virtual void SetMove(Vector3 dir, float speed)
    {
    }

    public virtual float SetDamage(eELEMENT element, float damage, int attackerID, int level, bool critical = false, eATTAK_TYPE type = eATTAK_TYPE.MELEE)
    {
        return 0f;
    }

    public virtual bool IsPossibleHit()
    {
        return false;
    }

    public virtual bool IsValidTarget()
    {
        return false;
    }

    public virtual bool IsRemove()
    {
        return false;
    }

    /// <summary>
    /// Copies the base and elemental damage, the attacker's ID and level and the critical flag from
    /// the attack. It then loads the sequence's action data from the attack's path. The overload
    /// below sets the attack type instead of the elemental damages.
    /// </summary>
    public virtual void AddApplySequence(KAttack attack)
    {
        KApplySequence kApplySequence = new KApplySequence();
        kApplySequence.m_damage = attack.m_damage;
        kApplySequence.m_attackerID = attack.m_offenseID;
        kApplySequence.m_attackerLevel = attack.m_attackerLevel;
        kApplySequence.m_fireDamage = attack.m_fireDamage;
        kApplySequence.m_coldDamage = attack.m_coldDamage;
        kApplySequence.m_lightningDamage = attack.m_lightningDamage;
        kApplySequence.m_poisonDamage = attack.m_poisonDamage;
        kApplySequence.m_critical = attack.m_critical;
        kApplySequence.Load(attack.m_pathAction);
        this.m_applySequences.Add(kApplySequence);
    }

    public virtual void AddApplySequence(float damage, int attackerID, int attackerLevel, bool critical, string path, eATTAK_TYPE attackType = eATTAK_TYPE.MELEE)
    {
        KApplySequence kApplySequence = new KApplySequence();
        kApplySequence.m_damage = damage;
        kApplySequence.m_attackerID = attackerID;
        kApplySequence.m_attackerLevel = attackerLevel;
        kApplySequence.m_critical = critical;
        kApplySequence.m_attackType = attackType;
        kApplySequence.Load(path);
        this.m_applySequences.Add(kApplySequence);
    }

    /// <summary>
    /// Both loops run backwards so that RemoveAt and Remove do not shift entries that are still to
    /// be visited. An action data fires once the sequence's m_accumTime is at least its m_time.
    /// Each one is removed before its OnStart runs, so it fires only once. For example, with
    /// m_accumTime 0.5 and data times 0.2, 0.5 and 0.8 at indices 0, 1 and 2, the 0.5 entry fires
    /// and then the 0.2 entry, while the 0.8 entry waits.
    /// </summary>
    private void UpdateApply()
    {
        for (int i = this.m_applySequences.Count - 1; i > -1; i--)
        {
            KApplySequence kApplySequence = this.m_applySequences[i];
            for (int j = kApplySequence.m_datas.Count - 1; j > -1; j--)
            {
                KActionData kActionData = kApplySequence.m_datas[j];
                if (!(kApplySequence.m_accumTime < kActionData.m_time))
                {
                    kApplySequence.m_datas.RemoveAt(j);
                    kActionData.OnStart(this);
                }
            }
            // A sequence that has run out of data is dropped in the same pass, and so is one whose
            // Load produced no data.
            if (kApplySequence.m_datas.Count == 0)
            {
                this.m_applySequences.Remove(kApplySequence);
            }
        }
    }

    public void AddSound(GameObject go)
    {
        this.m_loopSounds.Add(go);
    }

    /// <summary>
    /// The list is cleared after the loop, so a second call passes nothing to the sound manager.
    /// </summary>
    public void RemoveAllSound()
    {
        for (int i = 0; i < this.m_loopSounds.Count; i++)
        {
            KMonoSingletonGeneratable<KSoundManager>.Instance.RemoveSound(this.m_loopSounds[i]);
        }
        this.m_loopSounds.Clear();
    }

    /// <summary>
    /// A costume index of 0 returns at once and leaves the current model untouched.
    /// </summary>
    public void EquipCostume(int costumeIdx, int lawMakerIdx)
    {
        if (costumeIdx == 0)
        {
            return;
        }
        // The costume data is read before the old model and its head-up bar are destroyed, so an
        // unknown costume index leaves the current model in place.
        KCostumeItemData costumeData = KMonoSingletonGeneratable<KDataManager>.Instance.GetCostumeData(costumeIdx);
        if (costumeData == null)
        {
            return;
        }
        // Destroys the first KAvatar found among the children and the "hp" object, then clones the
        // costume's skin model under this object. The new avatar gets bars at the costume's own
        // head-up height and becomes the actor's model.
        KAvatar componentInChildren = base.gameObject.GetComponentInChildren<KAvatar>();
        NGUITools.Destroy(componentInChildren.gameObject);
        GameObject go = KUtil.FindGameObjectByName(base.gameObject, "hp", true);
        NGUITools.Destroy(go);
        GameObject go2 = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("model/skin/{0}", costumeData.m_fileName));
        KUtil.AttachNodeIdentity(base.gameObject, go2);
        KAvatar kAvatar = go2.AddComponent<KAvatar>();
        kAvatar.Init(this);
        kAvatar.CreateHPbar(KUtil.ConvertColor(255f, 197f, 26f), costumeData.m_headupHeight);
        kAvatar.CreateDizzyBar(KUtil.ConvertColor(26f, 141f, 255f));
        this.SetModel(kAvatar);
        // The wing and the weapon are taken from the local player's champion info in KMy, not from
        // this actor. Every child of "body_dummy" is destroyed before the wing model is attached,
        // and that includes any "lawWing".
        KItem equipWingItem = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipWingItem();
        if (equipWingItem != null)
        {
            GameObject gameObject = KUtil.FindGameObjectByName(base.gameObject, "body_dummy", true);
            if (null != gameObject)
            {
                KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(equipWingItem.m_index);
                NGUITools.DestroyChildren(gameObject.transform);
                string path = KString.Format("model/item/{0}", itemData.m_fileName);
                GameObject clone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(path);
                KUtil.AttachNodeIdentity(gameObject, clone);
            }
        }
        // Runs after the wing block, so a law wing survives even when that block has cleared
        // body_dummy. The old "lawWing" is detached and destroyed. The new clone takes that name
        // so that the next call finds it and replaces it.
        if (lawMakerIdx > 0)
        {
            GameObject gameObject2 = KUtil.FindGameObjectByName(base.gameObject, "body_dummy", true);
            if (null != gameObject2)
            {
                GameObject gameObject3 = KUtil.FindGameObjectByName(gameObject2, "lawWing", true);
                if (null != gameObject3)
                {
                    gameObject3.transform.parent = null;
                    NGUITools.Destroy(gameObject3);
                }
                GameObject clone2 = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("model/wing/wing_001");
                clone2.name = "lawWing";
                KUtil.AttachNodeIdentity(gameObject2, clone2);
            }
        }
        // With a weapon equipped, the avatar switches to that weapon's index; with none, the
        // model's original weapon is shown.
        KItem equipWeaponItem = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipWeaponItem();
        if (equipWeaponItem != null)
        {
            KWeaponItemData kWeaponItemData = (KWeaponItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(equipWeaponItem.m_index);
            this.Avatar.ChangeWeapon(kWeaponItemData.m_index);
        }
        else
        {
            this.Avatar.SetActiveOriginalWeapon(true);
        }
    }

    /// <summary>
    /// Rebuilds the champion's base model from its champ data, with the same bar colours as
    /// EquipCostume but a fixed head-up height of 2. Wing and weapon are not handled separately:
    /// the law maker index and the currently equipped items go to ChangeParts in a single call.
    /// </summary>
    public virtual void ReleaseCostume()
    {
        KAvatar componentInChildren = base.gameObject.GetComponentInChildren<KAvatar>();
        NGUITools.Destroy(componentInChildren.gameObject);
        GameObject go = KUtil.FindGameObjectByName(base.gameObject, "hp", true);
        NGUITools.Destroy(go);
        KChampionInfo champInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
        KChampData champData = KMonoSingletonGeneratable<KDataManager>.Instance.GetChampData(champInfo.m_index);
        GameObject go2 = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("model/{0}", champData.m_fileName));
        KUtil.AttachNodeIdentity(base.gameObject, go2);
        KAvatar kAvatar = go2.AddComponent<KAvatar>();
        kAvatar.Init(this);
        kAvatar.CreateHPbar(KUtil.ConvertColor(255f, 197f, 26f), 2f);
        kAvatar.CreateDizzyBar(KUtil.ConvertColor(26f, 141f, 255f));
        kAvatar.ChangeParts(champInfo.m_lawMakerIndex, champInfo.CurrentEquipItems, 0);
        this.SetModel(kAvatar);
    }
}
