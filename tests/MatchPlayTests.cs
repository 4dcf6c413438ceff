// Playing a match by hand: taps through CameraController, the shop board and the in-match settings board, as
// PageMapDota joins them on the match scene's camera.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchPlayTests
{
	static CameraController Cam { get { return Camera.main.GetComponent<CameraController> (); } }
	static GameObject Shop { get { return Camera.main.GetComponent<PageMapDota> ().listShopGame [0]; } }

	// A tap on what is at that world point.
	static void Tap (Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint (world);
		Game.Click (p.x, Screen.height - p.y);
	}

	static bool Shows (string text) { return GUI.ScreenLines ().Any (l => l.StartsWith (text + " @ ")); }

	// The first match of a lone LAN host, its hero (selected from the start) in LockAuto: it does only what it is told.
	static ChaController Start ()
	{
		MatchTests.HostAlone (2, 1);
		Game.Click (570f, 35f);
		Assert.Equal ("LockAuto", Modules.autoHandle [0]);
		return MatchTests.Hero (0);
	}

	[Fact]
	public void ATapOnTheGroundMovesTheSelectedHero ()
	{
		ChaController hero = Start ();
		Assert.Equal (hero.gameObject, Cam.chaSelected);
		Vector3 to = hero.transform.position + new Vector3 (4f, 0f, 3f);
		Tap (to);
		Game.Run (2f);
		Assert.InRange (Vector3.Distance (hero.transform.position, to), 0f, 0.3f);
	}

	// Where the screen shows a uGUI text, by its rect's centre.
	static Vector2 ShownAt (string text)
	{
		string[] r = GUI.ScreenLines ().First (l => l.StartsWith (text + " @ ")).Split (" @ ") [1].Split (',');
		return new Vector2 (float.Parse (r [0]) + float.Parse (r [2]) / 2f, float.Parse (r [1]) + float.Parse (r [3]) / 2f);
	}

	[Fact]
	public void TheTitleBarFollowsItsHeroAndAHitMessageRisesFromItsUnit ()
	{
		ChaController hero = Start ();
		string name = hero.inforCharacterNow.name;
		for (int step = 0; step < 2; step++) {
			Vector3 p = Camera.main.WorldToScreenPoint (hero.transform.position);
			Vector2 title = ShownAt (name);
			Assert.InRange (title.x, p.x - 10f, p.x + 10f);
			Assert.InRange (title.y, Screen.height - p.y - 80f, Screen.height - p.y - 10f);	// above the hero
			Tap (hero.transform.position + new Vector3 (2f, 0f, 1f));
			Game.Run (1.5f);
		}
		ShowMessageHit.RunMessageHit (hero.transform.position, "Hit", Color.red, 0.9f);
		Game.Run (0.1f);
		Vector2 at = ShownAt ("Hit");
		Assert.InRange (at.x, ShownAt (name).x - 10f, ShownAt (name).x + 10f);
		Game.Run (0.3f);
		Assert.True (ShownAt ("Hit").y < at.y);
		Object.Destroy (hero.gameObject);	// its bar goes with it
		Game.Run (0.1f);
		Assert.False (Shows (name));
	}

	[Fact]
	public void TapsGoByTheLayerTheyHit ()
	{
		ChaController hero = Start ();
		Vector3 at = hero.transform.position;
		// The joystick's pad is a 2D element: the tap does not reach the ground.
		Game.Click (80f, 400f);
		Game.Run (1f);
		Assert.InRange (Vector3.Distance (hero.transform.position, at), 0f, 0.1f);
		// An enemy creep in sight (MCG-Character): attacked; in info mode its board opens instead.
		ChaController creep = MatchTests.Unit ("CreepDeathA1", 2, at + new Vector3 (-3f, 0f, -2f));
		creep.gameObject.layer = LayerMask.NameToLayer ("MCG-Character");	// as AICreateCreepLan puts an enemy creep
		Game.Run (0.6f);
		Game.Click (700f, 35f);
		Tap (creep.transform.position);
		Assert.Null (hero.dtTruyKich);
		Assert.Equal (creep, Camera.main.GetComponents<BoardInforSetting> ().Single ().characterInput.GetComponent<ChaController> ());
		Game.Click (522f, 90f);
		Game.Click (700f, 35f);
		Tap (creep.transform.position);
		Assert.Equal (creep.gameObject, hero.dtTruyKich);
		Object.Destroy (creep.gameObject);
		// An own building (MCG-Select while commanding) lets the tap through to the ground behind it.
		GameObject house = Camera.main.GetComponent<PageMapDota> ().listMainHouse [0];
		Assert.Equal (LayerMask.NameToLayer ("MCG-Select"), house.layer);
		Tap (house.transform.position);
		Game.Run (3f);
		Assert.InRange (Vector3.Distance (hero.transform.position, house.transform.position), 0f, 3f);
		// The shop (no team, not attackable): out of range the hero walks to it, in range its board opens.
		Assert.False (Modules.CheckRangeCanShop (hero.gameObject, Shop));
		Tap (Shop.transform.position);
		Assert.DoesNotContain (Camera.main.GetComponents<BoardInforSetting> (), b => b.typeBoard == "inforShop");
		Game.Run (3f);
		Tap (Shop.transform.position);
		Assert.Contains (Camera.main.GetComponents<BoardInforSetting> (), b => b.typeBoard == "inforShop");
	}

	[Fact]
	public void EachUnitsInfoBoardShowsItsNameAndATapAttacksAForestCreepOrRoshan ()
	{
		ChaController hero = Start ();
		Vector3 at = hero.transform.position + new Vector3 (-3f, 0f, -2f);
		// Lane creeps and buildings get their layer from their spawner and the scene; the forest creep and Roshan keep their prefab's.
		foreach (var (prefab, layer, name, health) in new[] { ("CreepDeathA1", "MCG-Character", "Swordsman", 150), ("Tower", "MCG-House", "Tower", 900),
			("CreepForest1", null, "Forest creep", 300), ("Roshan", null, "Roshan", 2500) }) {
			ChaController unit = MatchTests.Unit (prefab, layer == null ? 0 : 2, at, layer);
			Game.Run (0.6f);
			Game.Click (700f, 35f);
			Tap (unit.transform.position);
			Game.Run (1f);
			Assert.Contains (GUI.ScreenLines (), l => l.StartsWith ("NAME: " + name + " Health point: " + health + "/" + health + " "));
			Game.Click (522f, 90f);
			Game.Click (700f, 35f);
			if (prefab != "Tower") {
				Tap (unit.transform.position);
				Assert.Equal (unit.gameObject, hero.dtTruyKich);
			}
			Object.DestroyImmediate (unit.gameObject);
			hero.SetIdleNow ();
		}
	}

	[Fact]
	public void TheShopRefusesWithoutGoldARecipesPartsTheSecondOfAKindAndASeventhItem ()
	{
		ChaController hero = Start ();
		Tap (Shop.transform.position);
		Game.Run (3f);
		Tap (Shop.transform.position);
		// Buys the shop's item at that index on the board's strip (the Buy button shows once one is selected).
		System.Action<int> buy = i => { Game.Click (277f + 49f * i, 327f); Game.Click (507f, 390f); };
		Modules.moneyPlay [0] = 100f;
		buy (2);
		Assert.True (Shows (AllTextLanguage.boardNotEnoughGold [0]));
		Modules.moneyPlay [0] = 2000f;
		buy (4);
		Assert.True (Shows (AllTextLanguage.boardNotEnoughItem [0]));
		buy (2);
		buy (2);
		Assert.True (Shows (AllTextLanguage.boardNotEnoughItem [0]));
		Assert.Single (hero.itemsGame);
		Assert.InRange (Modules.moneyPlay [0], 1800f, 1801f);	// and a gold of the time
		foreach (int i in new[] { 0, 1, 3 }) buy (i);
		buy (5);
		buy (4);
		Assert.Equal (4, hero.itemsGame.Count);	// the plate and the blade took the leather and the sword
		hero.itemsGame.AddRange (hero.itemsGame.GetRange (0, 2));
		buy (0);
		Assert.True (Shows (AllTextLanguage.boardNotEnoughSlot [0]));
		Assert.Equal (6, hero.itemsGame.Count);
	}

	[Fact]
	public void ReduceEffectTurnsTheHouseEffectsAndTheMapsFiresOffAndBackOn ()
	{
		Start ();
		GameObject effect = Camera.main.GetComponent<PageMapDota> ().listMainHouse [0].GetComponentInChildren<ShowEffectHouse> ().transform.GetChild (0).gameObject;
		List<GameObject> fires = Object.FindObjectOfType<ReduceEffectMap> ().listEffect;
		System.Action reduceEffect = () => { Game.Click (440f, 35f); Game.Click (496f, 298f); Game.Click (522f, 90f); Game.Run (1f); };
		Assert.True (effect.activeSelf);
		Assert.Equal (2, fires.Count (f => f.activeSelf && f.GetComponent<LightOfFire> () != null));
		reduceEffect ();
		Assert.False (effect.activeSelf);
		Assert.DoesNotContain (fires, f => f.activeSelf);
		reduceEffect ();
		Assert.True (effect.activeSelf);
		Assert.All (fires, f => Assert.True (f.activeSelf));
	}

	[Fact]
	public void InTheMatchResetLayoutPutsMovedButtonsAndTheMinimapBackForGood ()
	{
		Start ();
		System.Action<float> settingsPage1 = y => { Game.Click (440f, 35f); Game.Click (507f, 390f); Game.Click (496f, y); Game.Click (522f, 90f); };
		settingsPage1 (221f);	// allow move
		Buttons auto = Camera.main.GetComponents<Buttons> ().Single (b => b.btnName == "InGameButAuto");
		Input.QueueMouse (true, 570f, 35f);
		for (int i = 1; i <= 10; i++) Input.QueueMove (570f, 35f + 10f * i);
		Input.QueueMouse (false, 570f, 135f);
		Input.QueuePinch (95f, 95f, 100f);
		Game.Run (1f);
		Assert.Equal (new Rect (545f, 110f, 50f, 50f), auto.GetLocationStandard ());
		Assert.NotEqual (string.Empty, SaveLoadData.LoadData ("InGameButAuto"));
		MapController map = Camera.main.GetComponent<MapController> ();
		Assert.NotEqual (new Rect (20f, 20f, 150f, 150f), map.GetLocationStandard ());
		settingsPage1 (260f);	// reset layout
		Assert.Equal (new Rect (545f, 10f, 50f, 50f), auto.GetLocationStandard ());
		Assert.Equal (new Rect (20f, 20f, 150f, 150f), map.GetLocationStandard ());
		foreach (string key in new[] { "InGameButAuto", "InGameButChat", "InGameDotaMap" }) Assert.Equal (string.Empty, SaveLoadData.LoadData (key));
	}
}
