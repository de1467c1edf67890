// Plain stand-in for Stan's Assets' SA.Common.Pattern.Singleton<T>: the one component of type T,
// found or created on its own object that survives scene loads.
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T ms_instance;

		public static T Instance
		{
			get
			{
				if (null == ms_instance)
				{
					ms_instance = Object.FindObjectOfType(typeof(T)) as T;
					if (null == ms_instance)
					{
						GameObject go = new GameObject(typeof(T).Name);
						ms_instance = go.AddComponent<T>();
						Object.DontDestroyOnLoad(go);
					}
				}
				return ms_instance;
			}
		}
	}
}
