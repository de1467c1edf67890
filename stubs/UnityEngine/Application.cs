// Stand-in for the Unity engine's Application, Screen, SystemInfo and LayerMask: Quit ends the loop, OpenURL only logs, fixed platform values.
using System;
using System.IO;

namespace UnityEngine
{
	public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

	public class Application
	{
		public static void Quit()
		{
			EngineLoop.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		public static string version
		{
			get { return "1.0"; }
		}

		public static string persistentDataPath
		{
			get
			{
				string dir = EngineLoop.DataFolderPath;
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>The device's advertising id, as a device with ad tracking limited reports it (all zeros), at once.</summary>
		public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
		{
			if (delegateMethod != null)
				delegateMethod("00000000-0000-0000-0000-000000000000", false, "");
			return true;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		Afrikaans = 0,
		Arabic = 1,
		Basque = 2,
		Belarusian = 3,
		Bulgarian = 4,
		Catalan = 5,
		Chinese = 6,
		Czech = 7,
		Danish = 8,
		Dutch = 9,
		English = 10,
		Estonian = 11,
		Faroese = 12,
		Finnish = 13,
		French = 14,
		German = 15,
		Greek = 16,
		Hebrew = 17,
		Icelandic = 19,
		Indonesian = 20,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Latvian = 24,
		Lithuanian = 25,
		Norwegian = 26,
		Polish = 27,
		Portuguese = 28,
		Romanian = 29,
		Russian = 30,
		SerboCroatian = 31,
		Slovak = 32,
		Slovenian = 33,
		Spanish = 34,
		Swedish = 35,
		Thai = 36,
		Turkish = 37,
		Ukrainian = 38,
		Vietnamese = 39,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
		Unknown = 42,
		Hungarian = 18
	}

	public class Screen
	{
		private static int ms_width = 720;
		private static int ms_height = 1280;

		public static int width
		{
			get { return ms_width; }
		}

		public static int height
		{
			get { return ms_height; }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			ms_width = width;
			ms_height = height;
		}

		public static int sleepTimeout { get; set; }

	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public sealed class SystemInfo
	{
		private static string ms_deviceId = Environment.GetEnvironmentVariable("STANDIN_DEVICE") ?? "standin-device-0001";

		/// <summary>The device the stand-in servers see: STANDIN_DEVICE, else one fixed id.</summary>
		public static string deviceUniqueIdentifier
		{
			get { return ms_deviceId; }
		}

	}

	public struct LayerMask
	{
		private static readonly string[] ms_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		/// <summary>
		/// Unity's built-in layers, then each further name gets the next free layer (8 on) the
		/// first time it is asked for, so a name keeps its number for the whole run.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < ms_names.Length; ++i)
				if (ms_names[i] == layerName && layerName.Length > 0)
					return i;
			lock (ms_user)
			{
				int index = ms_user.IndexOf(layerName);
				if (index < 0)
				{
					if (ms_user.Count >= 24)
						return -1;
					ms_user.Add(layerName);
					index = ms_user.Count - 1;
				}
				return 8 + index;
			}
		}

		private static readonly System.Collections.Generic.List<string> ms_user = new System.Collections.Generic.List<string>();
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	/// <summary>AddComponent adds the named component first when the object lacks it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
