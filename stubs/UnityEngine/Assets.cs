// Stand-in for the Unity engine's asset types: TextAsset holds its file; textures, materials, meshes and clips are blank placeholders that keep what is set on them.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private byte[] m_bytes;
		private string m_text;

		internal TextAsset(byte[] bytes)
		{
			m_bytes = bytes;
		}

		/// <summary>The bytes read as UTF-8 (a leading byte order mark dropped).</summary>
		public string text
		{
			get
			{
				if (m_text == null)
				{
					int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
					m_text = Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
				}
				return m_text;
			}
		}

		public byte[] bytes
		{
			get { return m_bytes; }
		}

		public override string ToString()
		{
			return text;
		}
	}

	public class Texture : Object
	{
		protected int m_width = 2;
		protected int m_height = 2;

		public virtual int width
		{
			get { return m_width; }
			set { m_width = value; }
		}

		public virtual int height
		{
			get { return m_height; }
			set { m_height = value; }
		}
	}

	/// <summary>A blank (transparent) image of its size.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			m_width = width;
			m_height = height;
		}

		public Color GetPixel(int x, int y)
		{
			// Always Color.clear in this stub, unlike Unity, which returns the pixel stored in the
			// texture.
			return Color.clear;
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			m_width = width;
			m_height = height;
			this.format = format;
		}

		public RenderTextureFormat format { get; set; }
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
		Depth = 1,
		ARGBHalf = 2,
		RGB565 = 4,
		ARGB4444 = 5,
		Default = 7
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			// Always gives a new shader with that name in this stub, unlike Unity, which returns
			// null when no shader of that name exists.
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object
	{
		private HashSet<string> m_keywords = new HashSet<string>();
		private Dictionary<string, object> m_properties = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		internal Material()
		{
		}

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;

		public void EnableKeyword(string keyword)
		{
			m_keywords.Add(keyword);
		}

		public void DisableKeyword(string keyword)
		{
			m_keywords.Remove(keyword);
		}

		public void SetFloat(string propertyName, float value)
		{
			m_properties[propertyName] = value;
		}

		/// <summary>The value last set, 0 when none was.</summary>
		public float GetFloat(string propertyName)
		{
			object v;
			return m_properties.TryGetValue(propertyName, out v) && v is float ? (float)v : 0f;
		}

		internal override Object CloneAsset()
		{
			Material copy = (Material)base.CloneAsset();
			copy.m_keywords = new HashSet<string>(m_keywords);
			copy.m_properties = new Dictionary<string, object>(m_properties);
			return copy;
		}
	}

	public class Mesh : Object
	{
	}

	public class Motion : Object
	{
	}

	public class AnimationClip : Motion
	{
		public float length { get; set; } = 1f;
	}

	public class AudioClip : Object
	{
	}
}
