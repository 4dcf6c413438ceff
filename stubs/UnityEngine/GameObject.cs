// Stand-in for UnityEngine.GameObject (the Unity engine is not available here): components, activity,
// tags and layers, lookup by name and tag, and SendMessage by method name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		internal bool selfActive = true;
		internal bool keepOnLoad;
		internal bool isAsset;
		Transform tr;
		/// <summary>
		/// Any string can be set here, unlike Unity, where setting a tag that is not defined in the
		/// project logs an error.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept here, unlike Unity, which accepts only layers 0 to 31.
		/// </summary>
		public int layer;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name) : this (name, true) { }
		public GameObject (string name, params Type[] types) : this (name, true)
		{
			foreach (Type t in types) AddComponent (t);
		}
		internal GameObject (string name, bool raw)
		{
			this.name = name;
			tr = new Transform ();
			Attach (tr);
			all.Add (this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return !destroyed && !isAsset && selfActive && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }

		internal void Attach (Component c)
		{
			c.go = this;
			components.Add (c);
		}

		public void SetActive (bool value)
		{
			if (selfActive == value) return;
			bool was = activeInHierarchy;
			selfActive = value;
			bool now = activeInHierarchy;
			if (was == now) return;
			foreach (Transform t in tr.SelfAndDescendants ()) {
				GameObject go = t.gameObject;
				if (now && go.activeInHierarchy) go.WakeUp ();
				else if (!now) foreach (Component c in go.components.ToArray ()) if (c is Behaviour b && b.enabled) Host.Call (c, "OnDisable");
			}
		}

		// Awake, then OnEnable, the first time; OnEnable on later activations.
		internal void WakeUp ()
		{
			foreach (Component c in components.ToArray ()) {
				if (!Host.WasAwake (c)) Host.Awake (c);
				if (c is Behaviour b && b.enabled && !destroyed) Host.Call (c, "OnEnable");
			}
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			Attach (c);
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && GetComponent (need) == null) AddComponent (need);
			if (activeInHierarchy) {
				Host.Awake (c);
				if (c is Behaviour b && b.enabled && !destroyed) Host.Call (c, "OnEnable");
			}
			return c;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public Component GetComponent (Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType (c)) return c;
			return null;
		}
		public Component GetComponent (string type)
		{
			foreach (Component c in components) if (!c.destroyed && c.GetType ().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T> () { return Array.ConvertAll (GetComponents (typeof (T)), c => (T)(object)c); }
		public Component[] GetComponents (Type type) { return components.FindAll (c => !c.destroyed && type.IsInstanceOfType (c)).ToArray (); }
		public T GetComponentInChildren<T> () { return GetComponentInChildren<T> (false); }
		public T GetComponentInChildren<T> (bool includeInactive)
		{
			T[] found = GetComponentsInChildren<T> (includeInactive);
			return found.Length > 0 ? found [0] : default (T);
		}
		public T[] GetComponentsInChildren<T> () { return GetComponentsInChildren<T> (false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive)
		{
			List<T> found = new List<T> ();
			foreach (Transform t in tr.SelfAndDescendants ())
				if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange (t.gameObject.GetComponents<T> ());
			return found.ToArray ();
		}
		public T GetComponentInParent<T> ()
		{
			// This walk does not check activity, so it also returns components on inactive
			// parents. Unity's GetComponentInParent without includeInactive skips inactive
			// objects.
			for (Transform t = tr; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null && !c.Equals (null)) return c;
			}
			return default (T);
		}

		public static GameObject Find (string name)
		{
			if (name.Contains ("/")) {
				string[] parts = name.TrimStart ('/').Split (new[] { '/' }, 2);
				foreach (GameObject go in all) if (go.activeInHierarchy && go.name == parts [0] && go.tr.parent == null) {
					Transform t = go.tr.Find (parts [1]);
					if (t != null) return t.gameObject;
				}
				return null;
			}
			return all.Find (g => g.activeInHierarchy && g.name == name);
		}
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) { return all.FindAll (g => g.activeInHierarchy && g.tag == tag).ToArray (); }

		public void SendMessage (string methodName) { SendMessage (methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value) { SendMessage (methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage (methodName, null, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			// Messages reach this object's MonoBehaviours even when the object is inactive, unlike
			// Unity, which sends no messages to inactive objects.
			bool received = false;
			foreach (Component c in components.ToArray ()) {
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = Host.FindMethod (c.GetType (), methodName);
				if (m == null) continue;
				received = true;
				Host.Invoke (c, m, m.GetParameters ().Length == 0 ? null : new[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Host.Log ("SendMessage " + methodName + " has no receiver on " + name);
		}

		internal override void DestroyNow ()
		{
			if (destroyed) return;
			foreach (Transform child in tr.children.ToArray ()) child.gameObject.DestroyNow ();
			foreach (Component c in components.ToArray ()) c.TellDestroy ();
			foreach (Component c in components.ToArray ()) c.DestroyNow ();
			destroyed = true;
			tr.SetParent (null);
			all.Remove (this);
		}
	}
}
