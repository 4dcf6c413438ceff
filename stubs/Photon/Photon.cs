// Stand-in for the Photon PUN classic client (PhotonNetwork, PhotonView, PhotonPlayer, rooms, PhotonStream, PunRPC,
// Photon.MonoBehaviour; the vendor library and its cloud are not available here). For now the lobby and rooms
// live in this process: the local player creates and joins rooms, and calls reach the local player when the
// targets name it. The callbacks are sent, on the next frame, to every script of every active object, as PUN does.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered }
public enum CloudRegionCode { eu = 0, us = 1, asia = 2, jp = 3, none = 4, au = 5, usw = 6, sa = 7, cae = 8, kr = 9, @in = 10 }
public enum ViewSynchronization { Off, ReliableDeltaCompressed, Unreliable, UnreliableOnChange }

[AttributeUsage (AttributeTargets.Method)] public sealed class PunRPC : Attribute { }

public class PhotonPlayer
{
	public readonly int ID;
	public string name = string.Empty;
	public PhotonPlayer (int id) { ID = id; }
	public override string ToString () { return "#" + ID; }
}

public class RoomInfo
{
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer> ();
	internal int masterId;
	public string name { get; internal set; }
	public byte maxPlayers { get; internal set; }
	public int playerCount { get { return players.Count; } }
}
public class Room : RoomInfo { }

// The connection settings (PUN keeps them in a PhotonServerSettings asset).
public class ServerSettings { public CloudRegionCode PreferredRegion = CloudRegionCode.eu; }

public class RoomOptions { public byte maxPlayers; }

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby ();
}

public struct PhotonMessageInfo
{
	internal PhotonPlayer from;
	internal double time;
	internal PhotonView view;
	public PhotonPlayer sender { get { return from; } }
	public double timestamp { get { return time; } }
	public PhotonView photonView { get { return view; } }
}

// The values of an observed view, written in order by its owner and read in the same order by the others.
public class PhotonStream
{
	internal readonly List<object> values = new List<object> ();
	int next;
	readonly bool writing;
	internal PhotonStream (bool write) { writing = write; }
	public bool isWriting { get { return writing; } }
	public bool isReading { get { return !writing; } }
	public void SendNext (object value) { values.Add (value); }
	public object ReceiveNext () { return values [next++]; }
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView> (); } }
	}
}

public class PhotonView : Photon.MonoBehaviour
{
	public int viewID;
	public int instantiationId;
	public Component observed;
	public ViewSynchronization synchronization = ViewSynchronization.ReliableDeltaCompressed;

	public void RPC (string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonNetwork.SendRPC (this, methodName, target, parameters ?? new object[] { null });
	}

	public static PhotonView Find (int viewID)
	{
		foreach (PhotonView v in UnityEngine.Object.FindObjectsOfType<PhotonView> ()) if (v.viewID == viewID) return v;
		return null;
	}
}

public static class PhotonNetwork
{
	static readonly List<RoomInfo> rooms = new List<RoomInfo> ();
	static readonly Queue<(string message, object arg)> callbacks = new Queue<(string, object)> ();
	static Room current;
	static int nextViewNumber = 1;

	public static ServerSettings PhotonServerSettings = new ServerSettings ();
	public static bool connected { get; private set; }
	public static PhotonPlayer player { get; private set; } = new PhotonPlayer (1);
	public static Room room { get { return current; } }
	public static bool inRoom { get { return current != null; } }
	public static bool isMasterClient { get { return current != null && current.masterId == player.ID; } }
	public static bool isNonMasterClientInRoom { get { return current != null && !isMasterClient; } }
	public static PhotonPlayer[] otherPlayers { get { return current == null ? new PhotonPlayer[0] : current.players.FindAll (p => p.ID != player.ID).ToArray (); } }

	static PhotonNetwork () { Host.Pump += RunCallbacks; }

	static void Callback (string message, object arg = null) { callbacks.Enqueue ((message, arg)); }
	static void RunCallbacks ()
	{
		while (callbacks.Count > 0) {
			var c = callbacks.Dequeue ();
			Network.Broadcast (c.message, c.arg);
		}
	}

	// The game version keeps games of different versions apart; the lobby is joined at once (autoJoinLobby).
	public static bool ConnectUsingSettings (string gameVersion)
	{
		if (connected) return false;
		connected = true;
		Callback ("OnJoinedLobby");
		return true;
	}
	public static void Disconnect ()
	{
		if (!connected) return;
		if (current != null) Leave ();
		connected = false;
		Callback ("OnDisconnectedFromPhoton");
	}
	public static bool JoinLobby (TypedLobby lobby = null)
	{
		if (!connected || current != null) return false;
		Callback ("OnJoinedLobby");
		return true;
	}
	public static RoomInfo[] GetRoomList () { return rooms.ToArray (); }

