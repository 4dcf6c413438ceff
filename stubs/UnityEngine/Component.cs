// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (the Unity engine is not available here):
// the script lifecycle runs through Host; Invoke, InvokeRepeating and coroutines are kept per behaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public Component GetComponent (Type type) { return go.GetComponent (type); }
		public Component GetComponent (string type) { return go.GetComponent (type); }
		public T[] GetComponents<T> () { return go.GetComponents<T> (); }
		public Component[] GetComponents (Type type) { return go.GetComponents (type); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (); }
		public T GetComponentInChildren<T> (bool includeInactive) { return go.GetComponentInChildren<T> (includeInactive); }
		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return go.GetComponentsInChildren<T> (includeInactive); }
		public T GetComponentInParent<T> () { return go.GetComponentInParent<T> (); }
		public void SendMessage (string methodName) { go.SendMessage (methodName); }
		public void SendMessage (string methodName, object value) { go.SendMessage (methodName, value); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { go.SendMessage (methodName, value, options); }
		public void SendMessage (string methodName, SendMessageOptions options) { go.SendMessage (methodName, options); }

		[System.NonSerialized] bool told;
		// OnDisable and OnDestroy, once; a destroyed object tells all its components before it removes them.
		internal void TellDestroy ()
		{
			if (told || destroyed) return;
			told = true;
			if (this is Behaviour b && b.enabled && go.activeInHierarchy) Host.Call (this, "OnDisable");
			if (Host.WasAwake (this)) Host.Call (this, "OnDestroy");
		}

		internal override void DestroyNow ()
		{
			if (destroyed) return;
			TellDestroy ();
			destroyed = true;
			Host.Forget (this);
			if (!(this is Transform)) go.components.Remove (this);
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				if (go != null && go.activeInHierarchy && Host.WasAwake (this)) Host.Call (this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return on && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Host.Timer> invokes = new List<Host.Timer> ();
		internal readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal bool started;
		internal int guiDepth;

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1f); }
		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			invokes.Add (new Host.Timer { method = methodName, at = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke () { invokes.Clear (); }
		public void CancelInvoke (string methodName) { invokes.RemoveAll (t => t.method == methodName); }

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine co = new Coroutine (routine);
			coroutines.Add (co);
			co.Step (this);
			return co;
		}
		public Coroutine StartCoroutine (string methodName) { return StartCoroutine (methodName, null); }
		public Coroutine StartCoroutine (string methodName, object value)
		{
			System.Reflection.MethodInfo m = Host.FindMethod (GetType (), methodName);
			IEnumerator routine = (IEnumerator)m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value });
			Coroutine co = StartCoroutine (routine);
			co.methodName = methodName;
			return co;
		}

	}

	// What a coroutine waits on.
	public class YieldInstruction { internal virtual bool KeepWaiting { get { return false; } } }
	public sealed class WaitForSeconds : YieldInstruction
	{
		readonly float until;
		/// <summary>
		/// Unlike Unity, this stub fixes the end time when the object is built, not when it is
		/// yielded. A WaitForSeconds kept in a field and yielded again later therefore waits only
		/// until its first end time. In Unity the same object waits the full seconds each time it
		/// is yielded.
		/// </summary>
		public WaitForSeconds (float seconds) { until = Time.time + seconds; }
		internal override bool KeepWaiting { get { return Time.time < until; } }
	}
	/// <summary>
	/// In this stub, WaitForEndOfFrame and WaitForFixedUpdate never keep waiting, so Step goes
	/// straight on in the same call. In Unity the coroutine resumes after the frame is rendered, or
	/// after the next physics step.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		object waitingOn;
		internal bool done;
		internal string methodName;

		internal Coroutine (IEnumerator routine) { stack.Push (routine); }
		internal override bool KeepWaiting { get { return !done; } }
		internal bool Runs (IEnumerator routine) { return stack.Contains (routine); }

		// Runs the routine up to its next wait that is not over yet.
		internal void Step (MonoBehaviour owner)
		{
			while (!done) {
				if (waitingOn is YieldInstruction y && y.KeepWaiting) return;
				if (waitingOn is AsyncOperation op && !op.isDone) return;
				bool firstPass = waitingOn == null;
				waitingOn = null;
				IEnumerator top = stack.Peek ();
				bool more;
				try {
					more = top.MoveNext ();
				} catch (Exception e) {
					Host.Log (e.ToString ());
					more = false;
					stack.Clear ();
				}
				if (!more) {
					if (stack.Count > 0) stack.Pop ();
					if (stack.Count == 0) {
						done = true;
						owner.coroutines.Remove (this);
					}
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested) {
					stack.Push (nested);
					continue;
				}
				if (current == null) {
					waitingOn = Host.NextFrame;
					return;
				}
				// A yielded value that is neither an IEnumerator, a YieldInstruction nor an
				// AsyncOperation makes the next pass go straight on. Here `yield return 0` resumes
				// at once, unlike Unity, where it waits one frame.
				waitingOn = current;
			}
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent (Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
	[AttributeUsage (AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute (string header) { } }
}
