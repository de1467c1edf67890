// Stand-in for the Unity engine's GameObject: active flags, tag, layer, components (AddComponent runs Awake and OnEnable at once when active), lookups and messages by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal Transform m_transform;
		internal List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		/// <summary>False for a view loaded by Resources (a prefab asset): no messages, no frames.</summary>
		internal bool m_inScene;
		/// <summary>activeInHierarchy as last applied (Awake/OnEnable/OnDisable sent for it).</summary>
		internal bool m_active;
		/// <summary>Kept by DontDestroyOnLoad.</summary>
		internal bool m_keep;
		internal string m_tag = "Untagged";
		internal int m_layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (inScene)
				EngineLoop.EnterScene(this);
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!m_activeSelf)
					return false;
				Transform p = m_transform.m_parent;
				return p == null || p.m_gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
				return;
			m_activeSelf = value;
			EngineLoop.RefreshActive(this);
		}

		public string tag
		{
			get { return m_tag; }
			// Any string is kept in this stub, unlike Unity, which throws when the tag is not
			// defined in the project's tag list.
			set { m_tag = value; }
		}

		public int layer
		{
			get { return m_layer; }
			// Any int is kept in this stub, unlike Unity, which accepts only layers 0 to 31.
			set { m_layer = value; }
		}

		//==================================================================
		// Components
		//==================================================================
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = (Component)EngineLoop.CreateInstance(componentType);
			c.m_gameObject = this;
			m_components.Add(c);
			EngineLoop.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_components)
				if (c is T)
					list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			// The object itself is always searched; its children only when active or asked for.
			Component c = GetComponent(type);
			if (c != null)
				return c;
			foreach (Transform child in m_transform.m_children)
			{
				if (!includeInactive && !child.m_gameObject.activeInHierarchy)
					continue;
				c = child.m_gameObject.GetComponentInChildren(type, includeInactive);
				if (c != null)
					return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			CollectInChildren(this, includeInactive, list);
			return list.ToArray();
		}

		private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> results)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.m_components)
				if (c is T)
					results.Add((T)(object)c);
			foreach (Transform child in go.m_transform.m_children)
				CollectInChildren(child.m_gameObject, includeInactive, results);
		}

		//==================================================================
		// Messages by method name
		//==================================================================
		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		/// <summary>Calls the method on every script of this object; inactive objects get no messages.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!m_active)
				return;
			bool received = false;
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_destroyed && EngineLoop.SendWithValue(mb, methodName, value))
					received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName)
		{
			BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		/// <summary>SendMessage to this object and every active child, depth first.</summary>
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!activeInHierarchy)
				return;
			SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in m_transform.m_children.ToArray())
				child.m_gameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
		}

		//==================================================================
		// Scene lookups
		//==================================================================
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineLoop.ms_objects)
			{
				if (go.m_destroyed || !go.activeInHierarchy)
					continue;
				if (name.IndexOf('/') < 0)
				{
					if (go.name == name)
						return go;
				}
				else
				{
					string path = name.TrimStart('/');
					int slash = path.IndexOf('/');
					if (go.m_transform.m_parent == null && go.name == path.Substring(0, slash))
					{
						Transform t = go.m_transform.Find(path.Substring(slash + 1));
						if (t != null && t.m_gameObject.activeInHierarchy)
							return t.m_gameObject;
					}
				}
			}
			return null;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
