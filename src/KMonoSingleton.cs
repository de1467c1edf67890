/*
 * Instance finds a scene object of type T on first use and caches it, staying null if none exists;
 * Exists reports the cache without searching.
 */
using UnityEngine;

public abstract class KMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T msInstance;
	
    protected KMonoSingleton(){ }

    public static T Instance
    {
        get
        {
            if (msInstance == null) msInstance = FindObjectOfType(typeof(T)) as T;
            return msInstance;
        }
    }

	public static bool Exists {
		get { return (msInstance != null); }
	}
}
