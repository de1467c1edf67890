// Small working replacement for NGUI's UIProgressBar: keeps its fill value between 0 and 1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	float m_value = 1f;

	/// <summary>
	/// The fill, clamped to 0..1.
	/// </summary>
	public float value
	{
		get { return m_value; }
		set { m_value = Mathf.Clamp01(value); }
	}
}
