// Small working replacement for iTween: MoveTo and ScaleTo add a tween component to the target that
// moves or scales it over the given time in Update (Time.deltaTime), then sends `oncomplete` by
// name to `oncompletetarget` (or the target). A new tween of the same kind replaces a running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInCubic,
		easeInOutQuart,
		linear,
	}

	private enum eKIND
	{
		MOVE,
		SCALE,
	}

	private eKIND m_kind;
	private Vector3 m_from;
	private Vector3 m_to;
	private float m_time;
	private float m_delay;
	private EaseType m_easeType;
	private bool m_isLocal;
	private string m_onComplete;
	private GameObject m_onCompleteTarget;

	private float m_elapsed;
	private bool m_started;
	private bool m_stopped;

	// Pairs of key and value: iTween.Hash("position", pos, "time", 1f, ...).
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	// Keys: position, time (default 1), delay, easetype (default linear), islocal, oncomplete, oncompletetarget.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, eKIND.MOVE, (Vector3)args["position"]);
	}

	// Keys: scale, time (default 1), delay, easetype (default linear), oncomplete, oncompletetarget.
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, eKIND.SCALE, (Vector3)args["scale"]);
	}

	static void Launch(GameObject target, Hashtable args, eKIND kind, Vector3 to)
	{
		foreach (iTween other in target.GetComponents<iTween>())
		{
			if (other.m_kind == kind && !other.m_stopped)
			{
				other.m_stopped = true;
				Destroy(other);
			}
		}

		iTween tween = target.AddComponent<iTween>();
		tween.m_kind = kind;
		tween.m_to = to;
		tween.m_time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.m_delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.m_easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.m_isLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween.m_onComplete = args["oncomplete"] as string;
		tween.m_onCompleteTarget = args["oncompletetarget"] as GameObject;
	}

	void Update()
	{
		if (m_stopped)
			return;

		m_elapsed += Time.deltaTime;
		if (!m_started)
		{
			// The starting value is taken when the delay has passed.
			if (m_elapsed < m_delay)
				return;
			m_started = true;
			m_elapsed -= m_delay;
			m_from = GetValue();
		}

		float percent = (m_time > 0f) ? Mathf.Clamp01(m_elapsed / m_time) : 1f;
		SetValue(m_from + (m_to - m_from) * Ease(percent));

		if (percent < 1f)
			return;

		m_stopped = true;
		Destroy(this);
		if (!string.IsNullOrEmpty(m_onComplete))
		{
			GameObject receiver = (null != m_onCompleteTarget) ? m_onCompleteTarget : gameObject;
			receiver.SendMessage(m_onComplete, SendMessageOptions.DontRequireReceiver);
		}
	}

	Vector3 GetValue()
	{
		if (m_kind == eKIND.SCALE)
			return transform.localScale;
		return m_isLocal ? transform.localPosition : transform.position;
	}

	void SetValue(Vector3 value)
	{
		if (m_kind == eKIND.SCALE)
			transform.localScale = value;
		else if (m_isLocal)
			transform.localPosition = value;
		else
			transform.position = value;
	}

	float Ease(float t)
	{
		switch (m_easeType)
		{
		case EaseType.easeInCubic:
			return t * t * t;
		case EaseType.easeInOutQuart:
			t *= 2f;
			if (t < 1f)
				return 0.5f * t * t * t * t;
			t -= 2f;
			return -0.5f * (t * t * t * t - 2f);
		default:
			return t;
		}
	}
}
