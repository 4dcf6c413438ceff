// Stand-in for the transport of the Photon PUN classic client (the vendor library is not available here): a TCP
// link to the stand-in Photon server at PHOTON_SERVER (host:port, loopback port 5055 by default). Each message is
// a frame [int32 length][op byte][fields] written with BinaryWriter (the ops are listed in
// stubs/PhotonServer/Program.cs). An event (RPC, instantiation, view state) is a kind byte and a list of typed
// values in the legacy networking's argument encoding (NetworkWire.WriteArgs); the server passes it on as it is.
// The socket threads only queue what comes in; Host.Pump handles it on the frame loop and sends the states of
// the observed views this player owns, sendRateOnSerialize times a second.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static partial class PhotonNetwork
{
	const byte HelloOp = 1, JoinLobbyOp = 2, CreateOp = 3, JoinOp = 4, LeaveOp = 5, KickOp = 6, EventOp = 7;
	const byte Connected = 1, RoomList = 2, Joined = 3, Failed = 4, PlayerJoined = 5, PlayerLeft = 6, Kicked = 8;
	const byte RpcEvent = 1, MakeEvent = 2, StateEvent = 3;
	const int sendRateOnSerialize = 10;
	static string Server => Environment.GetEnvironmentVariable ("PHOTON_SERVER") is string s && s != "" ? s : IPAddress.Loopback + ":5055";

	sealed class Link { internal TcpClient tcp = new TcpClient (); }

	static readonly ConcurrentQueue<Action> inbox = new ConcurrentQueue<Action> ();
	static Link link;
	static float nextSend;
	static bool refused;

	static PhotonNetwork () { Host.Pump += Pump; }

	static void Pump ()
	{
		for (int n = inbox.Count; n > 0 && inbox.TryDequeue (out Action a); n--) {
			try {
				a ();
			} catch (Exception e) {
				Host.Log ("PUN: " + e);
			}
		}
		if (inRoom && current.players.Count > 1 && Time.realtimeSinceStartup >= nextSend) {
			nextSend = Time.realtimeSinceStartup + 1f / sendRateOnSerialize;
			SendStates ();
		}
	}

	static void Send (byte[] frame)
	{
		Link l = link;
		try {
			l.tcp.GetStream ().Write (frame, 0, frame.Length);
		} catch (Exception) {
			inbox.Enqueue (() => Lost (l));
		}
	}

	// Sends an event to the others (or the master client), kept by the server for later players if buffered.
	static void SendEvent (byte kind, object[] values, bool toMaster, bool buffered)
	{
		Send (NetworkWire.Frame (EventOp, w => {
			w.Write ((byte)(toMaster ? 1 : 0));
			w.Write (buffered);
			w.Write (kind);
			NetworkWire.WriteArgs (w, values);
		}));
	}

	static void Dial (string gameVersion, string region)
	{
		Link l = link = new Link ();
		int colon = Server.LastIndexOf (':');
		new Thread (() => {
			try {
				l.tcp.Connect (Server.Substring (0, colon), int.Parse (Server.Substring (colon + 1)));
				l.tcp.NoDelay = true;
				BinaryWriter hello = new BinaryWriter (l.tcp.GetStream ());
				hello.Write (NetworkWire.Frame (HelloOp, w => { w.Write (gameVersion ?? ""); w.Write (region); }));
				BinaryReader r = new BinaryReader (l.tcp.GetStream ());
				while (true) {
					byte[] data = r.ReadBytes (r.ReadInt32 ());
					inbox.Enqueue (() => { if (link == l) Handle (data); });
				}
			} catch (Exception) { }
			inbox.Enqueue (() => Lost (l));
		}) { IsBackground = true }.Start ();
	}

	static void Lost (Link l)
	{
		if (link != l) return;
		bool was = connected;
		Close ();
		if (was || !refused) Host.Log (was ? "PUN: connection to " + Server + " lost" : "PUN: cannot connect to the Photon server at " + Server);
		refused = !was;
		if (was) Network.Broadcast ("OnDisconnectedFromPhoton");
	}

	static void Close ()
	{
		link?.tcp.Close ();
		link = null;
		connected = false;
		roomList = new RoomInfo[0];
		Left ();
	}

	static void Handle (byte[] data)
	{
		BinaryReader r = new BinaryReader (new MemoryStream (data));
		byte op = r.ReadByte ();
		if (op == Connected) {
			refused = false;
			connected = true;
			Network.Broadcast ("OnConnectedToMaster");
		} else if (op == RoomList) {
			roomList = new RoomInfo[r.ReadInt32 ()];
			for (int i = 0; i < roomList.Length; i++) roomList [i] = new RoomInfo { name = r.ReadString (), playerCount = r.ReadInt32 (), maxPlayers = r.ReadByte () };
		} else if (op == Joined) {
			bool created = r.ReadBoolean ();
			current = new Room { name = r.ReadString (), maxPlayers = r.ReadByte () };
			player = new PhotonPlayer (r.ReadInt32 ());
			current.masterId = r.ReadInt32 ();
			for (int n = r.ReadInt32 (); n > 0; n--) {
				int actor = r.ReadInt32 ();
				current.players.Add (actor == player.ID ? player : new PhotonPlayer (actor));
			}
			current.playerCount = current.players.Count;
			nextViewNumber = 1;
			if (created) Network.Broadcast ("OnCreatedRoom");
			Network.Broadcast ("OnJoinedRoom");
		} else if (op == Failed) {
			byte what = r.ReadByte ();
			short code = r.ReadInt16 ();
			Host.Log ("PUN: " + (what == CreateOp ? "CreateRoom" : "JoinRoom") + " failed (" + code + "): " + r.ReadString ());
		} else if (!inRoom) {
			return;
		} else if (op == PlayerJoined) {
			current.players.Add (new PhotonPlayer (r.ReadInt32 ()));
			current.playerCount = current.players.Count;
		} else if (op == PlayerLeft) {
			PhotonPlayer gone = current.Find (r.ReadInt32 ());
			int master = r.ReadInt32 ();
			current.players.Remove (gone);
			current.playerCount = current.players.Count;
			if (master != current.masterId) {
				current.masterId = master;
				Network.Broadcast ("OnMasterClientSwitched", current.Find (master));
			}
			if (gone != null) Network.Broadcast ("OnPhotonPlayerDisconnected", gone);
		} else if (op == Kicked) {
			Left ();
			Network.Broadcast ("OnLeftRoom");
		} else if (op == EventOp) {
			r.ReadInt32 ();
			byte kind = r.ReadByte ();
			object[] values = NetworkWire.ReadArgs (r);
			if (kind == RpcEvent) {
				object[] args = new object[values.Length - 2];
				Array.Copy (values, 2, args, 0, args.Length);
				RunRPC ((int)values [0], (string)values [1], args);
			} else if (kind == MakeEvent) {
				Make ((string)values [0], (Vector3)values [1], (Quaternion)values [2], (int)values [3]);
			} else if (kind == StateEvent) {
				PhotonView view = PhotonView.Find ((int)values [0]);
				if (view != null) Serialize (view, new PhotonStream (new List<object> (values).GetRange (1, values.Length - 1)));
			}
		}
	}

	static bool Serialize (PhotonView view, PhotonStream stream)
	{
		Component target = view.observed;
		MethodInfo m = target == null || target.destroyed ? null : target.GetType ().GetMethod ("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m != null) Host.Invoke (target, m, new object[] { stream, new PhotonMessageInfo () });
		return m != null;
	}

	// The observed views this player owns send their script's state to the others.
	static void SendStates ()
	{
		foreach (GameObject go in GameObject.all.ToArray ()) {
			if (!go.activeInHierarchy) continue;
			foreach (Component c in go.components.ToArray ()) {
				if (!(c is PhotonView v) || v.destroyed || !v.isMine) continue;
				PhotonStream stream = new PhotonStream (null);
				stream.values.Add (v.viewID);
				if (Serialize (v, stream) && stream.values.Count > 1) SendEvent (StateEvent, stream.values.ToArray (), false, false);
			}
		}
	}
}
