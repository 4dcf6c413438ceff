using System.Linq;
using UnityEngine;
using Xunit;

// The HeroConstruction scene as the menu opens it. Page places: items shop (685,155), depot (600,240),
// right arrow (682,390), buy (685,325), close (760,40); depot piece i at (490+55*(i%5), 105+55*(i/5)).
public class HeroConstructionTests
{
	static ChaConstruction Cha { get { return Camera.main.GetComponent<ChaConstruction> (); } }

	static void Open (float money, float diamonds, string equip, string depot)
	{
		Game.Start ();
		Modules.SetMoneyTotal (money);
		Modules.SetDiamondTotal (diamonds);
		if (equip != null) SaveLoadData.SaveData ("HeroIdsInEquip", equip, true);
		if (depot != null) SaveLoadData.SaveData ("HeroIdsInDepot", depot, true);
		Game.RunTo ("Menu");
		Game.Click (234f, 183f);
		Game.RunTo ("HeroConstruction");
	}

	static void Press (string text) { GUI.QueuePress (text); Game.Run (0.5f); }

	static void Depot (int i, string action) { Game.Click (490f + 55f * (i % 5), 105f + 55f * (i / 5)); Press (action); }

	static void BuyItem (int rightClicks)
	{
		Game.Click (685f, 155f);
		for (int i = 0; i < rightClicks; i++) Game.Click (682f, 390f);
		Game.Click (685f, 325f);
	}

	[Fact]
	public void BuyEquipAndTheMenuHeroWearsItAfterARestart ()
	{
		Open (5000f, 20f, null, null);
		BuyItem (6);
		Press ("OK");
		Assert.Equal (4200f, Modules.GetMoneyTotal ());
		Assert.Equal (15f, Modules.GetDiamondTotal ());
		Assert.Equal (new[] { "W002" }, Cha.listIDDepot);
		Game.Click (760f, 40f);
		Game.Click (600f, 240f);
		Depot (0, "Use now");
		Assert.Equal ("W002", Cha.listIDEquip [0]);
		Assert.Equal (new[] { "W000" }, Cha.listIDDepot);
		Assert.Contains ("[image] iconW002 @ 19,79,62,62", GUI.ScreenLines ());

		PlayerPrefs.Reload ();
		Scenes.Start ();
		Game.RunTo ("Menu");
		ChaController hero = GameObject.Find ("HeroShow").GetComponent<ChaController> ();
		Assert.Equal ("W002", hero.weapon.GetComponent<WeaponEquip> ().id);
	}

	[Theory]
	[InlineData (100f, 20f, 0, 1, "Not enough monney")]		// helm, 500
	[InlineData (5000f, 0f, 0, 2, "Not enough diamond")]		// wings, 10 diamonds
	[InlineData (5000f, 20f, 125, 0, "Not enough storage space")]	// shield, depot full
	[InlineData (5000f, 20f, 0, 7, "Item undefined")]		// musket, not allowed here (after the crown)
	public void BuyRefusals (float money, float diamonds, int depot, int rightClicks, string title)
	{
		Open (money, diamonds, null, depot > 0 ? string.Join (";", Enumerable.Repeat ("W000", depot)) : null);
		BuyItem (rightClicks);
		Assert.Contains (GUI.ScreenLines (), l => l.StartsWith (title + " @"));
		Press ("OK");
		Assert.Equal (money, Modules.GetMoneyTotal ());
		Assert.Equal (diamonds, Modules.GetDiamondTotal ());
		Assert.Equal (depot, Cha.listIDDepot.Count);
	}

	[Fact]
	public void SlotRulesTakeOffAndSell ()
	{
		Open (0f, 0f, "W000;I000;;;B000;;S000;S001;S002;S003", "W001;S004;S000;S010");
		Game.Click (600f, 240f);
		Depot (0, "Use now");		// two-handed axe: weapon and shield go to the depot
		Assert.Equal (new[] { "W001", "" }, Cha.listIDEquip.Take (2));
		Assert.Equal (new[] { "S004", "S000", "S010", "W000", "I000" }, Cha.listIDDepot);
		Depot (4, "Use now");		// shield: the two-handed axe goes to the depot
		Assert.Equal (new[] { "", "I000" }, Cha.listIDEquip.Take (2));
		Assert.Equal (new[] { "S004", "S000", "S010", "W000", "W001" }, Cha.listIDDepot);
		Depot (1, "Use now");		// a skill already worn: nothing changes
		Assert.Equal (5, Cha.listIDDepot.Count);
		Depot (0, "Use now");		// four skills worn: the first slot's goes to the depot
		Assert.Equal ("S004", Cha.listIDEquip [6]);
		Assert.Equal (new[] { "S000", "S010", "W000", "W001", "S000" }, Cha.listIDDepot);

		Game.Click (50f, 427f);
		Press ("Take off");		// the body stays
		Assert.Equal ("B000", Cha.listIDEquip [4]);
		Depot (1, "Sell it");		// Phoenix, 1200 and 10 diamonds: 30% back
		Assert.Contains (GUI.ScreenLines (), l => l.Contains ("COST: 360$, DIAMOND: 3"));
		Assert.Contains ("[image] backgroundFull @ 247,137,306,206", GUI.ScreenLines ());	// centred at its own size, not the list's
		Press ("OK");
		Assert.Equal (360f, Modules.GetMoneyTotal ());
		Assert.Equal (3f, Modules.GetDiamondTotal ());
		Assert.Equal (new[] { "S000", "W000", "W001", "S000" }, Cha.listIDDepot);
	}
}
