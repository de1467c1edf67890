/*
 * Drives a legacy UnityEngine.Animation. SetAnimation cross-fades to a named clip and keeps the
 * returned AnimationState, Tick rescales that state by the shared weight, and Clear removes only
 * the clips added through AddAnimationClip.
 */
using UnityEngine;
using System.Collections.Generic;

public class KAnimation : KAnim
{
	private UnityEngine.Animation m_animation;
	private AnimationState m_animationState;
	/// <summary>
	/// Names of the clips added here, so Clear can remove just those from the Animation.
	/// </summary>
	private List<string> m_animationClipNames = new List<string>();

	public override bool Init(UnityEngine.Object obj)
	{
		m_animation = obj as UnityEngine.Animation;

		return true;
	}

	public override void Tick ()
	{
		if(null != m_animationState)
		{
			// The played speed is base times weight, e.g. speed 1.5 with weight 0.5 plays at 0.75.
			m_animationState.speed = m_animationSpeed * m_weight;
		}
	}

	public override void Clear()
	{
		for(int i = 0; i < m_animationClipNames.Count; ++i)
		{
			m_animation.RemoveClip(m_animationClipNames[i]);
		}
		m_animationClipNames.Clear();
	}

	public override void Stop()
	{
		m_animation.Stop();
	}

	public override void Play()
	{
		m_animation.Play();
	}

    public override void SetAnimation(string name, bool loop, float speed, float blendTime, bool reset)
    {
		// Without reset, a request for the clip already set only updates its speed and does not
		// restart the fade.
		if(!reset)
		{
			if(m_animationName.Equals(name))
			{
				if(null != m_animationState)
				{
					m_animationState.speed = speed;
					m_animationSpeed = speed;
				}
				return;
			}
		}

        m_animationName = name;

        // PlayNow starts the fade at once, and the state it returns is later read for speed and
        // length.
        m_animationState = m_animation.CrossFadeQueued(name, blendTime, QueueMode.PlayNow);

        if(loop)
        {
            m_animationState.wrapMode = WrapMode.Loop;
        }
        else
        {
            m_animationState.wrapMode = WrapMode.ClampForever;
        }

        m_animationState.speed = speed;
		m_animationSpeed = speed;
    }

	public override float GetAnimationSpeed ()
	{
		return m_animationState.speed;
	}

	public override void AddAnimationClip(AnimationClip clip)
	{
		m_animation.AddClip(clip, clip.name);
		m_animationClipNames.Add(clip.name);
	}

	public override void SetAnimationSpeed(float speed)
	{
		if(null != m_animationState)
		{
			m_animationState.speed = speed;
			m_animationSpeed = speed;
		}
	}

	public override float GetAnimationLength()
	{
		return m_animationState.length;
	}
}
