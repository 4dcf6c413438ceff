// Stand-in for Photon's cloud server (the vendor's cloud is not available here): the lobby and rooms that the
// Photon PUN client stand-in (stubs/Photon) talks to over TCP. Setting: --server host:port, else the env var
// PHOTON_SERVER, else loopback port 5055. Each message is a frame [int32 length][op byte][fields] written with
// BinaryWriter. Rooms are kept apart by game version and region; the first player in a room is its master
// client, and when the master leaves, the player with the lowest actor number left. Events (RPCs,
// instantiations, view states) are passed on as they are to the others or to the master client; the buffered
// ones are kept for the players who join later and dropped when their sender leaves.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

static class PhotonServer
{
	// Client to server: Hello (version, region), JoinLobby, Create (name, max players), Join (name), Leave,
	// Kick (actor), Event (to: 0 the others, 1 the master client; buffered; the event's bytes).
	const byte Hello = 1, JoinLobby = 2, Create = 3, Join = 4, Leave = 5, Kick = 6, Event = 7;
	// Server to client: Connected, RoomList (n × name, players, max), Joined (created, name, max, actor, master,
	// n × actor), Failed (op, code, message), PlayerJoined (actor), PlayerLeft (actor, master),
	// Event (sender, the event's bytes), Kicked.
	const byte Connected = 1, RoomList = 2, Joined = 3, Failed = 4, PlayerJoined = 5, PlayerLeft = 6, Kicked = 8;

	sealed class Peer
	{
		public TcpClient tcp;
		public string key;
		public bool inLobby;
		public Room room;
		public int actor;
	}

	sealed class Room
	{
		public string key, name;
		public byte max;
		public int master, nextActor = 1;
		public readonly List<Peer> players = new List<Peer> ();
		public readonly List<(int actor, byte[] frame)> buffered = new List<(int, byte[])> ();
	}

	static readonly object gate = new object ();
	static readonly List<Peer> peers = new List<Peer> ();
	static readonly List<Room> rooms = new List<Room> ();

	static void Main (string[] args)
	{
		int i = Array.IndexOf (args, "--server");
		string setting = i >= 0 && i + 1 < args.Length ? args [i + 1] : Environment.GetEnvironmentVariable ("PHOTON_SERVER");
		if (string.IsNullOrEmpty (setting)) setting = IPAddress.Loopback + ":5055";
		int colon = setting.LastIndexOf (':');
		TcpListener listener = new TcpListener (IPAddress.Parse (setting.Substring (0, colon)), int.Parse (setting.Substring (colon + 1)));
		listener.Start ();
		Console.WriteLine ("Photon server stand-in listening on " + listener.LocalEndpoint);
		while (true) {
			Peer p = new Peer { tcp = listener.AcceptTcpClient () };
			p.tcp.NoDelay = true;
			lock (gate) peers.Add (p);
			new Thread (() => Read (p)) { IsBackground = true }.Start ();
		}
	}

	static void Read (Peer p)
	{
		try {
			BinaryReader r = new BinaryReader (p.tcp.GetStream ());
			while (true) {
				byte[] data = r.ReadBytes (r.ReadInt32 ());
				lock (gate) Handle (p, data);
			}
		} catch (Exception) { }
		lock (gate) {
			LeaveRoom (p);
			peers.Remove (p);
		}
		p.tcp.Close ();
	}

