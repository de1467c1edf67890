/*
 * Drives one character's visual body in Unity. Init adds an animation system and a shader
 * controller to the same GameObject, and Tick advances both each frame. Equipment is changed
 * through attachment points found by name, in one of two ways: a cloned model is parented under a
 * dummy node, or a prefab's skinned meshes are rebuilt onto this avatar's own bones. ChangeParts
 * walks an equipment dictionary, puts a bare default part in every slot it did not fill, and then
 * re-runs the shader controller. HP and dizzy bars are cloned UI objects placed above the
 * character, and a one-shot animation falls back to a looping stand through a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class KAvatar : MonoBehaviour
{
    /// <summary>
    /// 연결 Actor
    /// </summary>
    private KActor m_actor;

    /// <summary>
    /// KAnimation 시스템...
    /// </summary>
    KAnimationSystem m_animationSystem;

    /// <summary>
    /// Shader 처리 제어
    /// </summary>
    KShaderController m_shaderCtrl;



    //////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// 연결 엑터
    /// </summary>
    public KActor Actor
    {
        get { return m_actor; }
        set { m_actor = value; }
    }

    /// <summary>
    /// Reads through m_animationSystem, which only Init sets, so reading this before Init throws a
    /// NullReferenceException.
    /// </summary>
    public float AnimatonSpeed
    {
        get
        {
            return m_animationSystem.GetAnimationSpeed();
        }
    }

    public KShaderController SHADER
    {
        get { return m_shaderCtrl; }
    }


    /// <summary>
    /// Components are added only while their fields are null, so a second Init just rebinds the
    /// actor and adds no duplicate components. It always returns true.
    /// </summary>
    public bool Init(KActor actor)
    {
        m_actor = actor;

        if (null == m_animationSystem)
        {
            m_animationSystem = gameObject.AddComponent<KAnimationSystem>();
            m_animationSystem.Init();
        }

        if (null == m_shaderCtrl)
        {
            m_shaderCtrl = gameObject.AddComponent<KShaderController>();
            // The controller is restored right after its first Init. ChangeParts later runs the
            // same pair in the opposite order, after meshes have been swapped.
            m_shaderCtrl.Init();
            m_shaderCtrl.Restore();
        }

        return true;
    }

    /// <summary>
    /// 애니메이션 로딩
    /// </summary>
    public void LoadAnimation(int index)
    {
        List<string> animationDatas = null;
        KDataManager.Instance.GetAnimationDatas(index, out animationDatas);

        // Returns before clearing when no data exists for the index, so the clips already loaded
        // stay in place.
        if (null == animationDatas)
            return;

        m_animationSystem.Clear();

        for (int i = 0; i < animationDatas.Count; i++)
        {
            // Each entry becomes a resource path: for index 3 and the entry "run" the path is
            // "animation/3/run". Clips are added in list order.
            string path = KString.Format("animation/{0}/{1}", index, animationDatas[i]);
            AnimationClip clip = KResourceManager.Instance.GetAnimationResource(path);
            m_animationSystem.AddAnimationClip(clip);
        }
    }

    /// <summary>
    /// Shader first, then animation. Both are null-checked, so a Tick before Init does nothing.
    /// </summary>
    public void Tick(float timeWeight)
    {
        if (null != m_shaderCtrl)
            m_shaderCtrl.Tick();

        if (null != m_animationSystem)
            m_animationSystem.Tick(timeWeight);
    }

    public void ResetLocalPostion()
    {
        gameObject.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The tween moves the local position (islocal) linearly over duration seconds, so position is
    /// taken in the parent's space, the same space ResetLocalPostion zeroes.
    /// </summary>
    public void SetPositionEx(Vector3 position, float duration)
    {
        iTween.MoveTo(gameObject, iTween.Hash(
           "position", position,
           "time", duration,
           "easetype", iTween.EaseType.linear,

           "islocal", true));
    }


    /// <summary>
    /// Root of the HP bar clone. Once it is non-null, CreateHPbar does nothing, and SetHpbarValue
    /// and SetVisibleHpBar need it set before they are called.
    /// </summary>
    GameObject m_goHp;

    UISlider m_hpBar;


    /// <summary>
    /// Dizzy bar clone, parented under m_goHp. SetMpbarValue drives its slider.
    /// </summary>
    GameObject m_goDizzy;

    UISlider m_dizzyBar;


    /// <summary>
    /// Takes AttachEquipment's result, so it is null when attaching the weapon failed.
    /// </summary>
    GameObject m_goWeapon;

    /// <summary>
    /// Holds only the helmet attached to head_dummy01. Skinned helmets go through AddEquipment
    /// instead and are not tracked here.
    /// </summary>
    GameObject m_goHelmet;

    /// <summary>
    /// When the avatar has a parent, the bar is attached to that parent with an identity transform,
    /// so it does not take on this object's own transform. Without a parent it hangs off this
    /// object. height is a local Y offset within whichever of the two it joined, 2.0 by default.
    /// </summary>
    public void CreateHPbar(Color color, float height = 2.0f)
    {
        if (null != m_goHp)
            return;

        m_goHp = KResourceManager.Instance.GetClone("etc/hp");
        m_goHp.name = "hp";

        Transform parent = this.gameObject.transform.parent;
        if (null != parent)
            KUtil.AttachNodeIdentity(parent.gameObject, m_goHp);
        else
            KUtil.AttachNode(this.gameObject, m_goHp);

        m_goHp.transform.localPosition = new Vector3(0.0f, height, 0.0f);

        m_hpBar = m_goHp.GetComponentInChildren<UISlider>();

        UISprite spr = KUtil.FindComponentByName<UISprite>(m_goHp, "fg");
        spr.color = color;

        KUtil.SetLayer(m_goHp, LayerMask.NameToLayer("UI_EX"), true);

        // Starts hidden. The first SetHpbarValue call shows it.
        m_goHp.SetActive(false);
    }


    /// <summary>
    /// Reuses the HP bar prefab under m_goHp, so CreateHPbar must run first, and the bar sits 0.15
    /// below it. Unlike CreateHPbar this method has no guard, so each call clones another bar and
    /// the field keeps only the last one.
    /// </summary>
    public void CreateDizzyBar(Color color)
    {
        m_goDizzy = KResourceManager.Instance.GetClone("etc/hp");
        m_goDizzy.name = "mp";
        KUtil.AttachNodeIdentity(m_goHp, m_goDizzy);

        m_goDizzy.transform.localPosition = new Vector3(0.0f, -0.15f, 0.0f);

        m_dizzyBar = m_goDizzy.GetComponentInChildren<UISlider>();

        UISprite spr = KUtil.FindComponentByName<UISprite>(m_goDizzy, "fg");
        spr.color = color;


        m_goDizzy.SetActive(false);
    }

    /// <summary>
    /// Needs CreateHPbar first. Every value set also reveals the bar, so the next update undoes an
    /// earlier SetVisibleHpBar(false).
    /// </summary>
    public void SetHpbarValue(float val)
    {
        if (!m_goHp.activeSelf)
            m_goHp.SetActive(true);

        m_hpBar.value = val;
    }


    public void SetVisibleHpBar(bool visible)
    {
        m_goHp.SetActive(visible);
    }

    /// <summary>
    /// Shows the bar, stores the value, then hides the bar once the slider reads 1 or more: 0.4
    /// stays visible, 1.0 hides it. The test uses the slider's own value, not val.
    /// </summary>
    public void SetMpbarValue(float val)
    {
        if (!m_goDizzy.activeSelf)
            m_goDizzy.SetActive(true);

        m_dizzyBar.value = val;

        if (m_dizzyBar.value >= 1.0f)
            SetVisibelMpBar(false);
        else
            SetVisibelMpBar(true);
    }

    public void SetVisibelMpBar(bool visible)
    {
        if (null != m_goDizzy)
            m_goDizzy.SetActive(visible);
    }


    public void SetVisibleWeapon(bool visible)
    {
        if (null != m_goWeapon)
            m_goWeapon.SetActive(visible);
    }

    /// <summary>
    /// Plays a one-shot at speed 1 with a 0.2 blend, then starts a countdown of the clip length as
    /// the animation system reports it right after the switch. Any countdown already running is
    /// stopped first, so only the latest one-shot returns to stand.
    /// </summary>
    public void SetAnimation(string name)
    {
        SetAnimation(name, false, 1.0f, 0.2f);

        StopAllCoroutines();
        this.StartCoroutine(CoCheckAnimationStop(m_animationSystem.GetAnimationLength()));
    }

    /// <summary>
    /// Subtracts KTime.deltaTime once per frame and switches to a looping stand when the count
    /// reaches zero or less. An endTime of zero or less switches at once, with no frame of waiting.
    /// Every call of the five-argument SetAnimation stops all coroutines, so any new animation
    /// cancels the pending return.
    /// </summary>
    IEnumerator CoCheckAnimationStop(float endTime)
    {
        while (0.0f < endTime)
        {
            endTime -= KTime.deltaTime;
            yield return null;
        }

        SetAnimation("stand", true, 1.0f, 0.2f);
    }


    /// <summary>
    /// 애니메이션 변경 처리
    /// </summary>
    public void SetAnimation(string name, bool loop, float speed, float blendTime = 0.08f, bool reset = false)
    {
        StopAllCoroutines();
        m_animationSystem.SetAnimation(name, loop, speed, blendTime, reset);
    }

    public void SetAnimationSpeed(float speed)
    {
        m_animationSystem.SetAnimationSpeed(speed);
    }


    /// <summary>
    /// 애니메이션 정지
    /// </summary>
    public void AnimationStop()
    {
        m_animationSystem.Stop();
    }


    /// <summary>
    /// 애니메이션 플레이
    /// </summary>
    public void AnimationPlay()
    {
        m_animationSystem.Play();
    }

    /// <summary>
    /// Maps level linearly from 0..99 onto 0..2. Level 33 gives 33/99 = 0.333 and a weight of about
    /// 0.667. Mathf.Lerp clamps, so levels above 99 give 2 and negative levels give 0.
    /// </summary>
    private float GetReflectionWeight(int level)
    {
        float converted = level / 99f;
        return Mathf.Lerp(0.0f, 2.0f, converted);
    }

    public void UpdateCostume(int costumeIdx)
    {
        // A costume index of 0 returns at once.
        if (0 == costumeIdx)
            return;

        KCostumeItemData data = KDataManager.Instance.GetCostumeData(costumeIdx);

        GameObject go = KResourceManager.Instance.GetClone(KString.Format("skin/{0}", data.m_fileName));


    }

    public void SetActiveOriginalWeapon(bool active)
    {
        GameObject go = KUtil.FindGameObjectByName(this.gameObject, "origin_weapon", true);
        if (null != go)
            go.SetActive(active);
    }

    /// <summary>
    /// The model is attached only when the avatar has a rhand_dummy node, and origin_weapon is
    /// hidden in that case. Without the node, origin_weapon is shown again. An item index with no
    /// data changes nothing.
    /// </summary>
    public void ChangeWeapon(int itemIdx)
    {
        KItemData itemData = KDataManager.Instance.GetItemData(itemIdx);
        if (null == itemData)
            return;

        GameObject oriWeapon = KUtil.FindGameObjectByName(this.gameObject, "origin_weapon", true);

        GameObject weaponDummy = KUtil.FindGameObjectByName(this.gameObject, "rhand_dummy", true);
        if (null != weaponDummy)
        {
            if (null != oriWeapon)
                oriWeapon.SetActive(false);

            string path = KString.Format("model/item/{0}", itemData.m_fileName);
            m_goWeapon = AttachEquipment("rhand_dummy", path);
        }
        else
        {
            if (null != oriWeapon)
                oriWeapon.SetActive(true);
        }
    }

    /// <summary>
    /// Returns without touching any part when equips is null or costumeIdx is non-zero. Each flag
    /// records whether the loop equipped that slot, and the passes after the loop reset every slot
    /// left false. A slot that is missing from equips, or that holds null, index 0 or an item
    /// without data, therefore ends up bare.
    /// </summary>
    public void ChangeParts(int lawMakerIdx, Dictionary<eITEM_SLOT, KItem> equips, int costumeIdx = 0)
    {
        if (null == equips)
            return;

        // 코스튬 착용시
        if (0 != costumeIdx)
            return;

        bool bChangedWeapon = false;
        bool bChangedArmor = false;
        bool bChangedGloves = false;
        bool bChangedBoots = false;

        bool bChangedHelmet = false;
        bool bChangedWing = false;

        foreach (var item in equips)
        {
            KItem equip = item.Value;
            if (null == equip)
                continue;

            if (0 == equip.m_index)
                continue;
            

            KItemData itemData = KDataManager.Instance.GetItemData(equip.m_index);
            if (null == itemData)
                continue;


            string path = string.Empty;

            // Item types other than these six pass through the switch with no effect.
            switch ((eITEM_TYPE)itemData.m_type)
            {
                case eITEM_TYPE.WEAPON:                
                    {
                        path = KString.Format("model/item/{0}", itemData.m_fileName);
                        m_goWeapon = AttachEquipment("rhand_dummy", path);

                        // The cast throws InvalidCastException if weapon-type data is not a
                        // KWeaponItemData. Action indices above 1 are shifted up by one and
                        // anything else becomes 1: 2 gives 3, 5 gives 6, and 0 or 1 gives 1, so
                        // this path never yields 2.
                        KWeaponItemData weaponData = (KWeaponItemData)itemData;
                        if (weaponData.m_actionIndex > 1)
                            Actor.ActionIndex = weaponData.m_actionIndex + 1;
                        else
                            Actor.ActionIndex = 1;

                        Actor.ActionController.Load(Actor.ActionIndex, "stand", 1.0f);

                        bChangedWeapon = true;
                    }
                
                    break;
                case eITEM_TYPE.ARMOR:
                    {
                        path = KString.Format("model/item/{0}", itemData.m_fileName);
                        
                        // Each skinned slot is first destroyed by name, then AddEquipment rebuilds
                        // it on this avatar's bones. The hand, foot and helmet cases follow the
                        // same pattern.
                        RemoveEquipment("body");
                        AddEquipment(path, false, equip.m_class);

                        bChangedArmor = true;
                    }
                    break;
                case eITEM_TYPE.GLOVES:
                    {
                        path = KString.Format("model/item/{0}", itemData.m_fileName);
                        
                        RemoveEquipment("hand");
                        AddEquipment(path, false,  equip.m_class);

                        bChangedGloves = true;
                    }
                    break;
                case eITEM_TYPE.BOOTS:
                    {
                        path = KString.Format("model/item/{0}", itemData.m_fileName);

                        RemoveEquipment("foot");
                        AddEquipment(path, false, equip.m_class);

                        bChangedBoots = true;
				    }
                    break;
                case eITEM_TYPE.HELMET:
                    {
                        // Any earlier head_dummy01 attachment is destroyed on every helmet change,
                        // because the new helmet may be of either kind.
                        NGUITools.Destroy(m_goHelmet);

                        path = KString.Format("model/item/{0}", itemData.m_fileName);

                        RemoveEquipment("helmet");
                        if (itemData.m_index == DEFINE.DRAGON_EGG_ITEM_INDEX)
                            m_goHelmet = AttachEquipment("head_dummy01", path);
                        else
                            AddEquipment(path, false,  equip.m_class);

                        bChangedHelmet = true;
                    }
                    break;
                case eITEM_TYPE.WING:
                    {
                        // The wing attaches only when body_dummy exists. Otherwise the slot counts
                        // as unchanged, and the pass after the loop clears it.
                        GameObject go = KUtil.FindGameObjectByName(this.gameObject, "body_dummy", true);
                        if (null != go)
                        {
                            NGUITools.DestroyChildren(go.transform);

                            path = KString.Format("model/item/{0}", itemData.m_fileName);
                            GameObject wing = KResourceManager.Instance.GetClone(path);
                            KUtil.AttachNodeIdentity(go, wing);

                            bChangedWing = true;
                        }
                    }
                    break;
            }        
        }


        // 무기 미착용
        if (!bChangedWeapon)
        {
            // Clearing rhand_dummy's children removes whatever weapon clone was attached there.
            DetachEquipment("rhand_dummy");
        }

        if (!bChangedHelmet)
        {
            NGUITools.Destroy(m_goHelmet);
            RemoveEquipment("helmet");
        }

        // 갑옷 미착용
        if (!bChangedArmor)
        {
            RemoveEquipment("body");

            // Bare defaults use eITEM_CLASS.NORMAL and go through the same rebuild as items.
            AddEquipment("model/nude_body", false, eITEM_CLASS.NORMAL);
        }

        // 장갑 미착용
        if (!bChangedGloves)
        {
            RemoveEquipment("hand");
            AddEquipment("model/nude_hand", false, eITEM_CLASS.NORMAL);
		}

        // 부츠 미착용
        if (!bChangedBoots)
        {
            RemoveEquipment("foot");
            AddEquipment("model/nude_foot", false, eITEM_CLASS.NORMAL);
            }

        if (!bChangedWing)
        {
            DetachEquipment("body_dummy");
            }

        // A positive lawMakerIdx replaces any existing lawWing under body_dummy with a fresh
        // wing_001 clone. The old wing is detached before it is destroyed, so it leaves body_dummy
        // at once.
        if(0 < lawMakerIdx)
        {
            GameObject go = KUtil.FindGameObjectByName(this.gameObject, "body_dummy", true);
            if (null != go)
            {
                GameObject goAtt = KUtil.FindGameObjectByName(go, "lawWing", true);
                if (null != goAtt)
                {
                    goAtt.transform.parent = null;
                    NGUITools.Destroy(goAtt);
                }

                GameObject wing = KResourceManager.Instance.GetClone("model/wing/wing_001");
                wing.name = "lawWing";
                KUtil.AttachNodeIdentity(go, wing);
            }
        }

        // After the meshes change, the controller runs Restore and then Init. The weapon clone, if
        // any, then gets a color factor of 2.0 through the static helper.
        if (null != m_shaderCtrl)
        {
            m_shaderCtrl.Restore();
            m_shaderCtrl.Init();

            if (null != m_goWeapon)
                KShaderController.SetColorFactor(m_goWeapon, 2.0f);
        }
        
    }

    /// <summary>
    /// Destroys only the children of the named node and keeps the node itself as the attachment
    /// point. A missing node is ignored.
    /// </summary>
    void DetachEquipment(string root)
    {
        GameObject obj = KUtil.FindGameObjectByName(this.gameObject, root, true);
        if (null == obj)
            return;
        NGUITools.DestroyChildren(obj.transform);
    }

    /// <summary>
    /// Returns null in two cases. If the clone fails, a message box showing the path is displayed.
    /// If root is not found, the clone is destroyed so nothing is left unparented. On success
    /// root's earlier children are destroyed first, so each dummy node holds one attachment.
    /// </summary>
    GameObject AttachEquipment(string root, string path)
    {
        GameObject go = KResourceManager.Instance.GetClone(path);
        if (null == go)
        {
            KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KLanguageManager.Instance.GetText(200), KString.Format("{0} path = {1}", KLanguageManager.Instance.GetText(44), path));
            return null;
        }

        GameObject rootGo = KUtil.FindGameObjectByName(this.gameObject, root, true);
        if (null == rootGo)
        {
            GameObject.Destroy(go);
            return null;
        }
        NGUITools.DestroyChildren(rootGo.transform);

        KUtil.AttachNodeIdentity(rootGo, go);
        return go;
    }

    /// <summary>
    /// Destroys the whole object found by that name. Object.Destroy takes effect at the end of the
    /// frame, so the old part and a newly added one both exist until then.
    /// </summary>
    void RemoveEquipment(string name)
    {
        Transform trans = FUtil.GetTransformByName(this.gameObject.transform, name);
        if (null == trans)
            return;

        GameObject.Destroy(trans.gameObject);
    }

    

    /// <summary>
    /// Loads the prefab by its Resources path and forwards it. Only an instance of the prefab is
    /// changed, never the prefab itself.
    /// </summary>
    void AddEquipment(string path, bool mask = false, eITEM_CLASS itemClass = eITEM_CLASS.NORMAL)
    {
        GameObject objEquip = Resources.Load(path) as GameObject;
        AddEquipment(objEquip, mask, itemClass);
    }

    /// <summary>
    /// Instantiates a temporary copy, rebuilds each of its skinned meshes as a new child of this
    /// avatar, then destroys the copy. When mask is true, the COLORMASK_ON shader keyword is
    /// enabled on each renderer's material.
    /// </summary>
    void AddEquipment(GameObject go, bool mask = false, eITEM_CLASS itemClass = eITEM_CLASS.NORMAL)
    {
        GameObject objEquip = GameObject.Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
        objEquip.name = go.name;

        Texture tex = Resources.Load("Texture/reflection_03") as Texture;

        SkinnedMeshRenderer[] sms = objEquip.GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < sms.Length; i++)
        {
            SkinnedMeshRenderer sm = sms[i];
            if (null != sm)
            {
                ProcessBonedObject(sm);

                if (mask)
                {
                    sm.material.EnableKeyword("COLORMASK_ON");
                }
            }
        }

        GameObject.Destroy(objEquip);
    }

    /// <summary>
    /// Creates an empty child of this avatar, named after the source renderer's object, with a
    /// SkinnedMeshRenderer that takes the source mesh and materials. Each source bone is replaced
    /// by the avatar's transform of the same name, found depth-first, and a bone with no match
    /// leaves a null slot. The part only lines up when the avatar's skeleton uses the part's bone
    /// names.
    /// </summary>
    void ProcessBonedObject(SkinnedMeshRenderer ThisRenderer)
    {
        GameObject obj = new GameObject(ThisRenderer.gameObject.name);
        obj.transform.parent = this.transform;

        SkinnedMeshRenderer newRenderer = obj.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;

        Transform[] newBoneTransforms = new Transform[ThisRenderer.bones.Length];
        for (int i = 0; i < ThisRenderer.bones.Length; i++)
        {
            newBoneTransforms[i] = FindChildByName(ThisRenderer.bones[i].name, this.transform);
        }

        newRenderer.bones = newBoneTransforms;
        newRenderer.sharedMesh = ThisRenderer.sharedMesh;
        newRenderer.materials = ThisRenderer.materials;
    }

    /// <summary>
    /// Depth-first search that checks the node itself before its children. It returns the first
    /// name match, or null.
    /// </summary>
    Transform FindChildByName(string ThisName, Transform ThisGObj)
    {
        if (ThisGObj.name == ThisName)
        {
            return ThisGObj.transform;
        }

        foreach (Transform child in ThisGObj)
        {
            Transform foundChild = FindChildByName(ThisName, child);
            if (foundChild != null)
                return foundChild;
        }

        return null;
    }
}
