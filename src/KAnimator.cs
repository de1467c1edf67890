/*
 * Animator-backed wrapper. Init turns off root motion and keeps the Animator updating when off
 * screen, and SetAnimation cross-fades layer 0 to a named state.
 */
using UnityEngine;

public class KAnimator : KAnim
{
	private Animator m_animator;
	private AnimatorStateInfo m_animationState;

	public override bool Init(UnityEngine.Object obj)
	{
		m_animator = obj as Animator;
		m_animator.applyRootMotion = false;
		m_animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;

		return true;
	}

	public override void Clear ()
	{
	}

	public override void Stop()
	{
	}

	public override void Play()
	{
	}

    public override void SetAnimation(string name, bool loop, float speed, float blendTime, bool reset)
    {
		// A looping request for the current state is ignored. A non-looping repeat calls Rebind
		// first, so the same state fades in again from a reset Animator.
		if(loop && m_animationName.Equals(name))
			return;

		m_animator.speed = speed;

		if(m_animationName.Equals(name))
		{
			m_animator.Rebind();
		}
		
	    m_animator.CrossFade(name, blendTime, 0);
		m_animationName = name;
    }

	public override float GetAnimationSpeed ()
	{
		return m_animator.speed;
	}
	
	public override void AddAnimationClip(AnimationClip clip)
	{
	}

	public override void SetAnimationSpeed(float speed)
	{
		m_animator.speed = speed;
	}

	public override float GetAnimationLength()
	{
		return m_animationState.length;
	}
}