	static byte[] Frame (byte op, Action<BinaryWriter> body = null)
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter w = new BinaryWriter (ms);
		w.Write (0);
		w.Write (op);
		body?.Invoke (w);
		w.Flush ();
		byte[] data = ms.ToArray ();
		BitConverter.GetBytes (data.Length - 4).CopyTo (data, 0);
		return data;
	}

	static void Send (Peer to, byte[] frame)
	{
		try {
			to.tcp.GetStream ().Write (frame, 0, frame.Length);
		} catch (Exception) {
			to.tcp.Close ();
		}
	}

	static void Handle (Peer p, byte[] data)
	{
		BinaryReader r = new BinaryReader (new MemoryStream (data));
		byte op = r.ReadByte ();
		if (op == Hello) {
			p.key = r.ReadString () + "/" + r.ReadString ();
			Send (p, Frame (Connected));
		} else if (p.key == null) {
			return;
		} else if (op == JoinLobby) {
			p.inLobby = true;
			Send (p, ListOf (p.key));
		} else if (op == Create || op == Join) {
			string name = r.ReadString ();
			Room room = rooms.Find (x => x.key == p.key && x.name == name);
			if (p.room != null) return;
			if (op == Create && room != null) Fail (p, op, 32766, "A game with the name " + name + " exists already");
			else if (op == Join && room == null) Fail (p, op, 32758, "Game " + name + " does not exist");
			else if (op == Join && room.max > 0 && room.players.Count >= room.max) Fail (p, op, 32765, "Game " + name + " is full");
			else {
				if (room == null) rooms.Add (room = new Room { key = p.key, name = name, max = r.ReadByte () });
				Enter (p, room, op == Create);
			}
		} else if (op == Leave) {
			LeaveRoom (p);
		} else if (op == Kick) {
			int actor = r.ReadInt32 ();
			Peer target = p.room?.players.Find (x => x.actor == actor);
			if (target == null || target == p || p.room.master != p.actor) return;
			LeaveRoom (target);
			Send (target, Frame (Kicked));
		} else if (op == Event && p.room != null) {
			bool toMaster = r.ReadByte () == 1, keep = r.ReadBoolean ();
			byte[] frame = Frame (Event, w => { w.Write (p.actor); w.Write (data, 3, data.Length - 3); });
			foreach (Peer q in p.room.players.ToArray ())
				if (q != p && (!toMaster || q.actor == p.room.master)) Send (q, frame);
			if (keep) p.room.buffered.Add ((p.actor, frame));
		}
	}

	static void Fail (Peer p, byte op, short code, string message)
	{
		Console.WriteLine (message);
		Send (p, Frame (Failed, w => { w.Write (op); w.Write (code); w.Write (message); }));
	}

	static void Enter (Peer p, Room room, bool created)
	{
		p.room = room;
		p.inLobby = false;
		p.actor = room.nextActor++;
		if (room.players.Count == 0) room.master = p.actor;
		foreach (Peer q in room.players) Send (q, Frame (PlayerJoined, w => w.Write (p.actor)));
		room.players.Add (p);
		Send (p, Frame (Joined, w => {
			w.Write (created);
			w.Write (room.name);
			w.Write (room.max);
			w.Write (p.actor);
			w.Write (room.master);
			w.Write (room.players.Count);
			foreach (Peer q in room.players) w.Write (q.actor);
		}));
		foreach (var b in room.buffered) Send (p, b.frame);
		Console.WriteLine ("Room " + room.key + "/" + room.name + ": actor " + p.actor + (created ? " created it" : " joined"));
		ListChanged (room.key);
	}

	static void LeaveRoom (Peer p)
	{
		Room room = p.room;
		if (room == null) return;
		room.players.Remove (p);
		p.room = null;
		room.buffered.RemoveAll (b => b.actor == p.actor);
		Console.WriteLine ("Room " + room.key + "/" + room.name + ": actor " + p.actor + " left");
		if (room.players.Count == 0) rooms.Remove (room);
		else {
			if (room.master == p.actor) room.master = room.players.Min (q => q.actor);
			foreach (Peer q in room.players.ToArray ()) Send (q, Frame (PlayerLeft, w => { w.Write (p.actor); w.Write (room.master); }));
		}
		ListChanged (room.key);
	}

	static byte[] ListOf (string key)
	{
		List<Room> list = rooms.FindAll (x => x.key == key);
		return Frame (RoomList, w => {
			w.Write (list.Count);
			foreach (Room x in list) { w.Write (x.name); w.Write (x.players.Count); w.Write (x.max); }
		});
	}

	static void ListChanged (string key)
	{
		byte[] frame = ListOf (key);
		foreach (Peer q in peers.ToArray ()) if (q.inLobby && q.key == key) Send (q, frame);
	}
}
