/*
 * Loads Unity assets from Resources by path and returns either the loaded asset or new instances
 * of it. Separate caches hold GameObjects, untyped objects and animation clips, so later calls for
 * a cached path skip Resources.Load.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//==================================================================
//
//==================================================================
public class KResourceManager : KMonoSingletonGeneratable<KResourceManager>
{
	/// <summary>
	/// Caches keyed by Resources path. They are created in Awake, so calls made before Awake find
	/// them null.
	/// </summary>
	private Dictionary<string, UnityEngine.Object> m_objects;
	private Dictionary<string, UnityEngine.GameObject> m_resources;
	private Dictionary<string, AnimationClip> m_animations;

	//==================================================================
	//==================================================================
	public void Awake()
	{
		m_objects = new Dictionary<string, UnityEngine.Object>();
		m_resources = new Dictionary<string, UnityEngine.GameObject>();
		m_animations = new Dictionary<string, AnimationClip>();
	}

	public void Clear()
	{
		m_objects.Clear();
		m_resources.Clear();
		m_animations.Clear();
	}

	//==================================================================
	//==================================================================
	public void Load(string path)
	{
		UnityEngine.GameObject obj = null;
		// A path that is already cached is skipped. A failed load is not cached, so it is tried
		// again on the next call.
		if (m_resources.TryGetValue(path, out obj)) return;

		obj = UnityEngine.Resources.Load(path) as UnityEngine.GameObject;
		
		if (null == obj) return;
		
		m_resources.Add(path, obj);
	}

	public UnityEngine.GameObject GetResource(string path)
	{
		UnityEngine.GameObject obj = null;
		
		if (m_resources.TryGetValue(path, out obj)) return obj;

		// Unlike Load, this caches the result even when it is null, so a missing path keeps
		// returning null without another load.
		obj = UnityEngine.Resources.Load(path) as UnityEngine.GameObject;
		
		m_resources.Add(path, obj);

		return obj;
	}
	
	public GameObject GetCloneResource(string path)
	{
		// Bypasses the caches and loads on every call. The clone is renamed to the source's name,
		// so it lacks Unity's "(Clone)" suffix.
		GameObject resource = UnityEngine.Resources.Load(path) as GameObject;

		GameObject clone = GameObject.Instantiate(resource) as GameObject;
		clone.name = resource.name;
		
		return clone;
	}
	
	public UnityEngine.Object GetCloneEx(string path)
	{
		UnityEngine.Object resource = null;
		UnityEngine.Object clone = null;
		
		// Uses its own cache of untyped objects, separate from m_resources. Failed loads are not
		// cached and return null.
		if( false == m_objects.TryGetValue(path, out resource))
		{
			resource = UnityEngine.Resources.Load(path);
			
			if(null == resource) return null;
			
			m_objects.Add(path, resource);
		}
		
		if(null != resource) {
			clone = UnityEngine.Object.Instantiate(resource);
		}
		
		return clone;
	}
	
	public UnityEngine.GameObject GetClone(string path)
	{
		UnityEngine.GameObject resource = null;
		UnityEngine.GameObject clone = null;
		
		// Shares m_resources with Load and GetResource, so a prefab already cached there is
		// instantiated without loading again. The clone keeps Unity's default name.
		if (m_resources.TryGetValue(path, out resource))
		{
			clone = UnityEngine.Object.Instantiate(resource) as UnityEngine.GameObject;
			return clone;
		}
		
		resource = UnityEngine.Resources.Load(path) as UnityEngine.GameObject;
		
		if (null == resource) return null;
		
		m_resources.Add(path, resource);
		
		clone = UnityEngine.Object.Instantiate(resource) as UnityEngine.GameObject;

		return clone;
	}

	public AnimationClip GetAnimationResource(string path)
	{
		AnimationClip resource = null;
		AnimationClip clone = null;

		// The cached clip serves as the source. Each call returns a fresh copy named like the
		// source, so changes to one copy leave the cache untouched.
		if (m_animations.TryGetValue(path, out resource))
		{
			clone = UnityEngine.Object.Instantiate(resource) as AnimationClip;
			clone.name = resource.name;
			return clone;
		}
		
		resource = UnityEngine.Resources.Load(path) as AnimationClip;
		
		if (null == resource) return null;
		
		m_animations.Add(path, resource);
		
		clone = UnityEngine.Object.Instantiate(resource) as AnimationClip;
		clone.name = resource.name;

		return clone;
	}
	//==================================================================
}
