/*
 * Action step that plays a named animation on the actor's avatar when the sequence reaches it.
 */
using UnityEngine;

public class KActionAnimation: KActionData
{
	
	public string	m_animationName;
	public bool		m_loop;
	public float	m_speed;
	public float	m_blendTime;
	public bool		m_reset;
	
	public override void OnStart( KActor actor )
	{
		float speed = m_speed;
		speed *= m_playSpeed;
		
		// A zero blend time is replaced by 0.08 and written back to the field.
		if( m_blendTime == 0.0f ) 
			m_blendTime = 0.08f;
		
		actor.Avatar.SetAnimation( m_animationName, m_loop, speed, m_blendTime, m_reset );;
	}	
}
