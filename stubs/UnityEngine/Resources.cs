// Stand-in for the Unity engine's Resources: loads views (GameObject trees), text assets and blank art placeholders from the Resources/ folder beside the program (EngineLoop.ResourcesFolder).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Resources
	{
		private static Dictionary<string, Object> ms_cache = new Dictionary<string, Object>();

		/// <summary>
		/// With Load(path) alone the asked type is unknown; a missing file under these folders
		/// gives the blank placeholder of the type the game loads from them.
		/// </summary>
		private static readonly KeyValuePair<string, Type>[] ms_artFolders =
		{
			new KeyValuePair<string, Type>("texture/", typeof(Texture2D)),
			new KeyValuePair<string, Type>("bg/mini_maps/", typeof(Texture2D)),
			new KeyValuePair<string, Type>("material/", typeof(Material)),
			new KeyValuePair<string, Type>("sound/", typeof(AudioClip)),
			new KeyValuePair<string, Type>("animation/", typeof(AnimationClip)),
		};

		private static readonly Type[] ms_artTypes =
		{
			typeof(Texture), typeof(Material), typeof(AudioClip), typeof(AnimationClip), typeof(Mesh), typeof(Shader)
		};

		internal static void ClearCache()
		{
			ms_cache.Clear();
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		/// <summary>
		/// In order: the view Resources/path (a GameObject tree, not in the scene), then
		/// path.bytes, .txt, .xml (a TextAsset), then for art types a blank placeholder; else null.
		/// The same path gives the same object until Reset.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path))
				return null;
			path = path.Replace('\\', '/');
			string key = systemTypeInstance.FullName + "|" + path;
			Object found;
			if (ms_cache.TryGetValue(key, out found) && found != null)
				return found;

			found = LoadFile(path, systemTypeInstance);
			if (found == null)
				found = Placeholder(path, systemTypeInstance);
			if (found != null)
				ms_cache[key] = found;
			return found;
		}

		/// <summary>The file at path under the Resources folder, names matched ignoring case as Unity does; null when none.</summary>
		private static string FindFile(string path)
		{
			string root = EngineLoop.ResourcesFolderPath;
			string file = Path.Combine(root, path);
			if (File.Exists(file))
				return file;
			string dir = root;
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length; ++i)
			{
				if (!Directory.Exists(dir))
					return null;
				string match = null;
				foreach (string entry in Directory.GetFileSystemEntries(dir))
				{
					if (string.Equals(Path.GetFileName(entry), parts[i], StringComparison.OrdinalIgnoreCase))
					{
						match = entry;
						break;
					}
				}
				if (match == null)
					return null;
				dir = match;
			}
			return File.Exists(dir) ? dir : null;
		}

		private static Object LoadFile(string path, Type type)
		{
			bool wantsView = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
			string file = wantsView ? FindFile(path) : null;
			if (file != null)
			{
				GameObject root;
				try
				{
					root = ViewReader.Read(file);
				}
				catch (FormatException e)
				{
					// A view that does not read is a broken asset: logged, and the load gives null.
					EngineLoop.LogException(e);
					return null;
				}
				root.name = Path.GetFileName(path);
				if (typeof(Component).IsAssignableFrom(type))
					return root.GetComponent(type);
				return root;
			}
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				foreach (string ext in new string[] { ".bytes", ".txt", ".xml" })
				{
					file = FindFile(path + ext);
					if (file != null)
					{
						TextAsset asset = new TextAsset(File.ReadAllBytes(file));
						asset.name = Path.GetFileName(path);
						return asset;
					}
				}
			}
			return null;
		}

		private static Object Placeholder(string path, Type type)
		{
			if (type == typeof(Object))
			{
				foreach (KeyValuePair<string, Type> p in ms_artFolders)
				{
					if (path.StartsWith(p.Key, StringComparison.OrdinalIgnoreCase))
					{
						type = p.Value;
						break;
					}
				}
			}
			bool art = false;
			foreach (Type t in ms_artTypes)
				if (t.IsAssignableFrom(type))
					art = true;
			if (!art)
				return null;
			Object o;
			if (type == typeof(Texture) || type == typeof(Texture2D))
				o = new Texture2D(2, 2);
			else if (type == typeof(Material))
				o = new Material();
			else
				o = (Object)EngineLoop.CreateInstance(type);
			o.name = Path.GetFileName(path);
			return o;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}
	}
}
