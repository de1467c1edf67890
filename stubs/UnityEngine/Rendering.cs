// Stand-in for the Unity engine's rendering components (Camera, Light, Skybox, renderers): inert, they keep what is set on them and draw nothing.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public float fieldOfView { get; set; } = 60f;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public float depth { get; set; }
		public RenderTexture targetTexture { get; set; }
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineLoop.ms_objects)
				{
					if (go.m_destroyed || !go.m_active || go.m_tag != "MainCamera")
						continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled)
						return c;
				}
				return null;
			}
		}

		public void Render()
		{
		}
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public sealed class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
	}

	public enum LightType
	{
		Spot = 0,
		Directional = 1,
		Point = 2,
		Area = 3
	}

	public sealed class Skybox : Behaviour
	{
		public Material material { get; set; }
	}

	public class Renderer : Component
	{
		private Material[] m_materials = new Material[] { new Material() };
		/// <summary>Whether m_materials are already this renderer's own copies (never copied by Instantiate).</summary>
		[NonSerialized]
		private bool m_ownMaterials;

		public bool enabled { get; set; } = true;

		/// <summary>The first material; like Unity, the first read makes this renderer's own copies.</summary>
		public Material material
		{
			get
			{
				OwnMaterials();
				return m_materials.Length > 0 ? m_materials[0] : null;
			}
			set
			{
				OwnMaterials();
				if (m_materials.Length == 0)
					m_materials = new Material[1];
				m_materials[0] = value;
			}
		}

		/// <summary>A copy of the array of this renderer's own materials: set it back to change the renderer.</summary>
		public Material[] materials
		{
			get
			{
				OwnMaterials();
				return (Material[])m_materials.Clone();
			}
			set
			{
				m_materials = value != null ? (Material[])value.Clone() : new Material[0];
				m_ownMaterials = true;
			}
		}

		private void OwnMaterials()
		{
			if (m_ownMaterials)
				return;
			m_ownMaterials = true;
			for (int i = 0; i < m_materials.Length; ++i)
			{
				if (m_materials[i] == null)
					continue;
				Material copy = (Material)Object.Instantiate(m_materials[i]);
				copy.name = m_materials[i].name + " (Instance)";
				m_materials[i] = copy;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones { get; set; } = new Transform[0];
		public Mesh sharedMesh { get; set; }
	}

	public class TrailRenderer : Renderer
	{
		public void Clear()
		{
		}
	}
}
