/*
 * Front end that picks an animation backend for its GameObject and forwards each call to it. Init
 * wraps a legacy Animation on the object, else one in its children, else an Animator on the
 * object. Every other method uses that backend.
 */
using UnityEngine;

public class KAnimationSystem : MonoBehaviour
{
	private KAnim m_anim;

	public bool Init()
	{
		gameObject.name = "avatar";
		
		// Only the first successful Init builds a backend. If none of the three components exists,
		// m_anim stays null and Init still returns true.
		if(m_anim == null)
		{
			UnityEngine.Object obj = null;
			obj = gameObject.GetComponent<UnityEngine.Animation>();
			if(null == obj)
			{
				obj = gameObject.GetComponentInChildren<UnityEngine.Animation>();
				if(null == obj)
				{
					obj = gameObject.GetComponent<UnityEngine.Animator>();
					if(null != obj)
					{
						m_anim = new KAnimator();
						m_anim.Init(obj);
					}
				}
				else
				{
					m_anim = new KAnimation();
					m_anim.Init(obj);
				}
			}
			else
			{
				m_anim = new KAnimation();
				m_anim.Init(obj);
			}
		}
		
		return true;
	}

	public void Clear()
	{
		m_anim.Clear();
	}

	public void Tick(float timeWeight)
	{
		// The weight is stored before Tick so it takes effect in this same tick.
		m_anim.SetAnimationSpeedWeight(timeWeight);
		m_anim.Tick();
	}
	
    public void SetAnimation(string name, bool loop, float speed, float blendTime = 0.08f, bool reset = false)
    {
		m_anim.SetAnimation(name, loop, speed, blendTime, reset);
    }

	public float GetAnimationSpeed ()
	{
		return m_anim.GetAnimationSpeed();
	}

	public void AddAnimationClip(AnimationClip clip)
	{
		m_anim.AddAnimationClip(clip);
	}

	public void SetAnimationSpeed(float speed)
	{
		m_anim.SetAnimationSpeed(speed);
	}

	public void SetAnimationSpeedWeight(float weight)
	{
		m_anim.SetAnimationSpeedWeight(weight);
	}

	public float GetAnimationLength()
	{
		return m_anim.GetAnimationLength();
	}

	public void Stop()
	{
		m_anim.Stop();
	}

	public void Play()
	{
		m_anim.Play();
	}
}
