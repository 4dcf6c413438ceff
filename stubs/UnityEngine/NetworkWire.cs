// Stand-in for the transport of Unity's legacy networking (the engine is not available here): the server listens
// on TCP (UNITY_NETWORK_ADDRESS, loopback by default, at the port the game gives), clients connect to it. Each
// message is a frame [int32 length][kind byte][fields]; socket threads only queue what comes in, and Host.Pump
// handles it on the frame loop. The server runs what is meant for it, relays to the other clients and keeps the
// buffered calls and instantiations for the clients that join later.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	internal static class NetworkWire
	{
		internal const byte Welcome = 1, Call = 2, Make = 3, State = 4, Refuse = 5;
		internal static readonly string Address = Environment.GetEnvironmentVariable ("UNITY_NETWORK_ADDRESS") is string a && a != "" ? a : IPAddress.Loopback.ToString ();

		internal sealed class Link
		{
			internal TcpClient tcp;
			internal NetworkPlayer player;
			internal bool live = true;
		}

		static readonly ConcurrentQueue<Action> inbox = new ConcurrentQueue<Action> ();
		static readonly List<Link> clients = new List<Link> ();
		static readonly List<byte[]> buffered = new List<byte[]> ();
		static TcpListener listener;
		static Link server;
		static int maxClients, nextIndex = 1;
		static float nextSend;

		static NetworkWire () { Host.Pump += Pump; }

		static void Pump ()
		{
			while (inbox.TryDequeue (out Action a)) {
				try {
					a ();
				} catch (Exception e) {
					Host.Log ("Network: " + e);
				}
			}
			if (Network.state == NetworkPeerType.Server || Network.state == NetworkPeerType.Client) {
				if (Time.realtimeSinceStartup >= nextSend) {
					nextSend = Time.realtimeSinceStartup + 1f / Mathf.Max (1, Network.sendRate);
					SendStates ();
				}
			}
		}

		// ---- frames

		internal static byte[] Frame (byte kind, Action<BinaryWriter> body = null)
		{
			MemoryStream ms = new MemoryStream ();
			BinaryWriter w = new BinaryWriter (ms);
			w.Write (0);
			w.Write (kind);
			body?.Invoke (w);
			w.Flush ();
			byte[] data = ms.ToArray ();
			BitConverter.GetBytes (data.Length - 4).CopyTo (data, 0);
			return data;
		}

		static void Send (Link to, byte[] frame)
		{
			if (!to.live) return;
			try {
				to.tcp.GetStream ().Write (frame, 0, frame.Length);
			} catch (Exception) {
				inbox.Enqueue (() => Lost (to, NetworkDisconnection.LostConnection));
			}
		}

		// Reads frames on its own thread and queues them for the frame loop.
		static void Read (Link from)
		{
			new Thread (() => {
				NetworkDisconnection why = NetworkDisconnection.Disconnected;
				try {
					BinaryReader r = new BinaryReader (from.tcp.GetStream ());
					while (true) {
						byte[] data = r.ReadBytes (r.ReadInt32 ());
						inbox.Enqueue (() => { if (from.live) Handle (from, data); });
					}
				} catch (EndOfStreamException) {
				} catch (Exception) {
					why = NetworkDisconnection.LostConnection;
				}
				inbox.Enqueue (() => Lost (from, why));
			}) { IsBackground = true }.Start ();
		}

		internal static void WriteArgs (BinaryWriter w, object[] args)
		{
			w.Write (args.Length);
			foreach (object o in args) {
				switch (o) {
				case null: w.Write ((byte)0); break;
				case int i: w.Write ((byte)1); w.Write (i); break;
				case float f: w.Write ((byte)2); w.Write (f); break;
				case string s: w.Write ((byte)3); w.Write (s); break;
				case bool b: w.Write ((byte)4); w.Write (b); break;
				case Vector3 v: w.Write ((byte)5); WriteVector (w, v); break;
				case Quaternion q: w.Write ((byte)6); WriteRotation (w, q); break;
				case NetworkPlayer p: w.Write ((byte)7); WritePlayer (w, p); break;
				case NetworkViewID id: w.Write ((byte)8); w.Write (id.owner); w.Write (id.id); break;
				default: throw new ArgumentException ("RPC argument of type " + o.GetType ().Name + " cannot be sent");
				}
			}
		}

		internal static object[] ReadArgs (BinaryReader r)
		{
			object[] args = new object[r.ReadInt32 ()];
			for (int i = 0; i < args.Length; i++) {
				switch (r.ReadByte ()) {
				case 1: args [i] = r.ReadInt32 (); break;
				case 2: args [i] = r.ReadSingle (); break;
				case 3: args [i] = r.ReadString (); break;
				case 4: args [i] = r.ReadBoolean (); break;
				case 5: args [i] = ReadVector (r); break;
				case 6: args [i] = ReadRotation (r); break;
				case 7: args [i] = ReadPlayer (r); break;
				case 8: args [i] = new NetworkViewID (r.ReadInt32 (), r.ReadInt32 ()); break;
				}
			}
			return args;
		}

		static void WriteVector (BinaryWriter w, Vector3 v) { w.Write (v.x); w.Write (v.y); w.Write (v.z); }
		static Vector3 ReadVector (BinaryReader r) { return new Vector3 (r.ReadSingle (), r.ReadSingle (), r.ReadSingle ()); }
		static void WriteRotation (BinaryWriter w, Quaternion q) { w.Write (q.x); w.Write (q.y); w.Write (q.z); w.Write (q.w); }
		static Quaternion ReadRotation (BinaryReader r) { return new Quaternion (r.ReadSingle (), r.ReadSingle (), r.ReadSingle (), r.ReadSingle ()); }
		static void WritePlayer (BinaryWriter w, NetworkPlayer p) { w.Write (p.index); w.Write (p.ipAddress); w.Write (p.port); }
		static NetworkPlayer ReadPlayer (BinaryReader r) { return new NetworkPlayer (r.ReadInt32 (), r.ReadString (), r.ReadInt32 ()); }

		// ---- server

		internal static NetworkConnectionError Listen (int connections, int port)
		{
			try {
				listener = new TcpListener (IPAddress.Parse (Address), port);
				listener.Start ();
			} catch (Exception e) {
				Host.Log ("Network.InitializeServer: " + e.Message);
				listener = null;
				return NetworkConnectionError.CreateSocketOrThreadFailure;
			}
			maxClients = connections;
			nextIndex = 1;
			TcpListener l = listener;
			new Thread (() => {
				try {
					while (true) {
						TcpClient tcp = l.AcceptTcpClient ();
						inbox.Enqueue (() => Accept (l, tcp));
					}
				} catch (Exception) { }
			}) { IsBackground = true }.Start ();
			inbox.Enqueue (() => { if (listener == l) Network.Broadcast ("OnServerInitialized"); });
			return NetworkConnectionError.NoError;
		}

		static void Accept (TcpListener l, TcpClient tcp)
		{
			tcp.NoDelay = true;
			if (l != listener || clients.Count >= maxClients) {
				try { tcp.GetStream ().Write (Frame (Refuse, w => w.Write ((int)NetworkConnectionError.TooManyConnectedPlayers))); } catch (Exception) { }
				tcp.Close ();
				return;
			}
			IPEndPoint remote = (IPEndPoint)tcp.Client.RemoteEndPoint;
			Link c = new Link { tcp = tcp, player = new NetworkPlayer (nextIndex++, remote.Address.ToString (), remote.Port) };
			clients.Add (c);
			Network.peers.Add (c.player);
			Read (c);
			Send (c, Frame (Welcome, w => { WritePlayer (w, c.player); WritePlayer (w, Network.me); }));
			foreach (byte[] f in buffered) Send (c, f);
			if (c.live) Network.Broadcast ("OnPlayerConnected", c.player);
		}

		// ---- client

		internal static void Dial (string ip, int port)
		{
			Link s = new Link { tcp = new TcpClient () };
			server = s;
			new Thread (() => {
				try {
					s.tcp.Connect (ip, port);
					s.tcp.NoDelay = true;
					Read (s);
				} catch (Exception) {
					inbox.Enqueue (() => {
						if (server != s) return;
						server = null;
						Network.state = NetworkPeerType.Disconnected;
						Network.Broadcast ("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
					});
				}
			}) { IsBackground = true }.Start ();
		}

		// ---- both

		static void Lost (Link l, NetworkDisconnection why)
		{
			if (!l.live) return;
			l.live = false;
			l.tcp.Close ();
			if (clients.Remove (l)) {
				Network.peers.Remove (l.player);
				Network.Broadcast ("OnPlayerDisconnected", l.player);
			} else if (l == server) {
				bool wasConnected = Network.state == NetworkPeerType.Client;
				Close ();
				Network.Broadcast (wasConnected ? "OnDisconnectedFromServer" : "OnFailedToConnect", wasConnected ? (object)why : NetworkConnectionError.ConnectionFailed);
			}
		}

		// Ends this peer's part: the listener, every link, the buffer.
		internal static void Close ()
		{
			listener?.Stop ();
			listener = null;
			foreach (Link c in clients.ToArray ()) { c.live = false; c.tcp.Close (); }
			clients.Clear ();
			if (server != null) { server.live = false; server.tcp.Close (); server = null; }
			buffered.Clear ();
			Network.peers.Clear ();
			Network.state = NetworkPeerType.Disconnected;
			Network.me = new NetworkPlayer (0, Address, 0);
		}

		static void Handle (Link from, byte[] data)
		{
			BinaryReader r = new BinaryReader (new MemoryStream (data));
			byte kind = r.ReadByte ();
			if (kind == Welcome) {
				NetworkPlayer mine = ReadPlayer (r);
				Network.me = mine;
				Network.peers.Clear ();
				Network.peers.Add (from.player = ReadPlayer (r));
				Network.state = NetworkPeerType.Client;
				Network.Broadcast ("OnConnectedToServer");
			} else if (kind == Refuse) {
				from.live = false;
				from.tcp.Close ();
				Close ();
				Network.Broadcast ("OnFailedToConnect", (NetworkConnectionError)r.ReadInt32 ());
			} else if (kind == Call) {
				int sender = r.ReadInt32 ();
				RPCMode mode = (RPCMode)r.ReadByte ();
				NetworkViewID view = new NetworkViewID (r.ReadInt32 (), r.ReadInt32 ());
				string name = r.ReadString ();
				object[] args = ReadArgs (r);
				if (Network.isServer) {
					if (mode != RPCMode.Server) Relay (from, data, mode == RPCMode.AllBuffered || mode == RPCMode.OthersBuffered);
				}
				Network.RunRPC (view, name, args, Network.PlayerOf (sender));
			} else if (kind == Make) {
				r.ReadInt32 ();
				string prefab = r.ReadString ();
				Vector3 position = ReadVector (r);
				Quaternion rotation = ReadRotation (r);
				NetworkViewID first = new NetworkViewID (r.ReadInt32 (), r.ReadInt32 ());
				if (Network.isServer) Relay (from, data, true);
				GameObject asset = Resources.Load<GameObject> (prefab);
				if (asset == null) Host.Log ("Network.Instantiate: no prefab " + prefab + " in Resources");
				else Network.Make (asset, position, rotation, first);
			} else if (kind == State) {
				r.ReadInt32 ();
				NetworkViewID id = new NetworkViewID (r.ReadInt32 (), r.ReadInt32 ());
				byte[] state = r.ReadBytes (r.ReadInt32 ());
				if (Network.isServer) Relay (from, data, false);
				NetworkView view = NetworkView.Find (id);
				if (view != null) Serialize (view, new BitStream (state), Network.PlayerOf (id.owner));
			}
		}

		// The server passes a client's message on to the other clients (and keeps it for later ones).
		static void Relay (Link from, byte[] data, bool keep)
		{
			byte[] frame = new byte[data.Length + 4];
			BitConverter.GetBytes (data.Length).CopyTo (frame, 0);
			data.CopyTo (frame, 4);
			foreach (Link c in clients.ToArray ()) if (c != from) Send (c, frame);
			if (keep) buffered.Add (frame);
		}

		// Sends to the server (from a client) or to every client (from the server); keeps it if buffered.
		static void SendOut (byte[] frame, bool keep)
		{
			if (Network.isClient) Send (server, frame);
			else foreach (Link c in clients.ToArray ()) Send (c, frame);
			if (keep && Network.isServer) buffered.Add (frame);
		}

		internal static void SendRPC (NetworkViewID view, string name, RPCMode mode, object[] args)
		{
			byte[] frame = Frame (Call, w => {
				w.Write (Network.me.index);
				w.Write ((byte)mode);
				w.Write (view.owner);
				w.Write (view.id);
				w.Write (name);
				WriteArgs (w, args);
			});
			if (mode != RPCMode.Server || Network.isClient) SendOut (frame, mode == RPCMode.AllBuffered || mode == RPCMode.OthersBuffered);
		}

		internal static void SendInstantiate (string prefab, Vector3 position, Quaternion rotation, NetworkViewID first)
		{
			SendOut (Frame (Make, w => {
				w.Write (Network.me.index);
				w.Write (prefab);
				WriteVector (w, position);
				WriteRotation (w, rotation);
				w.Write (first.owner);
				w.Write (first.id);
			}), true);
		}

		static void Serialize (NetworkView view, BitStream stream, NetworkPlayer sender)
		{
			Component target = view.observed;
			// Only a script can be observed for state here: a view that observes a Transform,
			// Rigidbody or Animation sends and receives nothing in this stub, while Unity
			// synchronizes those components itself.
			if (target == null || !(target is MonoBehaviour)) return;
			MethodInfo m = target.GetType ().GetMethod ("OnSerializeNetworkView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			NetworkMessageInfo info = new NetworkMessageInfo { from = sender, time = Time.realtimeSinceStartup, view = view };
			Host.Invoke (target, m, new object[] { stream, info });
		}

		// The views this peer owns that observe a script send that script's state to the others.
		static void SendStates ()
		{
			if (Network.peers.Count == 0) return;
			foreach (GameObject go in GameObject.all.ToArray ())
				foreach (Component c in go.components.ToArray ()) {
					// Unreliable and ReliableDeltaCompressed are treated alike here: each send
					// tick, every owned view sends whatever its script writes, whole and over TCP,
					// while Unity's delta-compressed mode sends only what changed and sends
					// nothing when nothing changed.
					if (!(c is NetworkView v) || v.destroyed || v.observed == null || v.stateSynchronization == NetworkStateSynchronization.Off) continue;
					NetworkViewID id = v.viewID;
					if (!id.isMine) continue;
					MemoryStream ms = new MemoryStream ();
					BinaryWriter bw = new BinaryWriter (ms);
					Serialize (v, new BitStream (bw), Network.me);
					bw.Flush ();
					if (ms.Length == 0) continue;
					byte[] state = ms.ToArray ();
					SendOut (Frame (State, w => { w.Write (Network.me.index); w.Write (id.owner); w.Write (id.id); w.Write (state.Length); w.Write (state); }), false);
				}
		}
	}

	public static partial class Network
	{
		/// <summary>
		/// useNat is ignored in this stub, which always listens directly on Address and the port
		/// given, while Unity can use NAT punchthrough when it is set.
		/// </summary>
		public static NetworkConnectionError InitializeServer (int connections, int listenPort, bool useNat)
		{
			if (state != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			NetworkConnectionError e = NetworkWire.Listen (connections, listenPort);
			if (e != NetworkConnectionError.NoError) return e;
			state = NetworkPeerType.Server;
			me = new NetworkPlayer (0, NetworkWire.Address, listenPort);
			return e;
		}

		// Connects in the background: OnConnectedToServer or OnFailedToConnect follows on a later frame.
		public static NetworkConnectionError Connect (string IP, int remotePort)
		{
			if (state != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			state = NetworkPeerType.Connecting;
			NetworkWire.Dial (IP, remotePort);
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect ()
		{
			NetworkPeerType was = state;
			NetworkWire.Close ();
			if (was == NetworkPeerType.Server || was == NetworkPeerType.Client)
				Broadcast ("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		// The sender runs it at once when RPCMode names it; the others get it through the server.
		internal static void SendRPC (NetworkView view, string name, RPCMode mode, object[] args)
		{
			if (state != NetworkPeerType.Server && state != NetworkPeerType.Client) {
				Host.Log ("RPC " + name + ": not connected");
				return;
			}
			NetworkViewID id = view.viewID;
			try {
				NetworkWire.SendRPC (id, name, mode, args);
			} catch (ArgumentException e) {
				Host.Log ("RPC " + name + ": " + e.Message);
				return;
			}
			if (mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && isServer)) RunRPC (id, name, args, me);
		}
	}
}
