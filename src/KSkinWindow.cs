/*
 * Shows a costume (skin) preview: a dedicated camera renders a mannequin into a render texture,
 * and an NGUI UITexture displays it. The panel also lists every costume as a cell and shows the
 * owned-skin count and the experience bonus. Init finds the controls and builds the camera,
 * texture and mannequin through CreateRtt. UpdateWindow rebuilds the list and moves the camera to
 * the equipped costume's height. Release destroys what CreateRtt made and nulls the fields, so a
 * later Init builds them again.
 */
using UnityEngine;

public class KSkinWindow : KWindow
{
    /// <summary>
    /// Far-off spot where the preview camera sits, so the mannequin is kept apart from the main
    /// scene; Y is the default height that SetCameraHeight and the reset button replace.
    /// </summary>
    private const float RTT_POSITION_X = -3000.0f;
    private const float RTT_POSITION_Y = 0.8f;
    private const float RTT_POSITION_Z = -15f;

    private UILabel         m_labHaveSkinCount          = null;
    private UILabel         m_labAddExp                 = null;
    private UITexture       m_rttCharacter              = null;
    private RenderTexture   m_rtt                       = null;
    private GameObject      m_goCamera                  = null;
    private Camera          m_camera                    = null;
    private KMannequin      m_mannequin                 = null;
    /// <summary>
    /// Drag-to-rotate component; CreateRtt points its target at the mannequin, so it must exist
    /// before CreateRtt runs.
    /// </summary>
    private KDragRotation   m_dr                        = null;
    private UIGrid m_grid                       = null;
    private UIScrollView m_scrollView                   = null;

    public KSkinWindow()
    {
    }

    public override bool Init()
    {
        // init base class
        base.Init();

        // load controls
        m_labHaveSkinCount  = KUtil.FindComponentByName<UILabel>(gameObject, "lab_haveskin_cnt");
        m_labAddExp         = KUtil.FindComponentByName<UILabel>(gameObject, "lab_add_exp");
        m_grid              = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
        m_scrollView        = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");
        GameObject drag     = KUtil.FindGameObjectByName(gameObject, "drag", true);
        // m_dr is created here, ahead of CreateRtt below, because CreateRtt assigns the mannequin
        // to m_dr.m_goTarget.
        m_dr                = KUtil.AddComponet<KDragRotation>(drag);

        GameObject button = KUtil.FindGameObjectByName(gameObject, "btn_back", true);
        UIEventListener.Get(button).onClick = OnClickReset;

        // create RTT
        m_rttCharacter = KUtil.FindComponentByName<UITexture>(this.gameObject, "rtt");
        m_rttCharacter.gameObject.SetActive(true);
        // The render texture is sized from the widget's pixel size, so the widget must be found
        // first.
        CreateRtt(m_rttCharacter.width, m_rttCharacter.height);
        m_rttCharacter.mainTexture = m_rtt;

        return true;
    }

    public override void Release()
    {
        // Destroys what CreateRtt built, and the fields are nulled so its null checks build fresh
        // objects on the next Init.
        NGUITools.Destroy(m_goCamera);
        NGUITools.Destroy(m_rtt);
        KMonoSingletonGeneratable<KActorManager>.Instance.RemoveManneguin();
        m_rttCharacter  = null;
        m_rtt           = null;
        m_goCamera      = null;
        m_camera        = null;
        m_mannequin     = null;
    }

    /// <summary>
    /// Rebuilds the whole costume list on each call: old cells are destroyed, then one
    /// "gui/cell_skin" clone is made per costume record, in data order.
    /// </summary>
    public override void UpdateWindow()
    {
        // delete
        NGUITools.DestroyChildren(m_grid.transform);

        // add
        for (int i = 0; i < KMonoSingletonGeneratable<KDataManager>.Instance.m_costumeItemDatas.Count; ++i)
        {
            KCostumeItemData costumedata    = KMonoSingletonGeneratable<KDataManager>.Instance.m_costumeItemDatas[i];
            GameObject clone                = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_skin");
            KUtil.AttachNodeIdentity(m_grid.gameObject, clone);
            // Each cell forwards drags to the shared scroll view, so the list scrolls even when
            // the drag starts on a cell.
            UIDragScrollView ds             = KUtil.AddComponet<UIDragScrollView>(clone);
            ds.scrollView = m_scrollView;
            KCellSkin cell                  = KUtil.AddComponet<KCellSkin>(clone);
            cell.Init(costumedata);
        }
        // Lays out the new cells once they have all been attached.
        m_grid.Reposition();

        // equip skin
        int setIndex = KMonoSingletonGeneratable<KMy>.Instance.User.GetEquipedSkinIndex();
        // An index of 0 means no skin is equipped, so the camera keeps its current height.
        if (setIndex != 0)
        {
            KCostumeItemData setcostume = KMonoSingletonGeneratable<KDataManager>.Instance.GetCostumeData(setIndex);
            SetCameraHeight(setcostume.m_cameraHeight);
        }

        // Puts the shared mannequin on the RTT layer again, because the preview camera's culling
        // mask sees only that layer.
        KUtil.SetLayer(KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.gameObject, LayerMask.NameToLayer("RTT"), true);

        // lab
        m_labHaveSkinCount.text = KString.Format("{0} : {1}",
                KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3080), //보유 스킨의 수
                KMonoSingletonGeneratable<KMy>.Instance.User.GetHaveSkinCount());

