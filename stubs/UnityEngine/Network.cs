// Stand-in for Unity's legacy networking (Network, NetworkView, NetworkPlayer, NetworkViewID, RPCMode, RPC,
// BitStream, NetworkMessageInfo; the engine is not available here): a server and its clients over TCP on this
// machine (NetworkWire.cs). Messages are handled on the frame loop (Host.Pump); calls run the [RPC] methods of
// that name on the object with the same view ID; the callbacks go to every script of every active object.
using System;
using System.Collections.Generic;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo ("Photon")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo ("Reign")]

namespace UnityEngine
{
	public enum RPCMode { Server = 0, Others = 1, All = 2, OthersBuffered = 5, AllBuffered = 6 }
	public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }
	public enum NetworkConnectionError
	{
		NoError = 0, CreateSocketOrThreadFailure = -1, AlreadyConnectedToAnotherServer = -2,
		ConnectionFailed = 15, TooManyConnectedPlayers = 18
	}
	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }
	public enum NetworkStateSynchronization { Off = 0, ReliableDeltaCompressed = 1, Unreliable = 2 }

	[AttributeUsage (AttributeTargets.Method)] public sealed class RPC : Attribute { }

	// A peer: the server is 0, the clients get 1, 2, ... from the server.
	public struct NetworkPlayer
	{
		internal int index;
		internal string ip;
		internal int portNumber;
		internal NetworkPlayer (int index, string ip, int port) { this.index = index; this.ip = ip; portNumber = port; }
		public string ipAddress { get { return ip ?? string.Empty; } }
		public int port { get { return portNumber; } }
		public override string ToString () { return index.ToString (); }
		public override bool Equals (object o) { return o is NetworkPlayer p && p.index == index; }
		public override int GetHashCode () { return index; }
		public static bool operator == (NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator != (NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
	}

	// A view's ID: its owner's player index and a number. Scene views (never given an ID) are owned by the server
	// and numbered from their object's path, so each peer finds the same number for the same scene object.
	public struct NetworkViewID
	{
		internal int owner, id;
		internal NetworkViewID (int owner, int id) { this.owner = owner; this.id = id; }
		public static NetworkViewID unassigned { get { return new NetworkViewID (0, 0); } }
		internal bool isMine { get { return owner == Network.player.index; } }
		public override string ToString () { return "ViewID " + owner + " " + id; }
		public override bool Equals (object o) { return o is NetworkViewID v && v == this; }
		public override int GetHashCode () { return owner * 7919 + id; }
		public static bool operator == (NetworkViewID a, NetworkViewID b) { return a.owner == b.owner && a.id == b.id; }
		public static bool operator != (NetworkViewID a, NetworkViewID b) { return !(a == b); }
	}

	public struct NetworkMessageInfo
	{
		internal NetworkPlayer from;
		internal double time;
		internal NetworkView view;
		public NetworkPlayer sender { get { return from; } }
		public double timestamp { get { return time; } }
		public NetworkView networkView { get { return view; } }
	}

	public class NetworkView : Behaviour
	{
		internal NetworkViewID id;
		public Component observed;
		public NetworkStateSynchronization stateSynchronization = NetworkStateSynchronization.ReliableDeltaCompressed;
		public int group;

		public NetworkViewID viewID {
			get {
				if (id != NetworkViewID.unassigned) return id;
				string path = gameObject.name;
				for (Transform t = transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
				int n = Array.IndexOf (gameObject.GetComponents<NetworkView> (), this);
				return new NetworkViewID (0, (int)((StableHash (path) * 31u + (uint)n) & 0x3fffffff) | 0x40000000);
			}
			set { id = value; }
		}

		static uint StableHash (string s)
		{
			uint h = 2166136261;
			foreach (char c in s) h = (h ^ c) * 16777619;
			return h;
		}

		public void RPC (string name, RPCMode mode, params object[] args) { Network.SendRPC (this, name, mode, args ?? new object[] { null }); }

		public static NetworkView Find (NetworkViewID viewID)
		{
			foreach (GameObject go in GameObject.all.ToArray ())
				foreach (Component c in go.components)
					if (c is NetworkView v && !v.destroyed && v.viewID == viewID) return v;
			return null;
		}
	}

	// The state of an observed view, written by its owner and read on the other peers.
	public class BitStream
	{
		internal readonly System.IO.BinaryWriter writer;
		internal readonly System.IO.BinaryReader reader;
		internal BitStream (System.IO.BinaryWriter w) { writer = w; }
		internal BitStream (byte[] data) { reader = new System.IO.BinaryReader (new System.IO.MemoryStream (data)); }
		public bool isWriting { get { return writer != null; } }
		public bool isReading { get { return reader != null; } }

		public void Serialize (ref int value) { if (isWriting) writer.Write (value); else value = reader.ReadInt32 (); }
		public void Serialize (ref float value) { if (isWriting) writer.Write (value); else value = reader.ReadSingle (); }
		public void Serialize (ref Vector3 value)
		{
			Serialize (ref value.x);
			Serialize (ref value.y);
			Serialize (ref value.z);
		}
		public void Serialize (ref Quaternion value)
		{
			Serialize (ref value.x);
			Serialize (ref value.y);
			Serialize (ref value.z);
			Serialize (ref value.w);
		}
	}

	public static partial class Network
	{
		internal static NetworkPlayer me = new NetworkPlayer (0, NetworkWire.Address, 0);
		internal static NetworkPeerType state = NetworkPeerType.Disconnected;
		internal static readonly List<NetworkPlayer> peers = new List<NetworkPlayer> ();
		static int nextViewNumber = 1;

		public static NetworkPlayer player { get { return me; } }
		public static NetworkPlayer[] connections { get { return peers.ToArray (); } }
		public static bool isServer { get { return state == NetworkPeerType.Server; } }
		public static bool isClient { get { return state == NetworkPeerType.Client; } }
		public static NetworkPeerType peerType { get { return state; } }
		public static int sendRate = 15;
		// No NAT or master server here: every game is on this machine.
		public static bool HavePublicAddress () { return false; }

		internal static NetworkPlayer PlayerOf (int index)
		{
			if (index == me.index) return me;
			foreach (NetworkPlayer p in peers) if (p.index == index) return p;
			return new NetworkPlayer (index, null, 0);
		}

		// Sends a message to every script of every active object (a parameter of the method is optional).
		internal static void Broadcast (string message, object arg = null)
		{
			foreach (GameObject go in GameObject.all.ToArray ()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray ()) {
					if (!(c is MonoBehaviour) || c.destroyed) continue;
					MethodInfo m = Host.FindMethod (c.GetType (), message);
					if (m != null) Host.Invoke (c, m, m.GetParameters ().Length == 0 ? null : new[] { arg });
				}
			}
		}

		// Runs the call on this peer: the [RPC] methods of that name on the scripts of the view's object.
		internal static void RunRPC (NetworkViewID viewID, string name, object[] args, NetworkPlayer sender)
		{
			NetworkView view = NetworkView.Find (viewID);
			if (view == null) {
				Host.Log ("RPC " + name + ": no view " + viewID);
				return;
			}
			NetworkMessageInfo info = new NetworkMessageInfo { from = sender, time = Time.realtimeSinceStartup, view = view };
			bool ran = false;
			foreach (Component c in view.gameObject.components.ToArray ()) {
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				for (Type t = c.GetType (); t != null && t != typeof (MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name != name || !m.IsDefined (typeof (RPC), false)) continue;
						ParameterInfo[] ps = m.GetParameters ();
						bool withInfo = ps.Length == args.Length + 1 && ps [ps.Length - 1].ParameterType == typeof (NetworkMessageInfo);
						if (ps.Length != args.Length && !withInfo) continue;
						object[] call = new object[ps.Length];
						for (int i = 0; i < args.Length; i++) call [i] = args [i] ?? (ps [i].ParameterType.IsValueType ? Activator.CreateInstance (ps [i].ParameterType) : null);
						if (withInfo) call [args.Length] = info;
						Host.Invoke (c, m, call);
						ran = true;
					}
			}
			if (!ran) Host.Log ("RPC " + name + ": no [RPC] method on " + view.gameObject.name);
		}

		internal static NetworkViewID AllocateViewID (int count)
		{
			NetworkViewID id = new NetworkViewID (me.index, nextViewNumber);
			nextViewNumber += count;
			return id;
		}

		// Makes the prefab here with the view IDs from first on (one per NetworkView of the copy).
		internal static GameObject Make (GameObject prefab, Vector3 position, Quaternion rotation, NetworkViewID first)
		{
			GameObject go = (GameObject)Object.Instantiate (prefab, position, rotation);
			int n = 0;
			foreach (NetworkView v in go.GetComponentsInChildren<NetworkView> (true)) v.id = new NetworkViewID (first.owner, first.id + n++);
			return go;
		}

		public static Object Instantiate (Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			GameObject source = prefab as GameObject ?? (prefab as Component)?.gameObject;
			NetworkViewID first = AllocateViewID (Math.Max (1, source.GetComponentsInChildren<NetworkView> (true).Length));
			GameObject go = Make (source, position, rotation, first);
			if (go != null && (isServer || isClient)) NetworkWire.SendInstantiate (source.name, position, rotation, first);
			return go;
		}
	}
}
