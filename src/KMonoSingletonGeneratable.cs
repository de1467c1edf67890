/*
 * Instance finds and caches a scene object of type T. If the scene has none, it creates a
 * GameObject named after T with a T component and keeps it across scene loads while playing.
 */
using UnityEngine;

public abstract class KMonoSingletonGeneratable<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T ms_instance;

	protected KMonoSingletonGeneratable () { }

	public static T Instance {
		get {
			if (null == ms_instance) {
				ms_instance = FindObjectOfType (typeof(T)) as T;
				if (null == ms_instance) {
					GameObject go = new GameObject (typeof(T).Name);
					ms_instance = go.AddComponent<T> ();

					if (Application.isPlaying)
						GameObject.DontDestroyOnLoad (go);
				}
			}
			return ms_instance;
		}
	}

	public static bool Exists {
		get { return (ms_instance != null); }
	}
}
