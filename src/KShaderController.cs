using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Tints a model's materials: the grade colour, timed buff colours, a short hit flash, the freeze
/// skin colour and the rage colour, mixed once per tick into each material's colour.
/// </summary>
public class KShaderController : MonoBehaviour
{
	class KTimedColor
	{
		public Color m_color;
		public float m_time;
	}

	List<Material>		m_materials = new List<Material>();
	List<Color>			m_originColors = new List<Color>();

	eSHADER_TYPE		m_gradeShader = eSHADER_TYPE.ORIGINAL;
	List<KTimedColor>	m_multiColors = new List<KTimedColor>();

	Color				m_lerpColor = Color.white;
	float				m_lerpTime;
	float				m_lerpDuration;

	Color				m_skinColor = Color.white;
	bool				m_activeSkinColor;

	bool				m_activeRage;

	/// <summary>
	/// Collects the materials of every renderer under the model and remembers their colours.
	/// </summary>
	public void Init()
	{
		m_materials.Clear();
		m_originColors.Clear();

		Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < renderers.Length; ++i)
		{
			Material[] materials = renderers[i].materials;
			if (null == materials)
				continue;

			for (int j = 0; j < materials.Length; ++j)
			{
				if (null == materials[j])
					continue;

				m_materials.Add(materials[j]);
				m_originColors.Add(materials[j].color);
			}
		}
	}

	/// <summary>
	/// Puts the collected materials back to their own colours and drops every tint.
	/// </summary>
	public void Restore()
	{
		m_gradeShader = eSHADER_TYPE.ORIGINAL;
		m_multiColors.Clear();
		m_lerpTime = 0f;
		m_activeSkinColor = false;
		m_activeRage = false;

		for (int i = 0; i < m_materials.Count; ++i)
		{
			if (null != m_materials[i])
				m_materials[i].color = m_originColors[i];
		}
	}

	public void SetGradeShader(eSHADER_TYPE type)
	{
		m_gradeShader = type;
		Apply();
	}

	/// <summary>
	/// A buff tint that lasts duration seconds.
	/// </summary>
	public void AddMultiColor(Color color, ObscuredFloat duration)
	{
		KTimedColor timed = new KTimedColor();
		timed.m_color = color;
		timed.m_time = duration;
		m_multiColors.Add(timed);
		Apply();
	}

	/// <summary>
	/// Flashes color and fades back over time seconds (the hit flash).
	/// </summary>
	public void ActiveLerpColor(Color color, float time)
	{
		m_lerpColor = color;
		m_lerpDuration = time;
		m_lerpTime = time;
		Apply();
	}

	public void SetSkinColor(Color color, bool active)
	{
		m_skinColor = color;
		m_activeSkinColor = active;
		Apply();
	}

	public void SetActiveRageShader(bool active)
	{
		m_activeRage = active;
		Apply();
	}

	public void Tick()
	{
		bool changed = false;

		for (int i = m_multiColors.Count - 1; i >= 0; --i)
		{
			m_multiColors[i].m_time -= KTime.deltaTime;
			if (m_multiColors[i].m_time <= 0f)
			{
				m_multiColors.RemoveAt(i);
				changed = true;
			}
		}

		if (m_lerpTime > 0f)
		{
			m_lerpTime -= KTime.deltaTime;
			changed = true;
		}

		if (changed)
			Apply();
	}

	/// <summary>
	/// Sets the colour factor of every material under go (used to brighten the weapon).
	/// </summary>
	public static void SetColorFactor(GameObject go, float factor)
	{
		if (null == go)
			return;

		Renderer[] renderers = go.GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < renderers.Length; ++i)
		{
			Material[] materials = renderers[i].materials;
			if (null == materials)
				continue;

			for (int j = 0; j < materials.Length; ++j)
			{
				if (null != materials[j])
					materials[j].SetFloat("_ColorFactor", factor);
			}
		}
	}

	private Color GetGradeColor()
	{
		switch (m_gradeShader)
		{
		case eSHADER_TYPE.SPECIAL:	return new Color(0.6f, 0.8f, 1f);
		case eSHADER_TYPE.UNIQUE:	return new Color(1f, 0.85f, 0.4f);
		case eSHADER_TYPE.LEGEND:	return new Color(1f, 0.6f, 0.2f);
		default:					return Color.white;
		}
	}

	/// <summary>
	/// Order of precedence: freeze skin, then the fading hit flash over rage, buff tints and grade.
	/// </summary>
	private void Apply()
	{
		Color color = GetGradeColor();

		if (m_multiColors.Count > 0)
			color = color * m_multiColors[m_multiColors.Count - 1].m_color;

		if (m_activeRage)
			color = color * Color.red;

		if (m_lerpTime > 0f && m_lerpDuration > 0f)
			color = Color.Lerp(color, m_lerpColor, m_lerpTime / m_lerpDuration);

		if (m_activeSkinColor)
			color = m_skinColor;

		for (int i = 0; i < m_materials.Count; ++i)
		{
			if (null != m_materials[i])
				m_materials[i].color = m_originColors[i] * color;
		}
	}
}
