/*
 * Story panel that shows a mannequin through its own camera and render texture inside a UITexture.
 * Init builds the camera, texture and mannequin through CreateRtt, then finds the image and the
 * two labels. SetStory only stores the title and story text.
 */
using UnityEngine;

public class KStoryWindow : KWindow
{
    /// <summary>
    /// Preview spot placed far from the main scene; the mannequin stands at this X, 2.6 units in
    /// front of the camera.
    /// </summary>
    private const float RTT_POSITION_X = -3000.0f;
    private const float RTT_POSITION_Y = 1.0f;
    private const float RTT_POSITION_Z = -2.6f;

    private UITexture       m_image         = null;
    private UILabel         m_labName       = null;
    private UILabel         m_labStory      = null;

    private string          m_title         = null;
    private string          m_story         = null;

    private RenderTexture   m_rtt           = null;
    private GameObject      m_goCamera      = null;
    private Camera          m_camera        = null;
    private KMannequin      m_mannequin     = null;

    public KStoryWindow()
    {
    }

    public override bool Init()
    {
        // init base class
        base.Init();
        // Runs before the image is found, because the image is then given the texture this call
        // creates.
        CreateRtt();

        m_image         = KUtil.FindComponentByName<UITexture>(gameObject, "img");
        m_image.mainTexture = m_rtt;
        m_labName       = KUtil.FindComponentByName<UILabel>(gameObject, "name");
        m_labStory      = KUtil.FindComponentByName<UILabel>(gameObject, "story");
        return true;
    }

    /// <summary>
    /// Same teardown as the costume preview: camera and render texture destroyed, mannequin
    /// removed, fields nulled so CreateRtt rebuilds.
    /// </summary>
    public override void Release()
    {
        NGUITools.Destroy(m_goCamera);
        NGUITools.Destroy(m_rtt);
        KMonoSingletonGeneratable<KActorManager>.Instance.RemoveManneguin();
        m_image         = null;
        m_rtt           = null;
        m_goCamera      = null;
        m_camera        = null;
        m_mannequin     = null;
    }

    public void SetStory(string title, string story)
    {
        m_title      = title;
        m_story      = story;
    }

    /// <summary>
    /// Each part is created only when its field is null, so the method is safe to call again after
    /// Release.
    /// </summary>
    private void CreateRtt()
    {
        if (m_camera == null)
        {
            m_goCamera                  = new GameObject("rtt camera");
            m_goCamera.transform.position      = new Vector3(RTT_POSITION_X, 1f, RTT_POSITION_Z);
            m_camera                    = m_goCamera.AddComponent<Camera>();
            m_camera.cullingMask        = (1 << LayerMask.NameToLayer("RTT"));
            m_camera.clearFlags         = CameraClearFlags.SolidColor;
            // Fully transparent clear colour, so only the mannequin shows over the UI behind the
            // texture.
            m_camera.backgroundColor    = new Color(0f, 0f, 0f, 0f);
            m_camera.fieldOfView        = 30f;
        }

        if (m_rtt == null)
        {
            int width                       = 500;
            int height                      = 500;
            int depthBuffer                 = 16;
            // Fixed 500x500 texture, independent of the widget's size.
            m_rtt                           = new RenderTexture(width, height, depthBuffer, RenderTextureFormat.ARGB32);
            m_camera.targetTexture          = m_rtt;
            m_camera.Render();
        }

        if (m_mannequin == null)
            m_mannequin = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMannequin(new Vector3(RTT_POSITION_X, 0f, 0f), Quaternion.Euler(0f, 180f, 0f));
    }
}
