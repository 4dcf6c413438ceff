// Stand-in for the Photon PUN classic client (PhotonNetwork, PhotonView, PhotonPlayer, rooms, PhotonStream, PunRPC,
// Photon.MonoBehaviour; the vendor library and its cloud are not available here). It talks to the stand-in Photon
// server (stubs/PhotonServer) over TCP (PhotonWire.cs); what comes in is handled on the frame loop (Host.Pump).
// Calls run the [PunRPC] methods of that name on the object with the same view ID; the callbacks go to every
// script of every active object, as PUN sends them. View IDs are actor number * 1000 + n, as in PUN; scene views
// (below 1000) belong to the master client.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets { All = 0, Others = 1, MasterClient = 2, AllBuffered = 3 }
public enum CloudRegionCode { eu = 0, us = 1, asia = 2, jp = 3, au = 5, sa = 7 }

[AttributeUsage (AttributeTargets.Method)] public sealed class PunRPC : Attribute { }

// A player in the room: the actor number the server gave it (-1 outside a room).
public class PhotonPlayer
{
	public readonly int ID;
	internal PhotonPlayer (int id) { ID = id; }
	public override string ToString () { return "#" + ID; }
}

// A room as the lobby lists it.
public class RoomInfo
{
	public string name { get; internal set; }
	public byte maxPlayers { get; internal set; }
	public int playerCount { get; internal set; }
}

// The room this client is in.
public class Room : RoomInfo
{
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer> ();
	internal int masterId;
	internal PhotonPlayer Find (int actor) { return players.Find (p => p.ID == actor); }
}

// The connection settings (PUN keeps them in a PhotonServerSettings asset); the region picks the lobby.
public class ServerSettings { public CloudRegionCode PreferredRegion = CloudRegionCode.eu; }

public class RoomOptions { public byte maxPlayers; }

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby ();
}

public struct PhotonMessageInfo { }

// The values of an observed view, written in order by its owner and read in the same order by the others.
public class PhotonStream
{
	internal readonly List<object> values;
	int next;
	internal PhotonStream (List<object> read) { values = read ?? new List<object> (); isWriting = read == null; }
	public bool isWriting { get; }
	public void SendNext (object value) { values.Add (value); }
	public object ReceiveNext () { return values [next++]; }
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour { }
}

// observed: the script whose OnPhotonSerializeView sends the view's state (set on the prefab, as in the inspector).
public class PhotonView : Photon.MonoBehaviour
{
	public int viewID;
	public int instantiationId;
	public Component observed;

	internal bool isMine { get { return viewID / 1000 == PhotonNetwork.player.ID || (viewID < 1000 && PhotonNetwork.isMasterClient); } }

	public void RPC (string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonNetwork.SendRPC (this, methodName, target, parameters ?? new object[] { null });
	}

	public static PhotonView Find (int viewID)
	{
		foreach (GameObject go in GameObject.all.ToArray ())
			foreach (Component c in go.components)
				if (c is PhotonView v && !v.destroyed && v.viewID == viewID) return v;
		return null;
	}
}

public static partial class PhotonNetwork
{
	static RoomInfo[] roomList = new RoomInfo[0];
	static Room current;
	static bool leaving;
	static int nextViewNumber = 1;

	public static ServerSettings PhotonServerSettings = new ServerSettings ();
	public static bool connected { get; private set; }
	public static PhotonPlayer player { get; private set; } = new PhotonPlayer (-1);
	public static Room room { get { return current; } }
	// While leaving (until OnLeftRoom), room still answers but inRoom is false, as in PUN.
	public static bool inRoom { get { return current != null && !leaving; } }
	public static bool isMasterClient { get { return inRoom && current.masterId == player.ID; } }
	public static bool isNonMasterClientInRoom { get { return inRoom && !isMasterClient; } }
	public static PhotonPlayer[] otherPlayers { get { return current == null ? new PhotonPlayer[0] : current.players.FindAll (p => p != player).ToArray (); } }

	// Connects in the background; OnConnectedToMaster follows when the server has answered.
	public static bool ConnectUsingSettings (string gameVersion)
	{
		if (link != null) return false;
		Dial (gameVersion, PhotonServerSettings.PreferredRegion.ToString ());
		return true;
	}
	public static void Disconnect ()
	{
		if (link == null) return;
		Close ();
		inbox.Enqueue (() => Network.Broadcast ("OnDisconnectedFromPhoton"));
	}
	// The server sends the rooms of this game version and region now and on every change.
	public static bool JoinLobby ()
	{
		if (!connected || inRoom) return false;
		Send (NetworkWire.Frame (JoinLobbyOp));
		return true;
	}
	public static RoomInfo[] GetRoomList () { return (RoomInfo[])roomList.Clone (); }

