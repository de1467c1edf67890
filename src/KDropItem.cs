/*
 * Drives an item dropped in the world through a small state machine. DROP arcs it down to the
 * ground, and STAY makes it pickable after a short wait. PICKUP slides it toward a unit and puts
 * it in the bag, and DISAPPEAR makes IsRemove true. SetNextState only queues a state; the change
 * happens in ChangeUpdate on the next Tick. ChangeUpdate rebinds the enter, update and exit
 * delegates for the new state through Ktl.ConfigureDelegate.
 */
using UnityEngine;

public class KDropItem : KActor
{    
    protected eDROPITEM_TYPE m_type = eDROPITEM_TYPE.ITEM;
    protected eDROPITEM_STATE m_nextState;
    protected eDROPITEM_STATE m_currentState;
    protected KUnit m_pickupUnit;
    protected Transform m_tmPickup;

    protected int m_itemIndex;
    protected eITEM_CLASS m_itemClass;
    protected int m_dropLevel;
    public eDROPITEM_TYPE Type
    {
        get { return m_type; }        
    }

    protected KItem m_item;

    public KItem Item
    {
        get { return m_item; }
    }

    public override bool Init()
    {
        // The collider sits 0.3 above the object's origin, with radius and height 0.3.
        CapsuleCollider col = gameObject.AddComponent<CapsuleCollider>();
        col.center = new Vector3(0.0f, 0.3f, 0.0f);
        col.radius = 0.3f;
        col.height = 0.3f;

        m_tm = gameObject.transform;
        SetNextState(eDROPITEM_STATE.DROP);

        return true;
    }

    public override void Tick()
    {
        // ChangeUpdate runs first, so a state queued during the previous frame is entered before
        // this frame's update handler runs.
        ChangeUpdate();
        DoFsmUpdate();
    }

    public void SetItemInfo(int index, eITEM_CLASS itemClass, int dropLevel)
    {        
        m_itemIndex = index;
        m_itemClass = itemClass;
        m_dropLevel = dropLevel;

        // Creates the actual KItem from the generator and stamps it with the drop level.
        m_item = KMonoSingletonGeneratable<KItemGenerator>.Instance.AcquireItem(m_itemIndex, m_itemClass);
        m_item.m_level = m_dropLevel;        
    }

    public void SetPickupUnit(KUnit unit)
    {
        // A null unit only clears the pickup unit; it neither changes state nor plays a sound.
        if (null == unit)
        {
            m_pickupUnit = null;
            return;
        }

        m_pickupUnit = unit;
        m_tmPickup = unit.gameObject.transform;

        SetNextState(eDROPITEM_STATE.PICKUP);

        unit.PlayPickupSound();
    }

    public void SetNextState(eDROPITEM_STATE state)
    {
        m_nextState = state;
    }

    public void ChangeUpdate()
    {
        if (m_nextState == m_currentState)
        {
            return;
        }

        m_currentState = m_nextState;

        // DoFsmExit still holds the old state's handler at this point, so the old state exits
        // before the delegates are rebound. DoFsmEnter then runs the new state's handler.
        DoFsmExit();
        DoFsmEnter = Ktl.ConfigureDelegate<System.Action, KDropItem, eDROPITEM_STATE>("ENTER", this, Ktl.DoNothing, m_currentState);
        DoFsmUpdate = Ktl.ConfigureDelegate<System.Action, KDropItem, eDROPITEM_STATE>("UPDATE", this, Ktl.DoNothing, m_currentState);
        DoFsmExit = Ktl.ConfigureDelegate<System.Action, KDropItem, eDROPITEM_STATE>("EXIT", this, Ktl.DoNothing, m_currentState);

        DoFsmEnter();
    }

    public System.Action DoFsmEnter = Ktl.DoNothing;
    public System.Action DoFsmUpdate = Ktl.DoNothing;
    public System.Action DoFsmExit = Ktl.DoNothing;

    public override bool IsRemove()
    {
        if (m_currentState == eDROPITEM_STATE.DISAPPEAR)
        {
            return true;
        }

        return false;
    }
    #region [DROP]
    float m_accumTime;
    float m_flySpeed = 1f;
    float m_groundH;

