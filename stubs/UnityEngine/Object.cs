// Stand-in for Unity's engine API: Object (name, Instantiate, Destroy, FindObjectsOfType, destroyed == null).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Told once when this object is destroyed (components, game objects, assets).
		internal virtual void OnHostDestroy() { }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj != null) Host.ScheduleDestroy(obj, t); }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Host.SceneObjects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		public static Object Instantiate(Object original) { return Copy(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Copy(original, true, position, rotation); }

		static Object Copy(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject root = original as GameObject;
			if (root == null && original is Component) root = ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<Component>();
			GameObject copy = CopyTree(root, null, map, pairs);
			for (int i = 0; i < pairs.Count; i += 2)
				if (!(pairs[i] is Transform)) CopyFields(pairs[i], pairs[i + 1], map);
			for (int i = 1; i < pairs.Count; i += 2) pairs[i].OnHostCopy();
			copy.name = root.name + "(Clone)";
			if (place)
			{
				copy.transform.position = position;
				copy.transform.rotation = rotation;
			}
			Host.Refresh(copy.transform);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			var go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeFlag = src.activeFlag;
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			t.localPos = st.localPos;
			t.localRot = st.localRot;
			t.localScl = st.localScl;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			map[st] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var nc = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
				go.Attach(nc);
				map[c] = nc;
				pairs.Add(c);
				pairs.Add(nc);
			}
			foreach (Transform child in st.children) CopyTree(child.gameObject, t, map, pairs);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Behaviour) ((Behaviour)dst).enabledFlag = ((Behaviour)src).enabledFlag;
			// the script's own fields; a reference into the copied tree points at its copy
			for (Type type = src.GetType(); type != typeof(Behaviour) && type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(src), c;
					// This stub copies every field as is, private ones too, so lists and arrays
					// stay shared with the original; Unity copies only serialized fields and gives
					// the copy its own serialized lists and arrays.
					f.SetValue(dst, v is Object && map.TryGetValue(v, out c) ? c : v);
				}
		}
	}
}