	// OnCreatedRoom and OnJoinedRoom follow when the server has made the room; a refusal is only logged
	// (the game has no OnPhotonCreateRoomFailed / OnPhotonJoinRoomFailed).
	public static bool CreateRoom (string roomName, RoomOptions options, TypedLobby lobby)
	{
		if (!connected || inRoom) return false;
		Send (NetworkWire.Frame (CreateOp, w => { w.Write (roomName ?? ""); w.Write (options == null ? (byte)0 : options.maxPlayers); }));
		return true;
	}
	public static bool JoinRoom (string roomName)
	{
		if (!connected || inRoom) return false;
		Send (NetworkWire.Frame (JoinOp, w => w.Write (roomName ?? "")));
		return true;
	}
	public static bool LeaveRoom ()
	{
		if (!inRoom) return false;
		Send (NetworkWire.Frame (LeaveOp));
		leaving = true;
		inbox.Enqueue (() => {
			Left ();
			Network.Broadcast ("OnLeftRoom");
		});
		return true;
	}
	static void Left ()
	{
		current = null;
		leaving = false;
		player = new PhotonPlayer (-1);
	}
	// The master client sends a player out of the room.
	public static bool CloseConnection (PhotonPlayer kickPlayer)
	{
		if (!isMasterClient || kickPlayer == null || kickPlayer == player) return false;
		Send (NetworkWire.Frame (KickOp, w => w.Write (kickPlayer.ID)));
		return true;
	}

	// Runs here at once when the targets name this player; the others get it through the server.
	internal static void SendRPC (PhotonView view, string name, PhotonTargets target, object[] args)
	{
		if (!inRoom) {
			Host.Log ("PUN RPC " + name + ": not in a room");
			return;
		}
		object[] call = new object[args.Length + 2];
		call [0] = view.viewID;
		call [1] = name;
		args.CopyTo (call, 2);
		bool here = target == PhotonTargets.All || target == PhotonTargets.AllBuffered || (target == PhotonTargets.MasterClient && isMasterClient);
		try {
			if (!here || target != PhotonTargets.MasterClient)
				SendEvent (RpcEvent, call, target == PhotonTargets.MasterClient, target == PhotonTargets.AllBuffered);
		} catch (ArgumentException e) {
			Host.Log ("PUN RPC " + name + ": " + e.Message);
			return;
		}
		if (here) RunRPC (view.viewID, name, args);
	}

	// The [PunRPC] methods of that name on the scripts of the view's object.
	static void RunRPC (int viewID, string name, object[] args)
	{
		PhotonView view = PhotonView.Find (viewID);
		if (view == null) {
			Host.Log ("PUN RPC " + name + ": no view " + viewID);
			return;
		}
		bool ran = false;
		foreach (Component c in view.gameObject.components.ToArray ()) {
			if (!(c is UnityEngine.MonoBehaviour) || c.destroyed) continue;
			for (Type t = c.GetType (); t != null && t != typeof (UnityEngine.MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || !m.IsDefined (typeof (PunRPC), false)) continue;
					ParameterInfo[] ps = m.GetParameters ();
					if (ps.Length != args.Length) continue;
					object[] call = new object[ps.Length];
					for (int i = 0; i < args.Length; i++) call [i] = args [i] ?? (ps [i].ParameterType.IsValueType ? Activator.CreateInstance (ps [i].ParameterType) : null);
					Host.Invoke (c, m, call);
					ran = true;
				}
		}
		if (!ran) Host.Log ("PUN RPC " + name + ": no [PunRPC] method on " + view.gameObject.name);
	}

	// Makes the prefab of that name (from Resources, as PUN does) here and, through the server, on the others
	// and on the players who join later, with this player's next view IDs.
	public static GameObject Instantiate (string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		if (!inRoom) {
			Host.Log ("PhotonNetwork.Instantiate " + prefabName + ": not in a room");
			return null;
		}
		int first = player.ID * 1000 + nextViewNumber;
		GameObject go = Make (prefabName, position, rotation, first);
		if (go == null) return null;
		nextViewNumber += Math.Max (1, go.GetComponentsInChildren<PhotonView> (true).Length);
		SendEvent (MakeEvent, new object[] { prefabName, position, rotation, first }, false, true);
		return go;
	}

	static GameObject Make (string prefabName, Vector3 position, Quaternion rotation, int first)
	{
		GameObject prefab = Resources.Load<GameObject> (prefabName);
		if (prefab == null) {
			Host.Log ("PhotonNetwork.Instantiate: no prefab " + prefabName + " in Resources");
			return null;
		}
		GameObject go = (GameObject)UnityEngine.Object.Instantiate (prefab, position, rotation);
		int n = 0;
		foreach (PhotonView v in go.GetComponentsInChildren<PhotonView> (true)) {
			v.viewID = first + n++;
			v.instantiationId = first;
		}
		return go;
	}
}
