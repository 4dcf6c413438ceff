// Stand-in for UnityEngine.Object (the Unity engine is not available here): names, instantiation by copying
// the object tree, destruction at the end of the frame, and Unity's "destroyed equals null" comparison.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		readonly int id = nextId++;
		string objName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID () { return id; }
		public override string ToString () { return name + " (" + GetType ().FullName + ")"; }
		public override int GetHashCode () { return id; }
		public override bool Equals (object other) { return ReferenceEquals (this, other) || (other == null && destroyed); }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = ReferenceEquals (a, null) || a.destroyed, bNull = ReferenceEquals (b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !(o == null); }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t)
		{
			if (obj == null) return;
			Host.ScheduleDestroy (obj, Time.time + t);
		}
		public static void DestroyImmediate (Object obj) { if (obj != null) obj.DestroyNow (); }
		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
		internal virtual void DestroyNow () { destroyed = true; }

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }
		public static Object FindObjectOfType (Type type)
		{
			Object[] all = FindObjectsOfType (type);
			return all.Length > 0 ? all [0] : null;
		}
		public static T[] FindObjectsOfType<T> () where T : Object { return Array.ConvertAll (FindObjectsOfType (typeof (T)), o => (T)o); }
		public static Object[] FindObjectsOfType (Type type)
		{
			List<Object> found = new List<Object> ();
			foreach (GameObject go in GameObject.all.ToArray ()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom (typeof (GameObject))) found.Add (go);
				foreach (Component c in go.components) if (type.IsInstanceOfType (c)) found.Add (c);
			}
			return found.ToArray ();
		}

		public static T Instantiate<T> (T original) where T : Object { return (T)Instantiate ((Object)original); }
		public static Object Instantiate (Object original)
		{
			if (original is Component c) return Instantiate (c.gameObject).GetComponent (c.GetType ());
			GameObject go = original as GameObject;
			// In this stub an Object that is neither a GameObject nor a Component is given back as
			// it is, with no copy made, while Unity's Instantiate returns a new copy of it (a
			// ScriptableObject, for example).
			if (go == null) return original;
			return Instantiate (go, go.transform.position, go.transform.rotation);
		}
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			if (original is Component c) return Instantiate (c.gameObject, position, rotation).GetComponent (c.GetType ());
			return CloneTree ((GameObject)original, position, rotation);
		}
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate ((Object)original, position, rotation);
		}

		// Copies the tree of the original: every object, every component and the values of their fields;
		// references that point inside the tree are pointed at the copies.
		static GameObject CloneTree (GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject> ();
			GameObject root = CloneObjects (original, null, map, made);
			root.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields (from, pair.Value, map);
			root.transform.SetPositionAndRotation (position, rotation);
			foreach (GameObject go in made) if (go.activeInHierarchy) go.WakeUp ();
			return root;
		}

		static GameObject CloneObjects (GameObject from, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject to = new GameObject (from.name, true);
			to.tag = from.tag;
			to.layer = from.layer;
			to.selfActive = from.selfActive;
			map [from] = to;
			map [from.transform] = to.transform;
			made.Add (to);
			if (parent != null) to.transform.SetParent (parent, false);
			to.transform.localPosition = from.transform.localPosition;
			to.transform.localRotation = from.transform.localRotation;
			to.transform.localScale = from.transform.localScale;
			foreach (Component c in from.components) {
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance (c.GetType (), true);
				to.Attach (copy);
				map [c] = copy;
			}
			foreach (Transform child in from.transform.children.ToArray ())
				CloneObjects (child.gameObject, to.transform, map, made);
			return to;
		}

		static void CopyFields (object from, object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			for (Type t = from.GetType (); t != null && t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component) && t != typeof (object); t = t.BaseType) {
				bool engineType = t.Namespace != null && t.Namespace.StartsWith ("UnityEngine");
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsDefined (typeof (NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined (typeof (SerializeField), false) && !engineType) continue;
					f.SetValue (to, CloneValue (f.GetValue (from), map, 0));
				}
			}
		}

		static object CloneValue (object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || depth > 8) return value;
			if (value is Object o) return map.TryGetValue (o, out Object copy) ? copy : value;
			Type t = value.GetType ();
			if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType || value is Delegate) return value;
			if (value is Array arr) {
				Array a = Array.CreateInstance (t.GetElementType (), arr.Length);
				for (int i = 0; i < arr.Length; i++) a.SetValue (CloneValue (arr.GetValue (i), map, depth + 1), i);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) {
				IList list = (IList)Activator.CreateInstance (t);
				foreach (object item in (IList)value) list.Add (CloneValue (item, map, depth + 1));
				return list;
			}
			if (t.IsDefined (typeof (SerializableAttribute), false) && t.Namespace == null) {
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject (t);
				CopyFields (value, copy, map);
				return copy;
			}
			// Any other reference type, such as a Dictionary or a class without [Serializable],
			// ends up shared by reference between the original and the copy here; Unity does not
			// serialize such fields, so its copy keeps whatever value its constructor set.
			return value;
		}
	}

}
