/*
 * Abstract wrapper over one animation backend. Subclasses keep the current clip or state name and
 * a base speed, and a weight set through SetAnimationSpeedWeight can scale that speed in Tick.
 */
using UnityEngine;

public abstract class KAnim
{
	/// <summary>
	/// Starts empty rather than null, so the Equals calls in SetAnimation are safe before the first
	/// clip is set.
	/// </summary>
	protected string m_animationName = string.Empty;
	protected float m_animationSpeed;
	protected float m_weight;

	public abstract bool Init(UnityEngine.Object obj);

	public abstract void Clear();
	
	public void SetAnimationSpeedWeight(float weight)
	{
		m_weight = weight;
	}

	public virtual void Tick()
	{

	}

	public abstract void SetAnimation(string name, bool loop, float speed, float blendTime, bool reset);
	public abstract float GetAnimationSpeed ();
	public abstract void AddAnimationClip(AnimationClip clip);
	public abstract void SetAnimationSpeed(float speed);
	public abstract float GetAnimationLength();

	public abstract void Stop ();
	public abstract void Play ();
}