	public static bool CreateRoom (string roomName, RoomOptions options, TypedLobby lobby)
	{
		if (!connected || current != null) return false;
		if (rooms.Exists (r => r.name == roomName)) {
			Callback ("OnPhotonCreateRoomFailed");
			return false;
		}
		current = new Room { name = roomName, maxPlayers = options == null ? (byte)0 : options.maxPlayers, masterId = player.ID };
		current.players.Add (player);
		rooms.Add (current);
		Callback ("OnCreatedRoom");
		Callback ("OnJoinedRoom");
		return true;
	}
	public static bool JoinRoom (string roomName)
	{
		if (!connected || current != null) return false;
		RoomInfo found = rooms.Find (r => r.name == roomName);
		if (found == null || (found.maxPlayers > 0 && found.playerCount >= found.maxPlayers)) {
			Callback ("OnPhotonJoinRoomFailed");
			return false;
		}
		current = (Room)found;
		current.players.Add (player);
		Callback ("OnJoinedRoom");
		return true;
	}
	public static bool LeaveRoom ()
	{
		if (current == null) return false;
		Leave ();
		Callback ("OnLeftRoom");
		return true;
	}
	static void Leave ()
	{
		current.players.Remove (player);
		if (current.playerCount == 0) rooms.Remove (current);
		current = null;
	}
	// The master client sends a player out of the room.
	public static bool CloseConnection (PhotonPlayer kickPlayer)
	{
		if (!isMasterClient || kickPlayer == null || kickPlayer.ID == player.ID) return false;
		return current.players.Remove (kickPlayer);
	}

	static bool Reaches (PhotonTargets target, PhotonPlayer to)
	{
		bool self = to.ID == player.ID;
		switch (target) {
		case PhotonTargets.All: case PhotonTargets.AllBuffered: return true;
		case PhotonTargets.Others: case PhotonTargets.OthersBuffered: return !self;
		default: return current != null && current.masterId == to.ID;
		}
	}

	internal static void SendRPC (PhotonView view, string name, PhotonTargets target, object[] args)
	{
		if (Reaches (target, player)) RunRPC (view.viewID, name, args, player);
	}

	// Runs the call here: the [PunRPC] methods of that name on the scripts of the view's object.
	internal static void RunRPC (int viewID, string name, object[] args, PhotonPlayer sender)
	{
		PhotonView view = PhotonView.Find (viewID);
		if (view == null) {
			Host.Log ("PUN RPC " + name + ": no view " + viewID);
			return;
		}
		PhotonMessageInfo info = new PhotonMessageInfo { from = sender, time = Time.realtimeSinceStartup, view = view };
		foreach (UnityEngine.MonoBehaviour mb in view.GetComponents<UnityEngine.MonoBehaviour> ())
			for (Type t = mb.GetType (); t != null && t != typeof (UnityEngine.MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || !m.IsDefined (typeof (PunRPC), false)) continue;
					ParameterInfo[] ps = m.GetParameters ();
					bool withInfo = ps.Length == args.Length + 1 && ps [ps.Length - 1].ParameterType == typeof (PhotonMessageInfo);
					if (ps.Length != args.Length && !withInfo) continue;
					object[] call = new object[ps.Length];
					for (int i = 0; i < args.Length; i++) call [i] = args [i] ?? (ps [i].ParameterType.IsValueType ? Activator.CreateInstance (ps [i].ParameterType) : null);
					if (withInfo) call [args.Length] = info;
					Host.Invoke (mb, m, call);
				}
	}

	// Makes the prefab of that name (from Resources, as PUN does) with this player's next view IDs.
	public static GameObject Instantiate (string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		if (current == null) return null;
		GameObject prefab = Resources.Load<GameObject> (prefabName);
		if (prefab == null) {
			Host.Log ("PhotonNetwork.Instantiate: no prefab " + prefabName + " in Resources");
			return null;
		}
		GameObject go = (GameObject)UnityEngine.Object.Instantiate (prefab, position, rotation);
		int first = player.ID * 1000 + nextViewNumber;
		foreach (PhotonView v in go.GetComponentsInChildren<PhotonView> (true)) {
			v.viewID = player.ID * 1000 + nextViewNumber++;
			v.instantiationId = first;
		}
		return go;
	}
}
