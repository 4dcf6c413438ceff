// Stand-in for the transport of Unity's legacy networking (the engine is not available here).
namespace UnityEngine
{
	internal static class NetworkWire
	{
		internal static string Address = "127.0.0.1";
		internal static void SendInstantiate (string prefab, Vector3 position, Quaternion rotation, NetworkViewID first) { }
	}

	public static partial class Network
	{
		public static NetworkConnectionError InitializeServer (int connections, int listenPort, bool useNat)
		{
			state = NetworkPeerType.Server;
			me = new NetworkPlayer (0, NetworkWire.Address, listenPort);
			Broadcast ("OnServerInitialized");
			return NetworkConnectionError.NoError;
		}
		public static NetworkConnectionError Connect (string ip, int remotePort)
		{
			Broadcast ("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
			return NetworkConnectionError.NoError;
		}
		public static void Disconnect ()
		{
			if (state == NetworkPeerType.Disconnected) return;
			state = NetworkPeerType.Disconnected;
			Broadcast ("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}
		internal static void SendRPC (NetworkView view, string name, RPCMode mode, object[] args)
		{
			if (mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && state != NetworkPeerType.Client))
				RunRPC (view.viewID, name, args, me);
		}
	}
}
