// The SettingMap scene (the lobby): PageSettingMap on the main camera with the message box, and the
// NetworkManager object (kept across scenes) with its ChatManager (closed) and the NetworkView they and
// SynchronousData send through. Rects are in the 800x480 design space. The sync prefabs the match makes with
// PhotonNetwork.Instantiate and Network.Instantiate (by name, from Resources).
using UnityEngine;

public static partial class Scenes
{
	static void BuildSettingMap ()
	{
		GameObject cam = MainCamera (new Vector3 (0f, 1f, -8f), Vector3.zero);
		MessageBox box = Add<MessageBox> (cam);
		PageSettingMap page = Add<PageSettingMap> (cam);

		GameObject go = Object ("NetworkManager", Vector3.zero);
		go.AddComponent<NetworkView> ();
		NetworkManager net = Add<NetworkManager> (go);
		net.location = new Rect (40f, 40f, 720f, 400f);
		net.border = new Rect (10f, 10f, 10f, 10f);
		net.locaTileNetwork = new Rect (0f, 0f, 350f, 40f);
		net.locaNetwork = new Rect (0f, 40f, 350f, 200f);
		net.locaNetworkNote = new Rect (0f, 250f, 350f, 150f);
		net.locaTileListHost = new Rect (370f, 0f, 350f, 40f);
		net.locaListHost = new Rect (370f, 40f, 350f, 360f);
		net.locaTileSetTeam = new Rect (0f, 0f, 720f, 40f);
		net.locaSetTeam = new Rect (0f, 40f, 720f, 260f);
		net.locaSetting = new Rect (0f, 310f, 720f, 40f);
		net.locaCustomTeam = new Rect (0f, 355f, 720f, 40f);
		net.sizeButton = new Vector2 (90f, 30f);
		net.maxWidthLabel = 130f;
		net.maxPlayerFixed = 10;
		net.messageBox = box;
		net.mainMenuPage = cam;
		net.nameScenesGame = "MapDota";
		net.nameFunNext = "ClickNext";
		net.nameFunBack = "ClickBack";
		// The bots' gear: the default with four skills, build i wearing skills 4i to 4i+3, so the sixteen are all worn.
		for (int i = 0; i < Modules.listStepItemUp.Count; i++) {
			string[] gear = Modules.GetStringItemEquip (",").Split (',');
			for (int k = 0; k < 4; k++) gear [6 + k] = "S" + (4 * i + k).ToString ("000");
			net.itemsAndItemUp.Add (new ItemsAndItemUpAI (string.Join (",", gear), i));
		}

		ChatManager chat = Add<ChatManager> (go);
		chat.enabled = false;
		chat.guiDepth = 0;
		chat.location = new Rect (200f, 120f, 400f, 240f);
		chat.padding = new Rect (5f, 5f, 5f, 5f);
		chat.autoArrange = true;
		chat.locaButtonSendAll = new Rect (0f, 0f, 80f, 30f);
		chat.locaButtonSendTeam = new Rect (0f, 0f, 80f, 30f);
		page.networkManager = go.transform;

		go.SetActive (true);
		cam.SetActive (true);
	}

	// A sync prefab: the script T and a view observing it (a PhotonView online, a NetworkView on the LAN, where
	// Network.Instantiate sends the prefab's name), in Resources under its name (made once).
	static GameObject SyncPrefab<T> (string name, bool photon) where T : Component
	{
		GameObject go = Resources.Load<GameObject> (name);
		if (go != null) return go;
		go = new GameObject (name);
		Host.Prefab (go);
		T script = Add<T> (go);
		if (photon) go.AddComponent<PhotonView> ().observed = script;
		else go.AddComponent<NetworkView> ().observed = script;
		Resources.Register (name, go);
		return go;
	}
}
