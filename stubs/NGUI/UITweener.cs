// Small working replacement for NGUI's UITweener: moves a value from its start to its end over duration seconds (after delay), then switches itself off and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	/// <summary>
	/// The tween whose onFinished list is running.
	/// </summary>
	public static UITweener current;

	public float delay;
	public float duration = 1f;

	/// <summary>
	/// Whether the tween runs in real time, also while Time.timeScale is 0 (a paused game).
	/// </summary>
	public bool ignoreTimeScale = true;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[System.NonSerialized] bool m_started;
	// Seconds since the tween began moving; negative during the delay.
	[System.NonSerialized] float m_time;

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!m_started)
		{
			m_started = true;
			m_time = -delay;
			delta = 0f;
		}
		m_time += delta;
		if (m_time < 0f)
			return;

		if (duration <= 0f || m_time >= duration)
		{
			Sample(1f, true);
			enabled = false;
			if (current == null)
			{
				current = this;
				EventDelegate.Execute(onFinished);
				current = null;
			}
		}
		else
		{
			Sample(m_time / duration, false);
		}
	}

	/// <summary>
	/// Puts the value back at the start; with enabled = true the tween then plays again.
	/// </summary>
	public void ResetToBeginning()
	{
		m_started = false;
		m_time = 0f;
		Sample(0f, false);
	}

	/// <summary>
	/// Sets the value for factor (0 the start, 1 the end).
	/// </summary>
	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