        // add exp
        int sumadd = DEFINE.SKIN_ADD_EXP * KMonoSingletonGeneratable<KMy>.Instance.User.GetHaveSkinCount();
        m_labAddExp.text = KString.Format("{0} : {1}%",
                KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3081), sumadd); //레벨업시 추가 경험치 보너스
    }

    /// <summary>
    /// Changes only Y; X and Z stay at the fixed preview spot, so costumes can frame the mannequin
    /// at different heights.
    /// </summary>
    public void SetCameraHeight(float height)
    {
        m_goCamera.transform.position = new Vector3(RTT_POSITION_X, height, RTT_POSITION_Z);
    }

    /// <summary>
    /// Each of the three parts is built only when its field is null, so a second call keeps
    /// existing objects and creates only what Release cleared.
    /// </summary>
    private void CreateRtt(int width, int height)
    {
        if(m_camera == null)
        {
            m_goCamera                              = new GameObject("rtt camera");
            m_goCamera.transform.position           = new Vector3(RTT_POSITION_X, RTT_POSITION_Y, RTT_POSITION_Z);
            // Turned -45 degrees about Y; the mannequin is later placed along this facing
            // direction.
            m_goCamera.transform.rotation           = Quaternion.Euler(0f, -45f, 0f);
            m_camera                                = m_goCamera.AddComponent<Camera>();
            // The camera sees only the RTT layer, so nothing from the main scene appears in the
            // preview.
            m_camera.cullingMask                    = (1 << LayerMask.NameToLayer("RTT"));
            m_camera.clearFlags                     = CameraClearFlags.SolidColor;
            m_camera.backgroundColor                = KUtil.ConvertColorA(54f, 54f, 54f, 255f);
            m_camera.fieldOfView                    = 50.0f;
        }

        if(m_rtt == null)
        {
            // Renders at four times the widget size, so a 200x300 widget gets an 800x1200 texture
            // with a 16-bit depth buffer.
            int renderTextureWidth  = width * 4;
            int renderTextureHeight = height * 4;
            int depthBuffer         = 16;
            m_rtt                   = new RenderTexture(renderTextureWidth, renderTextureHeight, depthBuffer, RenderTextureFormat.ARGB32);
            m_camera.targetTexture  = m_rtt;
            m_camera.Render();
        }

        if(m_mannequin == null)
        {
            // Places the mannequin 4 units along the camera's view and then drops it to the ground
            // (y = 0); with the camera at y 0.8 it is seen slightly from above.
            Vector3 mannequin                   = m_camera.transform.position + m_camera.transform.forward * 4f;
            mannequin.y                         = 0f;
            m_mannequin                         = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMannequin(mannequin, Quaternion.Euler(0f, 135f, 0f));
            int setIndex = KMonoSingletonGeneratable<KMy>.Instance.User.GetEquipedSkinIndex();
            // Dresses the mannequin in the equipped skin only when the index is non-zero.
            if (setIndex != 0)
                m_mannequin.EquipCostume(setIndex, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_lawMakerIndex);
            KUtil.SetLayer(m_mannequin.gameObject, LayerMask.NameToLayer("RTT"), true);
            // From here on, dragging the "drag" area rotates this mannequin.
            m_dr.m_goTarget                     = m_mannequin.gameObject;
        }
    }

    /// <summary>
    /// The back button undoes the equipped skin. If one is equipped, this only sends a release
    /// request to the server. Otherwise it resets the local view right away.
    /// </summary>
    void OnClickReset(GameObject go)
    {
        if (KMonoSingletonGeneratable<KMy>.Instance.User.m_equipedSkinID != 0) {
            KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RELEASE_SKIN((ulong)KMonoSingletonGeneratable<KMy>.Instance.User.m_equipedSkinID);
        }
        else
        {
            m_goCamera.transform.position = new Vector3(RTT_POSITION_X, RTT_POSITION_Y, RTT_POSITION_Z);

            KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.ReleaseCostume();
            // The layer is set again after the costume is removed, so the RTT camera keeps drawing
            // the mannequin.
            KUtil.SetLayer(KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.gameObject, LayerMask.NameToLayer("RTT"), true);
        }
    }
}