    protected virtual void DROP_ENTER()
    {
        m_accumTime = 0;

        m_flySpeed = Random.Range(0.5f, 1.0f);

        // The landing height is 0.4 below the spawn height.
        m_groundH = transform.position.y - 0.4f;
    }

    protected virtual void DROP_UPDATE()
    {
        // When KTime.deltaTime is zero, unscaled time is used instead, so the fall continues while
        // game time stands still.
        if (0 == KTime.deltaTime)
        {
            m_accumTime += Time.unscaledDeltaTime;
        }
        else
        {
            m_accumTime += KTime.deltaTime;
        }

        Vector3 pos = m_tm.position;
        float vY0 = 0.2f;
        float gY = Random.Range(0.05f, 0.1f);
        // This is a per-frame offset, not a position. It is positive at first, so the item rises,
        // and it turns negative once t exceeds gY/0.2. With gY 0.08, the offset is +0.06 at t =
        // 0.1 and −0.12 per frame at t = 1. gY is re-rolled every frame.
        float delY = gY - vY0 * m_accumTime;
        pos.y += delY;

        if (pos.y <= m_groundH)
        {
            pos.y = m_groundH;
            m_accumTime = 0.0f;
            SetNextState(eDROPITEM_STATE.STAY);
        }

        m_tm.position = pos;

        // The forward drift uses Time.deltaTime, not KTime, at the speed rolled in DROP_ENTER.
        m_tm.Translate(Vector3.forward * m_flySpeed * Time.deltaTime);
    }

    protected virtual void DROP_EXIT()
    {

    }
    #endregion

    #region [STAY]
    bool m_possiblePickup;

    public bool IsPossiblePickup
    {
        get
        {
            // An item can be picked up only after its STAY delay has passed and while no unit is
            // already collecting it.
            return m_possiblePickup && null == m_pickupUnit;
        }
    }

    protected virtual void STAY_ENTER()
    {
        if (null != m_shadow)
        {
            m_shadow.SetUpdate(false);
        }
        m_accumTime = 0.0f;
        m_possiblePickup = false;
        m_pickupUnit = null;
    }

    protected virtual void STAY_UPDATE()
    {
        m_accumTime += KTime.deltaTime;
        // Pickup becomes allowed after 0.25 seconds of KTime in STAY.
        if (m_accumTime >= 0.25f)
        {
            m_possiblePickup = true;
        }
    }

    protected virtual void STAY_EXIT()
    {

    }
    #endregion

    #region [PICKUP]
    protected float m_pickupWeight;
    protected Vector3 m_stayPosition = Vector3.zero;

    protected virtual void PICKUP_ENTER()
    {
        m_pickupWeight = 0.0f;
        m_stayPosition = m_tm.position;
    }

    protected virtual void PICKUP_UPDATE()
    {
        if (null == m_pickupUnit || m_pickupUnit.IsDie())
        {
            SetNextState(eDROPITEM_STATE.STAY);
            return;
        }

        // The weight grows by 4 per second, so the item reaches the unit after about 0.25 seconds
        // of KTime. It lerps toward the unit's current position, so it follows a moving unit.
        m_pickupWeight += KTime.deltaTime * 4.0f;
        if (m_pickupWeight >= 1.0f)
        {
            // m_currentState is set directly, so IsRemove reports true from here on. If AddBag
            // refuses the item, STAY is queued, and the next ChangeUpdate moves out of DISAPPEAR.
            m_currentState = eDROPITEM_STATE.DISAPPEAR;
            // 가방 갯수 초과
            bool retVal = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.AddBag(m_item);
            if (retVal)
            {
                KMonoSingletonGeneratable<KActorManager>.Instance.RemoveDrop(this);
                KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateBagCount();
            }
            else
            {
                SetNextState(eDROPITEM_STATE.STAY);
                return;
            }
        }

        m_tm.position = Vector3.Lerp(m_stayPosition, m_tmPickup.position, m_pickupWeight);
    }

    protected virtual void PICKUP_EXIT()
    {

    }
    #endregion
}
