/*
 * Hosts a LAN match alone through the lobby, then checks the match rules from inside the running
 * MapDota scene. HostAlone fills the lobby form and team clicks. Unit spawns prefabs from
 * Match.json under Modules.characterContain, with the team set before their first frames run.
 * Shoot builds a melee bullet aimed at a fresh child of the target; because it is fired from next
 * to the target, damage lands in the same call. The tests then read health, gold, experience,
 * trophies and saved totals from Modules and the components, sometimes moving game time forward
 * with Game.Run to reach timed events.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MatchTests
{
	// A LAN host that starts alone through the lobby: it creates a room for that many players (the AI fills
	// the free slots), puts the slots from team2From on into team 2 and starts; equip is the host's gear.
	internal static void HostAlone (int players, int team2From, string equip = null)
	{
		Game.Start ();
		if (equip != null) SaveLoadData.SaveData ("HeroIdsInEquip", equip);
		Game.RunTo ("Menu");
		// The menu entry at (234, 126) opens SettingMap.
		Game.Click (234, 126);
		Game.RunTo ("SettingMap");
		string[] fields = { "Host", "", "Match", players.ToString () };
		// The form fields are GUI fields 1 to 4, and the empty second one is skipped. With players
		// 4 this types "Host", "Match" and "4", each followed by 0.1 s so the field takes the
		// text.
		for (int i = 0; i < fields.Length; i++) if (fields [i] != "") { GUI.QueueType (i + 1, fields [i]); Game.Run (0.1f); }
		GUI.QueuePress ("CREATE");
		Game.Run (1f);
		// Slot i's team toggle sits at x 625, y 95 + 30·i. For HostAlone(4, 2) the clicks land at
		// y 155 and 185, moving slots 2 and 3 to team 2.
		for (int i = team2From; i < players; i++) Game.Click (625, 95 + 30 * i);
		GUI.QueuePress ("START");
		Game.RunTo ("MapDota");
	}

	/// <summary>
	/// Heroes are found by their slot's name among characterContain's children. A missing name
	/// makes Find return null, and GetComponent then throws.
	/// </summary>
	internal static ChaController Hero (int slot) { return Modules.characterContain.Find (Modules.namePlay [slot]).GetComponent<ChaController> (); }

	internal static ChaController Unit (string prefab, int team, Vector3 at, string layer = null)
	{
		GameObject go = (GameObject)Object.Instantiate (PlainData.Prefab ("Match.json", prefab), at, Quaternion.identity);
		if (layer != null) go.layer = LayerMask.NameToLayer (layer);	// as its spawner or the scene puts it, before its Start
		// worldPositionStays true keeps the spawn point `at` as the world position under
		// characterContain.
		go.transform.SetParent (Modules.characterContain, true);
		ChaController cha = go.GetComponent<ChaController> ();
		// The team is set right after Instantiate, and the 0.1 s run lets the unit's first frames
		// run with it.
		cha.inforCharacterNow.team = team;
		Game.Run (0.1f);
		return cha;
	}

	// A shot of the shooter at the target from next to it: Bullet.Shoot hits at once within its minRange.
	static void Shoot (ChaController shooter, ChaController target, Vector2 damage, int codeSkill = -1)
	{
		GameObject aim = new GameObject ("DiemNgam");
		// Parented with worldPositionStays false at local zero, so the aim point sits exactly on
		// the target.
		aim.transform.SetParent (target.transform, false);
		Bullet bullet = ((GameObject)Object.Instantiate (PlainData.Prefab ("Match.json", "BulletMelee"), shooter.transform.position, Quaternion.identity)).GetComponent<Bullet> ();
		bullet.dtShoot = shooter.gameObject;
		bullet.dtTruyKich = target.gameObject;
		bullet.dtDiemNgam = aim;
		bullet.damage = damage;
		bullet.codeSkill = codeSkill;
		bullet.Shoot ();
	}

	[Fact]
	public void MatchStartsThroughPageMapDota ()
	{
		HostAlone (4, 2);
		Game.Run (3.5f);
		Assert.True (Camera.main.GetComponent<PageMapDota> ().gameStart);
		Assert.Equal ("1", SaveLoadData.LoadData ("InGameTotalBattle", true));
		Assert.Equal (new[] { 1, 1, 2, 2 }, Modules.teamPlay);
		for (int i = 0; i < 4; i++) {
			Assert.Equal (i < 2 ? 1 : 2, Hero (i).inforCharacterNow.team);
			Assert.NotNull (Hero (i).GetComponent<AIHeroController> ());
		}
		// The gold every 3 seconds: 1 for the human, 3 for an AI slot (the AI has shopped by then).
		Assert.Equal (Modules.firstMoney + 1, Modules.moneyPlay [0]);
		Assert.Contains (GUI.ScreenLines (), l => l.StartsWith (Modules.namePlay [0] + " @"));
	}

	[Fact]
	public void DamageWithArmourMissAndCritical ()
	{
		HostAlone (2, 1);
		ChaController shooter = Unit ("CreepHumanA1", 1, new Vector3 (0f, 0f, 0f));
		ChaController target = Unit ("CreepDeathA1", 2, new Vector3 (1f, 0f, 0f));
		float hp = target.inforCharacterNow.health;
		Shoot (shooter, target, new Vector2 (20f, 20f));
		// Base damage 20 minus the target's armour 1 gives 19.
		Assert.Equal (hp - (20f - 1f), target.inforCharacterNow.health);	// armour 1
		Assert.Equal (shooter.gameObject, target.objectAttackMe);
		// buffXdame (30, 100) adds a critical of 30, which fires every time here: 20 + 30 − 1 =
		// 49.
		shooter.inforCharacterUse.buffXdame = new Vector2 (30f, 100f);
		Shoot (shooter, target, new Vector2 (20f, 20f));
		Assert.Equal (hp - 19f - 49f, target.inforCharacterNow.health);
		Shoot (shooter, target, new Vector2 (0f, 0f));
		Assert.Equal (hp - 19f - 49f - 29f, target.inforCharacterNow.health);	// the floor is the critical's 30 less armour
		shooter.inforCharacterUse.buffXdame = Vector2.zero;
		Shoot (shooter, target, new Vector2 (0f, 0f));
		// With no critical, zero damage still deals Modules.minDameAttack. Earlier losses are 19 +
		// 49 + 29 = 97.
		Assert.Equal (hp - 97f - Modules.minDameAttack, target.inforCharacterNow.health);
		// buffMiss 100 makes the target evade every plain shot, so health is unchanged.
		target.inforCharacterUse.buffMiss = 100f;
		Shoot (shooter, target, new Vector2 (20f, 20f));
		Assert.Equal (hp - 97f - Modules.minDameAttack, target.inforCharacterNow.health);
		// Skill shots, which no evasion stops, whose shooter is gone: the plain damage and no lasting effect.
		hp = target.inforCharacterNow.health;
		// The shooter is destroyed before the skill shots, so each still lands for 20 − 1 = 19,
		// four times 76, and leaves no SkillSlowDamage.
		Object.DestroyImmediate (shooter.gameObject);
		foreach (int skill in new[] { 1, 4, 12, 14 }) Shoot (shooter, target, new Vector2 (20f, 20f), skill);
		Assert.Equal (hp - 4 * 19f, target.inforCharacterNow.health);
		Assert.Null (target.GetComponent<SkillSlowDamage> ());
	}

	[Fact]
	public void AKillPaysGoldAndExperienceAndSharesExperience ()
	{
		HostAlone (2, 1);
		ChaController killer = Hero (0), ally = Hero (1);
		ChaController creep = Unit ("CreepDeathA1", 2, killer.transform.position + new Vector3 (1f, 0f, 0f));
		// Slot 1 is team 2 after HostAlone(2, 1). It is moved to team 1 and placed one unit from
		// the killer so it shares the kill's experience.
		ally.inforCharacterNow.team = 1;
		ally.transform.position = killer.transform.position + new Vector3 (0f, 0f, 1f);
		// One health point lets the 10-damage shot kill the creep in the same call.
		creep.inforCharacterNow.health = 1f;
		float money = Modules.moneyPlay [0];
		Shoot (killer, creep, new Vector2 (10f, 10f));
		Assert.True (creep.bDeath);
		Assert.InRange (Modules.moneyPlay [0] - money, 15f, 25f);
		Assert.Equal (1, Modules.inforTrophy [0].killCreep);
		// The last hit's 20-30 and half the shared 20-30 (two heroes of the other team in sight).
		Assert.InRange (killer.inforCharacterNow.experience, 30f, 45f);
		Assert.InRange (ally.inforCharacterNow.experience, 10f, 15f);
	}

	[Fact]
	public void ADeadHeroLosesGoldAndComesBackAfterItsRebornTime ()
	{
		HostAlone (2, 1);
		ChaController hero = Hero (1);
		// Level 4 experience makes the reborn time 4 × secRebornPerLevel. 12.5 s later the hero is
		// back with the same experience, after losing 150 of its 1000 gold on death.
		hero.inforCharacterNow.experience = Modules.GetExpFromLevel (4);
		Modules.moneyPlay [1] = 1000f;
		hero.inforCharacterNow.health = 0f;
		Game.Run (0.1f);
		Assert.True (hero.bDeath);
		Assert.Equal (4 * Modules.secRebornPerLevel, Modules.coolRebornHero [1]);
		Assert.Equal (1000f - 150f, Modules.moneyPlay [1]);
		Assert.Equal (1, Modules.inforTrophy [1].totalDie);
		Game.Run (12.5f);
		// Looked up again by name instead of reusing hero, so the check covers whatever object now
		// holds slot 1.
		ChaController back = Hero (1);
		Assert.False (back.bDeath);
		Assert.Equal (Modules.GetExpFromLevel (4), back.inforCharacterNow.experience);
	}

	[Fact]
	public void TheHomeFountainHealsItsOwnTeamOnly ()
	{
		HostAlone (2, 1);
		Game.Click (570, 35);	// the Auto button: locked, the hero stays at home
		ChaController hero = Hero (0);
		ChaController foe = Unit ("CreepDeathA1", 2, hero.transform.position + new Vector3 (1f, 0f, 1f));
		// Removing the foe's AIAutoAttack keeps it from fighting, so its health changes only
		// through the fountain, which leaves it at 50.
		Object.Destroy (foe.GetComponent<AIAutoAttack> ());
		hero.inforCharacterNow.health = 100f;
		hero.inforCharacterNow.mana = 10f;
		foe.inforCharacterNow.health = 50f;
		Game.Run (2.1f);
		// After 2.1 s health has risen from 100 to between 150 and 200, and mana from 10 to
		// between 25 and 50.
		Assert.InRange (hero.inforCharacterNow.health, 150f, 200f);	// 5 % of the maximum a second
		Assert.InRange (hero.inforCharacterNow.mana, 25f, 50f);
		Assert.Equal (50f, foe.inforCharacterNow.health);
	}

	[Fact]
	public void AWaveSpawnsOnTheMidLaneOnlyAndGrowsWhenHousesFall ()
	{
		HostAlone (2, 1);
		Object.Destroy (Camera.main.GetComponent<PageMapDota> ().houseCreepT1MA);
		// 29.6 s reaches the first wave: six creeps, each within 3 units of its team's mid start,
		// (−25, 0, −25) for team 1 or (25, 0, 25) for team 2.
		Game.Run (29.6f);
		List<ChaController> creeps = new List<ChaController> ();
		foreach (Transform t in Modules.characterContain) if (t.tag == Modules.tagCreep) creeps.Add (t.GetComponent<ChaController> ());
		Assert.Equal (6, creeps.Count);
		foreach (ChaController c in creeps) {
			Assert.NotNull (c.GetComponent<AICreepMove> ());
			Vector3 start = c.inforCharacterNow.team == 1 ? new Vector3 (-25f, 0f, -25f) : new Vector3 (25f, 0f, 25f);
			Assert.InRange (Vector3.Distance (c.transform.position, start), 0f, 3f);
		}
		// Death's A creeps come at level 2 once team 1's mid house A is down.
		Assert.Contains (creeps, c => c.inforCharacterNow.team == 2 && c.body.GetComponent<BodyEquip> ().id == "BCA2");
		// Team 1's creeps stay at body BCA1 or BCB1, because only team 1's house fell.
		Assert.DoesNotContain (creeps, c => c.inforCharacterNow.team == 1 && c.body.GetComponent<BodyEquip> ().id != "BCA1" && c.body.GetComponent<BodyEquip> ().id != "BCB1");
	}

	[Fact]
	public void BuyingOnceAndTheBaseRangeAfterHittingATower ()
	{
		HostAlone (2, 1);
		ChaController hero = Hero (0);
		ChaController tower = Camera.main.GetComponent<PageMapDota> ().houseCreepT2MA.GetComponent<ChaController> ();
		// Attacking the tower gives a range above 2; attacking a creep afterwards sets it back to
		// exactly 2.
		hero.AttackEnemy (tower.transform.position, tower.gameObject, 0);
		Assert.True (hero.attackRange > 2f);
		GameObject sword = Camera.main.GetComponent<PageMapDota> ().listShopGame [0].GetComponent<ChaController> ().itemsGame [0];
		// Buying the first shop's first item for 150 takes it from firstMoney and leaves exactly
		// one item.
		hero.AddItemsGame (sword, null, 150f, 0);
		Assert.Single (hero.itemsGame);
		Assert.Equal (Modules.firstMoney - 150f, Modules.moneyPlay [0]);
		ChaController creep = Unit ("CreepDeathA1", 2, hero.transform.position + new Vector3 (1f, 0f, 0f));
		hero.AttackEnemy (creep.transform.position, creep.gameObject, 0);
		Assert.Equal (2f, hero.attackRange);
	}

	[Fact]
	public void AMainHouseDestroyedEndsTheMatchSavesTheResultAndGoesToTheMenu ()
	{
		HostAlone (2, 1);
		// 61 s of game time counts one full minute toward the match reward.
		Game.Run (61f);
		Modules.inforTrophy [0].killHero = 2;
		Modules.inforTrophy [0].killCreep = 3;
		// Destroying the second main house ends the match within half a second.
		Object.Destroy (Camera.main.GetComponent<PageMapDota> ().listMainHouse [1]);
		Game.Run (0.5f);
		Assert.True (Modules.gameOver);
		// Won: twice (10 a minute + 50 a hero score + 5 a creep), the same for experience at 20/100/10.
		Assert.Equal (2 * (10 + 100 + 15), Modules.GetMoneyTotal ());
		Assert.Equal (2 * (20 + 200 + 30), Modules.GetExperienceTotal ());
		Assert.Equal ("1", SaveLoadData.LoadData ("InGameTotalWin", true));
		Assert.Contains (GUI.ScreenLines (), l => l.Contains (AllTextLanguage.gameMessageWin [0]));
		// Clicking anywhere on the result screen, here (400, 300), leads back to the menu, and the
		// host is no longer a server.
		Game.Click (400f, 300f);
		Game.RunTo ("Menu");
		Assert.Equal ("Menu", Application.loadedLevelName);
		Assert.False (Network.isServer);
	}
}
