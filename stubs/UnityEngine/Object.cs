// Stand-in for the Unity engine's Object: name, the "destroyed is null" operators, Instantiate (deep copy of a GameObject tree), Destroy at the end of the frame and the scene-wide lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		private static int ms_nextId = 1;

		private int m_instanceID;
		private string m_name = "";
		internal bool m_destroyed;

		public Object()
		{
			m_instanceID = ms_nextId++;
		}

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			return this == (other as Object);
		}

		public override int GetHashCode()
		{
			return m_instanceID;
		}

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a);
			bool bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		//==================================================================
		// Instantiate
		//==================================================================
		public static Object Instantiate(Object original)
		{
			return DoInstantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return DoInstantiate(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)DoInstantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)DoInstantiate(original, true, position, rotation);
		}

		/// <summary>
		/// Copy of an asset (TextAsset, Material, AnimationClip...): all fields, a new id.
		/// </summary>
		internal virtual Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_instanceID = ms_nextId++;
			copy.m_destroyed = false;
			return copy;
		}

		private static Object DoInstantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");

			Component srcComp = original as Component;
			GameObject srcGo = srcComp != null ? srcComp.gameObject : original as GameObject;
			if (srcGo == null)
			{
				Object copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			// First every object and component of the tree, then their fields, so references
			// inside the tree point into the copy.
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject root = CopyObjects(srcGo, map, sources);
			foreach (Component src in sources)
				CopyFields(src, (Component)map[src], map);

			root.name = srcGo.name + "(Clone)";
			Transform rootTr = root.transform;
			if (placed)
			{
				rootTr.position = position;
				rootTr.rotation = rotation;
			}
			else if (srcGo.transform.parent != null)
			{
				rootTr.position = srcGo.transform.position;
				rootTr.rotation = srcGo.transform.rotation;
			}

			EngineLoop.EnterScene(root);
			return srcComp != null ? (Object)map[srcComp] : root;
		}

		private static GameObject CopyObjects(GameObject src, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject go = new GameObject(src.name, false);
			go.m_activeSelf = src.m_activeSelf;
			go.m_tag = src.m_tag;
			go.m_layer = src.m_layer;
			map[src] = go;

			Transform st = src.transform;
			Transform t = go.transform;
			map[st] = t;
			t.m_localPosition = st.m_localPosition;
			t.m_localRotation = st.m_localRotation;
			t.m_localScale = st.m_localScale;

			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed)
					continue;
				Component copy = (Component)EngineLoop.CreateInstance(c.GetType());
				copy.m_gameObject = go;
				go.m_components.Add(copy);
				map[c] = copy;
				sources.Add(c);
			}

			foreach (Transform child in st.m_children)
			{
				if (child.gameObject.m_destroyed)
					continue;
				GameObject cgo = CopyObjects(child.gameObject, map, sources);
				cgo.transform.m_parent = t;
				t.m_children.Add(cgo.transform);
			}
			return go;
		}

		private static Dictionary<Type, FieldInfo[]> ms_fields = new Dictionary<Type, FieldInfo[]>();

		/// <summary>
		/// The instance fields below Component/Behaviour/MonoBehaviour that a copy takes over.
		/// </summary>
		private static FieldInfo[] CopiedFields(Type type)
		{
			FieldInfo[] fields;
			if (ms_fields.TryGetValue(type, out fields))
				return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				// Every instance field, private ones included, is copied unless marked
				// NonSerialized, unlike Unity, whose Instantiate carries over only serialized
				// fields (public ones or ones marked SerializeField); a private unmarked field of
				// a clone keeps the original's value here but the value its constructor gives in
				// Unity.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					list.Add(f);
				}
			}
			fields = list.ToArray();
			ms_fields[type] = fields;
			return fields;
		}

		private static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			Behaviour sb = src as Behaviour;
			if (sb != null)
				((Behaviour)dst).m_enabled = sb.m_enabled;
			CopyFieldsOf(src, dst, map, 0);
		}

		private static void CopyFieldsOf(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in CopiedFields(src.GetType()))
			{
				object value;
				if (CopyValue(f.GetValue(src), map, depth, out value))
					f.SetValue(dst, value);
			}
		}

		/// <summary>
		/// False when the value is of a kind a copy does not take over (it keeps what its
		/// constructor made).
		/// </summary>
		private static bool CopyValue(object value, Dictionary<object, object> map, int depth, out object result)
		{
			result = value;
			if (value == null || value is string || value.GetType().IsValueType)
				return true;
			Object uo = value as Object;
			if (!ReferenceEquals(uo, null))
			{
				object mapped;
				if (map.TryGetValue(uo, out mapped))
					result = mapped;
				return true;
			}
			if (depth > 8 || value is Delegate)
				return false;
			Type type = value.GetType();
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; ++i)
				{
					object e;
					if (CopyValue(array.GetValue(i), map, depth + 1, out e))
						copy.SetValue(e, i);
				}
				result = copy;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					object e;
					list.Add(CopyValue(item, map, depth + 1, out e) ? e : null);
				}
				result = list;
				return true;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !(value is IEnumerable))
			{
				object copy = RuntimeHelpers.GetUninitializedObject(type);
				CopyFieldsOf(value, copy, map, depth + 1);
				result = copy;
				return true;
			}
			return false;
		}

		//==================================================================
		// Destroy
		//==================================================================
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			EngineLoop.DestroyLater(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
				return;
			EngineLoop.DestroyNow(obj);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			// allowDestroyingAssets is ignored and the object always goes to DestroyNow, unlike
			// Unity, which refuses to destroy an asset unless this is true.
			DestroyImmediate(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Component c = target as Component;
			GameObject go = c != null ? c.gameObject : target as GameObject;
			if (go != null)
				go.transform.root.gameObject.m_keep = true;
		}

		//==================================================================
		// Scene lookups
		//==================================================================
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineLoop.ms_objects)
			{
				if (go.m_destroyed || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					return go;
				foreach (Component c in go.m_components)
					if (!c.m_destroyed && type.IsInstanceOfType(c))
						return c;
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		/// <summary>Every object or component of the type on active objects, in creation order (the driver lists the screen with it).</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in EngineLoop.ms_objects)
			{
				if (go.m_destroyed || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					list.Add(go);
				foreach (Component c in go.m_components)
					if (!c.m_destroyed && type.IsInstanceOfType(c))
						list.Add(c);
			}
			return list.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		}
	}
}
