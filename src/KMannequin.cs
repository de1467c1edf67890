/*
 * Actor whose Init sets up only its avatar and whose InitAnimation loads the stand action.
 */
using UnityEngine;

public class KMannequin : KActor
{
    public KMannequin() {}
    public override bool Init ()
    {
        m_avatar.Init(this);

        return true;
    }

	public override void Tick ()
    {
        base.Tick();
	}

    public void InitAnimation(int actionIdex)
    {
        m_actionCtrl.Load(m_actionIndex, "stand", 1f);
    }
}
