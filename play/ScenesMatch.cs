// The match scene "MapDota": PageMapDota and a joystick on the main camera with what PageMapDota fetches (the
// ground, the lanes' routes, each team's towers, creep houses, main house and shop, the spawn points, the prefabs
// of src/Data/Match.json, the containers and the canvas of title bars and messages). Art is blank.
// The map is 75 x 75 around the origin: team 1 ("Human") at the south-west corner, team 2 ("Death") at the
// north-east; the mid lane runs along the diagonal, top by the west and north edges, bottom by the south and
// east edges. Team 2's buildings mirror team 1's through the origin.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	const string Match = "Match.json";
	static readonly string[] Lanes = { "M", "T", "B" };

	// A lane's points from team 1's end to team 2's (x, z pairs).
	static readonly float[][] LanePoints = {
		new float[] { -25, -25, -17, -17, -9, -9, 0, 0, 9, 9, 17, 17, 25, 25 },
		new float[] { -31, -24, -31, -8, -31, 8, -31, 31, -8, 31, 8, 31, 24, 31 },
		new float[] { -24, -31, -8, -31, 8, -31, 31, -31, 31, -8, 31, 8, 31, 24 },
	};
	// Per lane, for team 1: the tower, creep houses A and B (team 2's are these times -1).
	static readonly Vector3[] TowerAt = { new Vector3 (-12f, 0f, -12f), new Vector3 (-31f, 0f, -2f), new Vector3 (-2f, 0f, -31f) };
	static readonly Vector3[] HouseAAt = { new Vector3 (-21f, 0f, -19f), new Vector3 (-29f, 0f, -20f), new Vector3 (-20f, 0f, -29f) };
	static readonly Vector3[] HouseBAt = { new Vector3 (-19f, 0f, -21f), new Vector3 (-33f, 0f, -20f), new Vector3 (-20f, 0f, -33f) };

	static void BuildMapDota ()
	{
		GameObject cam = MainCamera (new Vector3 (-30f, 14f, -40f), new Vector3 (50f, 0f, 0f));
		AddCatalogue (cam);
		Add<MessageBox> (cam);
		// The joystick at the bottom left pans the camera it sits on.
		JoystickController joystick = Add<JoystickController> (cam);
		joystick.location = new Rect (20f, 340f, 120f, 120f);
		joystick.sizeThumb = new Vector2 (50f, 50f);
		joystick.radius = 45f;
		joystick.giaSoSpeed = 0.005f;
		PageMapDota page = cam.AddComponent<PageMapDota> ();

		GameObject ground = new GameObject ("Ground");
		ground.layer = LayerMask.NameToLayer ("MCG-Terrain");
		BoxCollider floor = ground.AddComponent<BoxCollider> ();
		floor.size = new Vector3 (80f, 1f, 80f);
		floor.center = new Vector3 (0f, -0.5f, 0f);
		page.mapObject = new GameObject ("Map");
		page.mapObject.AddComponent<MeshRenderer> ().sharedMaterial = (Material)Inspector.Blank (typeof (Material), "Fog");

		Transform units = new GameObject ("Characters").transform;
		page.characterContain = page.tranParent = units;
		page.bulletContain = new GameObject ("Bullets").transform;
		page.itemDropContain = new GameObject ("ItemDrops").transform;
		page.canvasContain = MatchCanvas ();
		page.blackSceneFront = Box ("BlackSceneFront", page.canvasContain.transform, 0f, 0f, 800f, 480f, true);
		Add<RunLoadPlayer> (page.blackSceneFront).textShow = Label (page.blackSceneFront.transform, "", 250f, 220f, 300f, 40f);
		page.backgroundMusic.Add (AudioClip.Create ("Music", 120 * 8000, 1, 8000, false));
		page.mapActive = LayerMask.GetMask ("MCG-Character", "MCG-House", "MCG-Terrain", "MCG-Item");	// taps pass through MCG-Select
		page.mapTerrain = page.groundCollider = LayerMask.GetMask ("MCG-Terrain");
		page.lightSetting = new GameObject ("Light").AddComponent<Light> ();

		page.pointHeroTeam1 = new Vector3 (-33f, 0f, -33f);
		page.pointHeroTeam2 = new Vector3 (33f, 0f, 33f);
		// At each home a fountain healing its own team, and a fire light: one of the map's effects that Reduce Effect turns off.
		ReduceEffectMap mapEffects = page.mapObject.AddComponent<ReduceEffectMap> ();
		foreach (int team in new[] { 1, 2 }) {
			Vector3 home = team == 1 ? page.pointHeroTeam1 : page.pointHeroTeam2;
			((GameObject)UnityEngine.Object.Instantiate (PlainData.Prefab (Match, "Fountain"), home, Quaternion.identity)).GetComponent<SkillRegenAround> ().teamRegen.Add (team);
			GameObject fire = (GameObject)UnityEngine.Object.Instantiate (PlainData.Prefab (Match, "Fire"), home + Vector3.up * 3f, Quaternion.identity);
			fire.transform.SetParent (page.mapObject.transform, true);
			mapEffects.listEffect.Add (fire);
		}
		page.routeHumanMid = Route ("RouteHumanMid", 0, false);
		page.routeHumanTop = Route ("RouteHumanTop", 1, false);
		page.routeHumanBot = Route ("RouteHumanBot", 2, false);
		page.routeDeathMid = Route ("RouteDeathMid", 0, true);
		page.routeDeathTop = Route ("RouteDeathTop", 1, true);
		page.routeDeathBot = Route ("RouteDeathBot", 2, true);
		page.pointRoshan = new GameObject ("PointRoshan").transform;
		page.pointRoshan.position = new Vector3 (14f, 0f, -14f);
		page.pointCreepForest = new GameObject ("PointCreepForest").transform;
		foreach (Vector3 p in new[] { new Vector3 (-14f, 0f, 6f), new Vector3 (14f, 0f, -4f) }) {
			Transform point = new GameObject ("PointForest").transform;
			point.position = p;
			point.SetParent (page.pointCreepForest, true);
		}

		// The buildings of both teams; towers and houses of the top and bottom lanes are locked in mid-only play.
		GameObject locks = Object ("LockTowerOnlyMid", Vector3.zero);
		LockTowerOnlyMid lockOnlyMid = locks.AddComponent<LockTowerOnlyMid> ();
		for (int team = 1; team <= 2; team++) {
			float s = team == 1 ? 1f : -1f;
			string side = team == 1 ? "T1" : "T2";
			List<GameObject> houses = new List<GameObject> ();
			for (int lane = 0; lane < 3; lane++) {
				GameObject tower = Building ("Tower", side + "Tower" + Lanes [lane], team, TowerAt [lane] * s, units);
				foreach (string ab in new[] { "A", "B" }) {
					GameObject house = Building ("CreepHouse", side + "House" + Lanes [lane] + ab, team, (ab == "A" ? HouseAAt : HouseBAt) [lane] * s, units);
					house.GetComponent<AllowAttackController> ().objParernt.Add (tower);
					typeof (PageMapDota).GetField ("houseCreep" + side + Lanes [lane] + ab).SetValue (page, house);
					houses.Add (house);
				}
				if (lane > 0) {
					lockOnlyMid.listTowerLock.Add (tower.GetComponent<ChaController> ());
					lockOnlyMid.listTowerLock.Add (houses [houses.Count - 1].GetComponent<ChaController> ());
					lockOnlyMid.listTowerLock.Add (houses [houses.Count - 2].GetComponent<ChaController> ());
				}
			}
			GameObject main = Building ("MainHouse", side + "MainHouse", team, new Vector3 (-28f, 0f, -28f) * s, units);
			main.GetComponent<AllowAttackController> ().objParernt.AddRange (houses);
			page.listMainHouse.Add (main);
			// Shops are of no team: a tap on one that is not attackable and of another team opens it (CameraController).
			GameObject shop = Building ("Shop", side + "Shop", 0, new Vector3 (-34f, 0f, -27f) * s, null);
			page.listShopGame.Add (shop);
		}

		foreach (string side in new[] { "Human", "Death" })
			foreach (string creep in new[] { "ALevel1", "ALevel2", "ALevel3", "BLevel1", "BLevel2", "BLevel3", "C" })
				typeof (PageMapDota).GetField ("creep" + side + creep).SetValue (page, PlainData.Prefab (Match, "Creep" + side + creep.Replace ("Level", "")));
		page.creepRoshan = PlainData.Prefab (Match, "Roshan");
		page.creepForest = PlainData.List (Match, "creepForest");
		foreach (string bullet in new[] { "BulletMelee", "BulletRanged", "BulletTower" }) page.listBullet.Add (PlainData.Prefab (Match, bullet));
		page.listBullet.Add (PlainData.Prefab ("Catalogue.json", "BulletDefault"));
		// PageMapDota.listBulletSkill by DataSkills' indexes: the bullets of skills 0, 1, 4, 11, 12, 14; 20 is
		// Exodia's body; the others are effects.
		for (int i = 0; i < 24; i++)
			page.listBulletSkill.Add (PlainData.Prefab (Match, i == 20 ? "BodyExodia" : System.Array.IndexOf (new[] { 0, 1, 5, 15, 16, 21 }, i) >= 0 ? "SkillBullet" : "SkillEffect"));

		page.titleCharacterHero = TitlePrefab ("TitleHero", "Name", "Level", "Health", "Mana", "Exp");
		page.titleCharacterOther = TitlePrefab ("TitleOther", "Health");
		page.circleSelect = PlainData.Prefab (Match, "CircleSelect");
		page.destiArrow = page.effectSelectInfor = page.effectSelectAttack = page.effectSelectItem = PlainData.Prefab (Match, "EffectSelect");
		page.effectDestroyHero = PlainData.Prefab (Match, "EffectDestroyHero");
		page.effectLevelUp = PlainData.Prefab (Match, "EffectLevelUp");
		page.effectGameOver = PlainData.Prefab (Match, "EffectGameOver");
		// The minimap's icons (MapController paints their opaque pixels): creeps and buildings blue or red, heroes
		// green or yellow, by team.
		for (int team = 1; team <= 2; team++) page.mapTeamIcon.Add (new TeamIconMiniMap (team, MapIcon ("iconTeam" + team, team == 1 ? Color.blue : Color.red)));
		for (int team = 0; team <= 2; team++) page.mapHeroIcon.Add (MapIcon ("iconHeroTeam" + team, team == 1 ? Color.green : Color.yellow));
		Inspector.Fill (page);
		locks.SetActive (true);
		cam.SetActive (true);
	}

	static Texture2D MapIcon (string name, Color color)
	{
		Texture2D icon = new Texture2D (5, 5);
		icon.name = name;
		for (int x = 0; x < 5; x++) for (int y = 0; y < 5; y++) icon.SetPixel (x, y, color);
		return icon;
	}

	// A route: its children's local positions are the points (the parent stays at the origin).
	static Transform Route (string name, int lane, bool reverse)
	{
		Transform route = new GameObject (name).transform;
		float[] p = LanePoints [lane];
		for (int i = 0; i < p.Length / 2; i++) {
			int k = reverse ? p.Length / 2 - 1 - i : i;
			Transform point = new GameObject ("Point" + i).transform;
			point.SetParent (route, false);
			point.localPosition = new Vector3 (p [2 * k], 0f, p [2 * k + 1]);
		}
		return route;
	}

	static GameObject Building (string prefab, string name, int team, Vector3 at, Transform parent)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate (PlainData.Prefab (Match, prefab), at, Quaternion.identity);
		go.name = name;
		go.layer = LayerMask.NameToLayer ("MCG-House");
		if (team != 0) UnityEngine.Object.Instantiate (PlainData.Prefab (Match, "EffectHouse")).transform.SetParent (go.transform, false);	// not on the shop
		go.GetComponent<ChaController> ().inforCharacterNow.team = team;
		if (parent != null) go.transform.SetParent (parent, true);
		return go;
	}

	// The canvas the title bars and the hit and kill messages go on.
	static GameObject MatchCanvas ()
	{
		GameObject canvas = Object ("Canvas", Vector3.zero);
		canvas.AddComponent<RectTransform> ();
		canvas.AddComponent<Canvas> ();
		Add<ShowMessageHit> (canvas).prefabsContent = UIPrefab ("MessageHit", typeof (Text));
		Add<ShowMessageButton> (canvas).prefabsContent = UIPrefab ("MessageButton", typeof (Image), "Text");
		canvas.SetActive (true);
		return canvas;
	}

	// A title bar: texts "Name" and "Level", the other parts bars (Images).
	static GameObject TitlePrefab (string name, params string[] parts)
	{
		GameObject title = UIPrefab (name, null, parts);
		foreach (Transform part in title.transform) part.gameObject.AddComponent (part.name == "Name" || part.name == "Level" ? typeof (Text) : typeof (Image));
		return title;
	}

	// A UI prefab with that graphic (if any) and children (Texts when the root has a graphic).
	static GameObject UIPrefab (string name, System.Type graphic, params string[] children)
	{
		GameObject go = new GameObject (name);
		go.AddComponent<RectTransform> ();
		if (graphic != null) go.AddComponent (graphic);
		foreach (string c in children) {
			GameObject child = new GameObject (c);
			child.AddComponent<RectTransform> ();
			if (graphic != null) child.AddComponent<Text> ();
			child.transform.SetParent (go.transform, false);
		}
		return Host.Prefab (go);
	}
}
