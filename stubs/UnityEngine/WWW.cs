// Stand-in for the Unity engine's WWW, WWWForm, SceneManager, GUI and Android interop: no network (a request only logs and ends at once with an error), scene loads drop the objects not kept, the rest is inert.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		public WWW(string url)
		{
			Debug.Log("WWW (no network here): " + url);
		}

		public WWW(string url, WWWForm form)
		{
			Debug.Log("WWW (no network here): " + url + " " + (form != null ? form.ToString() : ""));
		}

		public override bool keepWaiting
		{
			get { return false; }
		}

		public bool isDone
		{
			get { return true; }
		}

		public string error
		{
			get { return "Cannot connect to destination host"; }
		}

		public string text
		{
			get { return ""; }
		}
	}

	public sealed class WWWForm
	{
		private List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> f in m_fields)
			{
				if (sb.Length > 0)
					sb.Append('&');
				sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value ?? ""));
			}
			return sb.ToString();
		}
	}

	/// <summary>Immediate-mode GUI: nothing is drawn and no button is ever pressed.</summary>
	public class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static void Label(Rect position, string text)
		{
		}
	}

	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return default(ReturnType);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return default(FieldType);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public class AndroidJavaProxy
	{
		public AndroidJavaProxy(string javaInterface)
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public class SceneManager
	{
		/// <summary>There are no scene files: at the end of this frame every root object not kept by DontDestroyOnLoad is destroyed.</summary>
		public static void LoadScene(string sceneName)
		{
			EngineLoop.LoadScene();
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			EngineLoop.LoadScene();
			return new AsyncOperation();
		}
	}
}
