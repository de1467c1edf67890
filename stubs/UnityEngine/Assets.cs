// Stand-in for the Unity engine's asset types: TextAsset holds its file; textures, materials, meshes, clips are blank placeholders that keep what is set on them.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private byte[] m_bytes;
		private string m_text;

		public TextAsset()
		{
			m_bytes = new byte[0];
			m_text = "";
		}

		public TextAsset(string text)
		{
			m_text = text ?? "";
			m_bytes = Encoding.UTF8.GetBytes(m_text);
		}

		internal TextAsset(byte[] bytes)
		{
			m_bytes = bytes;
		}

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

		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
	}

	public class Texture2D : Texture
	{
		private Color[] m_pixels;

		public Texture2D(int width, int height)
		{
			m_width = width;
			m_height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
		{
		}

		public static Texture2D whiteTexture
		{
			get
			{
				Texture2D t = new Texture2D(4, 4);
				t.m_pixels = new Color[16];
				for (int i = 0; i < 16; ++i)
					t.m_pixels[i] = Color.white;
				return t;
			}
		}

		public Color GetPixel(int x, int y)
		{
			if (m_pixels == null || m_width <= 0 || m_height <= 0)
				return Color.clear;
			x = Mathf.Clamp(x, 0, m_width - 1);
			y = Mathf.Clamp(y, 0, m_height - 1);
			return m_pixels[y * m_width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (m_pixels == null)
				m_pixels = new Color[m_width * m_height];
			if (x >= 0 && y >= 0 && x < m_width && y < m_height)
				m_pixels[y * m_width + x] = color;
		}

		public Color[] GetPixels()
		{
			return m_pixels != null ? (Color[])m_pixels.Clone() : new Color[m_width * m_height];
		}

		public void SetPixels(Color[] colors)
		{
			m_pixels = (Color[])colors.Clone();
		}

		public void Apply()
		{
		}

		public bool LoadImage(byte[] data)
		{
			return false;
		}

		public TextureFormat format
		{
			get { return TextureFormat.ARGB32; }
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			m_width = width;
			m_height = height;
		}

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth)
		{
			this.format = format;
		}

		public RenderTextureFormat format { get; set; }

		public bool Create()
		{
			return true;
		}

		public void Release()
		{
		}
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

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}

		public static int PropertyToID(string name)
		{
			return name.GetHashCode();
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

		public Material(Material source)
		{
			shader = source.shader;
			mainTexture = source.mainTexture;
			color = source.color;
			m_keywords = new HashSet<string>(source.m_keywords);
			m_properties = new Dictionary<string, object>(source.m_properties);
		}

		internal Material()
		{
		}

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
		public int renderQueue { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;

		public string[] shaderKeywords
		{
			get { return new List<string>(m_keywords).ToArray(); }
			set { m_keywords = new HashSet<string>(value); }
		}

		public void EnableKeyword(string keyword)
		{
			m_keywords.Add(keyword);
		}

		public void DisableKeyword(string keyword)
		{
			m_keywords.Remove(keyword);
		}

		public bool IsKeywordEnabled(string keyword)
		{
			return m_keywords.Contains(keyword);
		}

		public bool HasProperty(string propertyName)
		{
			return true;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			m_properties[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			object v;
			return m_properties.TryGetValue(propertyName, out v) ? v as Texture : null;
		}

		public void SetColor(string propertyName, Color value)
		{
			m_properties[propertyName] = value;
		}

		public Color GetColor(string propertyName)
		{
			object v;
			return m_properties.TryGetValue(propertyName, out v) && v is Color ? (Color)v : Color.white;
		}

		public void SetFloat(string propertyName, float value)
		{
			m_properties[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			object v;
			return m_properties.TryGetValue(propertyName, out v) && v is float ? (float)v : 0f;
		}

		public void SetVector(string propertyName, Vector4 value)
		{
			m_properties[propertyName] = value;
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
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int vertexCount { get { return vertices.Length; } }

		public void Clear()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
			uv = new Vector2[0];
			colors = new Color[0];
		}

		public void RecalculateBounds()
		{
		}
	}

	public class Motion : Object
	{
	}

	public class AnimationClip : Motion
	{
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;

		public void AddEvent(AnimationEvent evt)
		{
		}
	}

	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
		public int intParameter { get; set; }
		public float floatParameter { get; set; }
		public string stringParameter { get; set; }
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
		public int samples { get; set; }
		public int channels { get; set; } = 1;
		public int frequency { get; set; } = 44100;
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; set; }
		public Rect rect { get; set; }
	}

	public class Font : Object
	{
		public Material material { get; set; }
		public bool dynamic { get { return true; } }
	}
}
