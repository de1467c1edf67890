/*
 * A UIButton variant that keeps its own tint fixed, dims its label when disabled and ignores
 * repeat clicks within five frames. On each accepted click it plays a child animation and a click
 * sound.
 */
using UnityEngine;

public class KButton : UIButton
{
    public int index
    {
        get;
        set;
    }
    
    UILabel m_labText;
    Color m_textColor;
    Animation m_anim;

    int m_clickFrame;

    void Awake()
    {
        m_anim = gameObject.GetComponentInChildren<Animation>();

        if (null != m_anim)
        {
            m_anim.playAutomatically = false;
        }

        m_labText = gameObject.GetComponentInChildren<UILabel>();

        if(m_labText)
        {
            m_textColor = m_labText.color;
        }

        // All states tint white with no fade, so the button itself never changes color except to
        // gray when disabled.
        defaultColor = Color.white;
        hover = Color.white;
        pressed = Color.white;
        disabledColor = Color.gray;
        duration = 0.0f;
    }

    public void SetEnableButton(bool enable)
    {
        isEnabled = enable;
        if (!m_labText)
        {
            return;
        }
        if (enable)
        {
            m_labText.color = m_textColor;
        }
        else
        {
            // Multiplying a Unity Color by 0.5 halves alpha as well as red, green and blue.
            m_labText.color = m_textColor * 0.5f;
        }
    }

    /// <summary>
    /// Left empty so the base class's enable-time handling does not run.
    /// </summary>
    protected override void OnEnable()
    {
     
    }

    protected override void OnClick()
    {
        // NGUI uses touch IDs -2 and -3 for the right and middle mouse buttons, so those presses
        // are ignored. A non-null UIButton.current means another button's click is still being
        // handled.
        if (UIButton.current == null && isEnabled && UICamera.currentTouchID != -2 && UICamera.currentTouchID != -3)
        {
            // If the last accepted click was on frame 100, clicks through frame 105 are dropped
            // and frame 106 is accepted.
            if(Time.frameCount - m_clickFrame <= 5)
            {
                return;
            }

            if (null != m_anim)
            {
                m_anim.Stop();
                m_anim.Play();


                KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
            }


            UIButton.current = this;
            
            
            EventDelegate.Execute(onClick);
            UIButton.current = null;


            m_clickFrame = Time.frameCount;
        }
    }
}
