// Builds, in code, the scenes that Application.LoadLevel names: the objects, the scripts on them and the
// values their inspector fields would hold. Art is a blank placeholder (Inspector.Fill).
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	public const string Splash = "Splash";

	/// <summary>Sets up the project's layers and the scene loader, and asks for the first scene.</summary>
	public static void Start ()
	{
		string[] layers = { "MCG-Character", "MCG-Select", "MCG-House", "MCG-Terrain", "MCG-Item", "MCG-Tree", "MCG-TreeLight", "MCG-Button" };
		for (int i = 0; i < layers.Length; i++) LayerMask.SetLayerName (8 + i, layers [i]);
		Host.SceneBuilder = Build;
		Application.LoadLevel (Splash);
	}

	// Each scene has its builder, a method named "Build" and the scene's name (in the Scenes*.cs files).
	static void Build (string name)
	{
		MethodInfo builder = typeof (Scenes).GetMethod ("Build" + name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
		if (builder != null) builder.Invoke (null, null);
		else Console.Error.WriteLine ("scene not built here: " + name);
	}

	// An inactive object, so that its scripts get their fields before Awake (Wake turns it on).
	static GameObject Object (string name, Vector3 position)
	{
		GameObject go = new GameObject (name);
		go.SetActive (false);
		go.transform.position = position;
		return go;
	}

	static T Add<T> (GameObject go) where T : Component { return Inspector.Fill (go.AddComponent<T> ()); }

	static GameObject MainCamera (Vector3 position, Vector3 euler)
	{
		GameObject cam = Object ("Main Camera", position);
		cam.tag = "MainCamera";
		cam.transform.eulerAngles = euler;
		cam.AddComponent<Camera> ();
		return cam;
	}

	// The splash: the trademark, and the scripts that put the saved settings and shared assets into Modules
	// before the menu reads them.
	static void BuildSplash ()
	{
		GameObject cam = MainCamera (Vector3.zero, Vector3.zero);
		Add<TrademarkPlay> (cam).location = new Rect (0f, 0f, 800f, 480f);
		LoadDataSetting sync = Add<LoadDataSetting> (cam);
		sync.unityHeroSysn = SyncPrefab<UpdateStateUnity> ("UnityHeroSysn", false);
		sync.unityBulletSysn = SyncPrefab<UpdateBulletUnity> ("UnityBulletSysn", false);
		sync.photonHeroSysn = SyncPrefab<UpdateStatePhoton> ("PhotonHeroSysn", true);
		sync.photonBulletSysn = SyncPrefab<UpdateBulletPhoton> ("PhotonBulletSysn", true);
		InputDataModules data = Add<InputDataModules> (cam);
		data.shaderNormal = Shader.Find ("Diffuse");
		data.shaderInvisible = Shader.Find ("Transparent/Diffuse");
		BuildAds (cam);
		cam.SetActive (true);
	}

	static ChaConstruction AddCatalogue (GameObject go)
	{
		ChaConstruction cc = go.AddComponent<ChaConstruction> ();
		cc.bodyEquip = PlainData.List ("Catalogue.json", "bodyEquip");
		cc.weaponEquip = PlainData.List ("Catalogue.json", "weaponEquip");
		cc.itemEquip = PlainData.List ("Catalogue.json", "itemEquip");
		cc.horseEquip = PlainData.List ("Catalogue.json", "horseEquip");
		cc.skillEquip = PlainData.List ("Catalogue.json", "skillEquip");
		cc.bulletDefault = PlainData.Prefab ("Catalogue.json", "BulletDefault");
		cc.avatarHide = PlainData.Prefab ("Catalogue.json", "AvatarHide");
		cc.colliderAttack = LayerMask.GetMask ("MCG-Character", "MCG-House");
		return Inspector.Fill (cc);
	}

	// The menu: PageMenu on the main camera with the catalogue and the message box, and the five 3D entries.
	static void BuildMenu ()
	{
		GameObject cam = MainCamera (new Vector3 (0f, 1f, -8f), Vector3.zero);
		AddCatalogue (cam);
		Add<MessageBox> (cam);
		PageMenu menu = Add<PageMenu> (cam);
		menu.myConnect = Add<DBConnection> (cam);
		menu.layerButton = LayerMask.GetMask ("MCG-Button");
		GameObject light = Object ("Light", new Vector3 (0f, 5f, -5f));
		menu.lightSetting = light.AddComponent<Light> ();
		menu.lightOrigin = 1f;
		BuildMenuPrompts (cam);
		string[] entries = { "BtnCreateGame", "BtnHeroConstruction", "BtnOption", "BtnInformation", "BtnQuit" };
		for (int i = 0; i < entries.Length; i++) {
			GameObject entry = Object (entries [i], new Vector3 (-3.2f, 3.2f - i * 1.1f, 0f));
			entry.layer = LayerMask.NameToLayer ("MCG-Button");
			entry.AddComponent<BoxCollider> ().size = new Vector3 (2.4f, 0.8f, 0.2f);
			entry.AddComponent<Animator> ();
			GameObject label = Object ("Text", entry.transform.position);
			label.transform.SetParent (entry.transform);
			TextMesh text = label.AddComponent<TextMesh> ();
			text.color = new Color (1f, 1f, 1f, 0.6f);	// a click makes it opaque; RestoreColor fades it back
			label.AddComponent<RestoreColor> ();
			label.SetActive (true);
			entry.SetActive (true);
			typeof (PageMenu).GetField ("text" + entries [i].Substring (3)).SetValue (menu, text);
		}
		light.SetActive (true);
		cam.SetActive (true);
	}
}
