/*
 * Exercises hero skills in a match the host plays alone: some cast through the on-screen skill
 * buttons, others straight through the DataSkills entry points. The tests check mana costs, health
 * and buff changes, the units a skill spawns, how long effects last and when cooldowns end. Caster
 * gives a level 4 hero that does not act on its own. Lasts samples effects every quarter second
 * against their end times. The bot tests swap the bot's skills for equip pieces taken from the
 * camera's ChaConstruction. They read readiness from AIHeroController.CheckCanUseSkill, which
 * gives an empty string while the skill cools down and a "SkillAI" name once it can be cast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SkillTests
{
	// The host's hero (slot 0) at level 4, so the five-tier tables use their second tier and the
	// three-tier ones (5, 10, 11, 13) their first; it does not attack on its own.
	static ChaController Caster ()
	{
		MatchTests.HostAlone (2, 1);
		ChaController hero = MatchTests.Hero (0);
		// The experience that level 4 needs, which picks the tiers named above.
		hero.inforCharacterNow.experience = Modules.GetExpFromLevel (4);
		Game.Click (570f, 35f);	// the Auto button: locked
		Place (hero, new Vector3 (0f, 0f, -20f));
		return hero;
	}

	static void Place (ChaController cha, Vector3 at)
	{
		// The agent is switched off while the transform is set, so the unit stands exactly at the
		// new spot before navigation resumes.
		cha.GetComponent<NavMeshAgent> ().enabled = false;
		cha.transform.position = at;
		cha.GetComponent<NavMeshAgent> ().enabled = true;
	}

	/// <summary>
	/// A CreepDeathA1 unit of team 2 at x to the hero's side; the default of 1 keeps it within the
	/// reach of area skills.
	/// </summary>
	static ChaController Foe (ChaController hero, float x = 1f) { return MatchTests.Unit ("CreepDeathA1", 2, hero.transform.position + new Vector3 (x, 0f, 0f)); }

	static List<string> Skill (string button, int id) { return new List<string> { button, id.ToString () }; }

	/// <summary>
	/// The equip piece with that skill id, or null when none has it.
	/// </summary>
	static GameObject SkillPiece (int id) { return Camera.main.GetComponent<ChaConstruction> ().skillEquip.Find (s => s.GetComponent<SkillEquip> ().idSkill == id); }

	// Runs that many seconds and checks every quarter that each lasting effect is on before its end (game time)
	// and off after it.
	static void Lasts (float seconds, params (float end, Func<bool> on)[] effects)
	{
		for (float t = 0f; t < seconds; t += 0.25f) {
			Game.Run (0.25f);
			// Samples within 0.1 s of an end are skipped, so an effect ending at 12.05 s is not
			// judged at 12.0 or 12.1 s.
			for (int i = 0; i < effects.Length; i++)
				if (Mathf.Abs (Time.time - effects [i].end) > 0.1f) Assert.True (effects [i].on () == Time.time < effects [i].end, "at " + Time.time + " s, effect " + i + " ending at " + effects [i].end);
		}
	}

	[Fact]
	public void TheSkillButtonsCastOrRefuseWithTheirMessages ()
	{
		MatchTests.HostAlone (2, 1, "W000;;;;B000;;S003;S002;S005;S000");
		ChaController hero = MatchTests.Hero (0);
		foreach (UnityEngine.Object f in UnityEngine.Object.FindObjectsOfType (typeof (SkillRegenAround))) UnityEngine.Object.Destroy (f);	// no home fountain's refill
		float mana = hero.inforCharacterNow.mana;
		// Lowered by 100 first, so the 20 health that Cutting gives is not cut off by the maximum.
		hero.inforCharacterNow.health -= 100f;
		float hp = hero.inforCharacterNow.health;
		Game.Click (700f, 445f);	// Cutting: 20 health for 5 mana
		Assert.Equal (hp + 20f, hero.inforCharacterNow.health);
		Assert.Equal (mana - 5f, hero.inforCharacterNow.mana);
		Assert.True (Modules.GetButtonClick ("InGameButSkill1").IsCooldown ());
		// A second click during the cooldown changes nothing.
		Game.Click (700f, 445f);
		Assert.Equal (hp + 20f, hero.inforCharacterNow.health);
		// Teleport waits for a tap on the ground and jumps there.
		Vector3 from = hero.transform.position;
		Game.Click (570f, 445f);
		Assert.Equal (5, Modules.codeSkillUsing [0]);
		Assert.Equal (from, hero.transform.position);
		Game.Click (300f, 300f);
		Assert.Equal (-1, Modules.codeSkillUsing [0]);
		Assert.True (Vector3.Distance (from, hero.transform.position) > 3f);
		Assert.Equal (mana - 20f, hero.inforCharacterNow.mana);
		Assert.True (Modules.GetButtonClick ("InGameButSkill3").IsCooldown ());
		// Blast refused without mana, then while stunned, then in AFK.
		hero.inforCharacterNow.mana = 5f;
		Game.Click (635f, 445f);
		Assert.Contains (GUI.ScreenLines (), l => l.StartsWith (AllTextLanguage.gameNotEnoughMana [0] + " @"));
		hero.inforCharacterNow.mana = 100f;
		SkillSlowAttack stun = hero.gameObject.AddComponent<SkillSlowAttack> ();
		stun.chaCon = hero;
		// A stun added by hand; the next click must be refused with the stunned message, and the 2
		// s wait before AFK lets it run out.
		stun.value = new Vector3 (0f, 100f, 2f);
		Game.Run (0.1f);
		Game.Click (635f, 445f);
		Assert.Contains (GUI.ScreenLines (), l => l.StartsWith (AllTextLanguage.gameAreStunned [0] + " @"));
		Game.Run (2f);
		// In AFK mode the click is ignored: no mana is spent and no cooldown starts.
		Modules.autoHandle [0] = "AFKMode";
		Game.Click (635f, 445f);
		Assert.Equal (100f, hero.inforCharacterNow.mana);
		Assert.False (Modules.GetButtonClick ("InGameButSkill2").IsCooldown ());
	}

	[Fact]
	public void ActiveSkillsTakeEffectAndEndOnTime ()
	{
		ChaController hero = Caster ();
		ChaController foe = Foe (hero);
		// Health 15 lies below the blast's 20, so the blast kills the foe and the kill's rewards
		// can be checked.
		foe.inforCharacterNow.health = 15f;
		float mana = hero.inforCharacterNow.mana, money = Modules.moneyPlay [0], exp = hero.inforCharacterNow.experience;
		DataSkills.RunSkillActive (Skill ("InGameButSkill1", 2), hero.gameObject, 0, true, 0);	// Blast: 20 around, a kill pays
		Assert.True (foe.bDeath);
		Assert.Equal (mana - 14f, hero.inforCharacterNow.mana);
		Assert.InRange (Modules.moneyPlay [0] - money, 15f, 25f);
		Assert.InRange (hero.inforCharacterNow.experience - exp, 40f, 60f);	// the kill's 20-30 and the shared 20-30
		Assert.Equal (1, Modules.inforTrophy [0].killCreep);
		float max = Modules.HandleNumPer (hero.inforCharacterUse.buffHealth);
		hero.inforCharacterNow.health = 100f;
		DataSkills.RunSkillActive (Skill ("InGameButSkill1", 3), hero.gameObject, 0, true, 0);	// Cutting: 30, up to the maximum
		// 100 + 30 = 130; the next cast from max - 10 stops at max.
		Assert.Equal (130f, hero.inforCharacterNow.health);
		hero.inforCharacterNow.health = max - 10f;
		DataSkills.RunSkillActive (Skill ("InGameButSkill1", 3), hero.gameObject, 0, true, 0);
		Assert.Equal (max, hero.inforCharacterNow.health);

		float armor = hero.inforCharacterUse.buffArmor.x, run = hero.inforCharacterUse.buffRunSpeed.x, attack = hero.inforCharacterUse.buffAttackSpeed.x;
		// Six skills cast together; their effects end at t0 + 12, 14, 15, 15, 20 and 20 s, as
		// Lasts checks below. The 0.1 s run gives the clone and Exodia time to appear in
		// characterContain.
		foreach (int id in new[] { 6, 8, 15, 10, 13, 7 }) DataSkills.RunSkillActive (Skill ("InGameButSkill1", id), hero.gameObject, 0, true, 0);
		float t0 = Time.time;
		Game.Run (0.1f);
		ChaController clone = null, exodia = null;
		foreach (Transform t in Modules.characterContain) {
			if (t.GetComponent<SkillClone> () != null) clone = t.GetComponent<ChaController> ();
			if (t.GetComponent<SkillExodia> () != null) exodia = t.GetComponent<ChaController> ();
		}
		Assert.Equal (0.25f, clone.GetComponent<SkillClone> ().GetPercentReal ());
		Assert.Equal (hero.inforCharacterUse.buffHealth, clone.inforCharacterUse.buffHealth);
		Assert.Equal (200f, exodia.inforCharacterNow.health);
		Assert.Equal (new Vector4 (20f, 20f, 0f, 0f), exodia.inforCharacterUse.buffDame);
		Lasts (21f, (t0 + 12f, () => hero.inforCharacterUse.buffAttackSpeed.x == attack + 0.015f),
			(t0 + 14f, () => hero.inforCharacterUse.buffRunSpeed.x == run + 0.015f),
			(t0 + 15f, () => hero.inforCharacterUse.buffArmor.x == armor + 7f),
			(t0 + 15f, () => hero.GetComponent<SkillInvisible> () != null),
			(t0 + 20f, () => clone != null && !clone.bDeath), (t0 + 20f, () => exodia != null && !exodia.bDeath));
		Assert.Equal ((attack, armor), (hero.inforCharacterUse.buffAttackSpeed.x, hero.inforCharacterUse.buffArmor.x));
		// Run speed is compared to five decimals, since adding the buff and taking it off again
		// may not give back the exact float.
		Assert.Equal (run, hero.inforCharacterUse.buffRunSpeed.x, 5);
	}

	[Fact]
	public void TargetSkillsTeleportAndSetATrapAndCoolDownForBotsToo ()
	{
		ChaController hero = Caster ();
		ChaController foe = Foe (hero, 6f);	// out of its sight
		// Health 35 lies below the trap's 40, so the hit at 3 s kills the foe.
		foe.inforCharacterNow.health = 35f;
		DataSkills.CallSkillTarget (Skill ("InGameButSkill1", 9), hero.gameObject, 0);
		Assert.Equal (9, Modules.codeSkillUsing [0]);
		// The hero name and button stored when the skill was called are fed back, as a tap on the
		// foe's spot would do.
		DataSkills.RunSkillTarget (foe.transform.position, 0, Modules.nameHeroSkillUsing [0], Modules.nameButSkillUsing [0], 9);
		Game.Run (2.9f);
		Assert.Equal (35f, foe.inforCharacterNow.health);
		Game.Run (0.2f);	// the trap goes off after 3 s: 40
		Assert.True (foe.bDeath);
		Assert.Equal (1, Modules.inforTrophy [0].killCreep);

		// A bot teleports home and waits the skill's cooldown (60 s at level 1) before it can again.
		ChaController bot = MatchTests.Hero (1);
		AIHeroController ai = bot.GetComponent<AIHeroController> ();
		bot.skills = new List<GameObject> { SkillPiece (5) };
		float mana = bot.inforCharacterNow.mana;
		Vector3 home = new Vector3 (30f, 0f, 30f);
		// CheckCanUseSkill (5) gives the button name the target run needs.
		DataSkills.RunSkillTarget (home, 1, bot.name, ai.CheckCanUseSkill (5), 5);
		Assert.Equal (home, bot.transform.position);
		Assert.Equal (mana - 15f, bot.inforCharacterNow.mana);
		// At 59.5 s the skill still cools down; at 60.5 s it reports "SkillAI0", the slot of the
		// only equipped piece.
		Game.Run (59.5f);
		Assert.Equal ("", ai.CheckCanUseSkill (5));
		Game.Run (1f);
		Assert.Equal ("SkillAI0", ai.CheckCanUseSkill (5));
	}

	[Fact]
	public void QuickFeetAndTheSlowOfSkillOneChangeHowFarAHeroWalks ()
	{
		ChaController hero = Caster ();
		Vector3 at = hero.transform.position;
		// Puts the hero back at its start, orders a 20-unit walk, runs 1 s, stops it and gives the
		// distance covered.
		Func<float> walk = () => {
			Place (hero, at);
			hero.MoveObject (at + new Vector3 (20f, 0f, 0f), false);
			Game.Run (1f);
			hero.SetIdleNow ();
			return Vector3.Distance (at, hero.transform.position);
		};
		float plain = walk ();
		DataSkills.RunSkillActive (Skill ("InGameButSkill1", 8), hero.gameObject, 0, true, 0);	// Quick feet
		Game.Run (0.1f);
		Assert.InRange (walk (), plain * 1.1f, plain * 2f);
		// Waits out Quick feet before the slow is added, so the two effects are measured apart.
		Game.Run (15f);
		SkillSlowRun slow = hero.gameObject.AddComponent<SkillSlowRun> ();	// as a shot of skill 1 slows its target
		slow.chaCon = hero;
		slow.value = new Vector3 (0f, DataSkills.skill1SlowAll [0] * 100f, 3f);
		Game.Run (0.1f);
		Assert.InRange (walk (), 0.1f, plain * 0.8f);
	}

	[Fact]
	public void BulletSkillsRideTheNextShotWithTheCastersTier ()
	{
		ChaController hero = Caster ();
		// Each shot's health loss and the time of the hit, at the caster's tier whatever the target's level; the
		// target then stands aside, out of the others' sight.
		float at = 0f;
		int n = 0;
		// Spawns a foe, arms the bullet skill and attacks. It waits in 0.02 s steps, at most 200
		// of them, until codeSkillUsing [0] goes back to -1, and notes the time of the hit. The
		// foe's health loss must match the table entry for that id; an id missing from the table
		// throws.
		Func<int, ChaController> hit = id => {
			ChaController foe = Foe (hero);
			float hp = foe.inforCharacterNow.health;
			DataSkills.CallSkillBullet (Skill ("InGameButSkill1", id), hero.gameObject, 0);
			hero.AttackEnemy (foe.transform.position, foe.gameObject, 0);
			for (int i = 0; i < 200 && Modules.codeSkillUsing [0] != -1; i++) Game.Run (0.02f);
			at = Time.time;
			hero.SetIdleNow ();
			Assert.Equal (new Dictionary<int, float> { { 0, 35f }, { 1, 25f }, { 4, 15f }, { 11, 0f }, { 12, 3f }, { 14, 7f } } [id], hp - foe.inforCharacterNow.health);
			// n % 3 gives x = 10, 17 and 24, with z = -20 for the first three foes and -13 after
			// them.
			Place (foe, new Vector3 (10f + 7f * (n % 3), 0f, n++ < 3 ? -20f : -13f));	// off the lanes, apart
			foe.SetIdleNow ();
			return foe;
		};
		hit (0);
		ChaController slowed = hit (1);
		// The slowed foe's run speed stays under 0.04 for 1 s after the hit.
		Lasts (1.5f, (at + 1f, () => slowed.inforCharacterUse.buffRunSpeed.x < 0.04f));
		ChaController stunned = hit (4);
		float stunEnd = at + 1.5f;
		Lasts (2f, (stunEnd, () => stunned.inforCharacterUse.buffRunSpeed.x == 0f && stunned.inforCharacterUse.buffAttackSpeed.x == 0f));
		ChaController converted = hit (11);
		float convertEnd = at + 30f;
		ChaController moon = hit (12);
		float moonEnd = at + 20f, moonHp = moon.inforCharacterNow.health;
		ChaController blade = hit (14);
		float bladeEnd = at + 10f, bladeHp = blade.inforCharacterNow.health;
		// The converted foe now belongs to team 1 and must stay alive for 30 s.
		Assert.Equal (1, converted.inforCharacterNow.team);
		Lasts (31f, (convertEnd, () => !converted.bDeath),
			(moonEnd, () => moon.GetComponent<SkillSlowDamage> () != null),
			(bladeEnd, () => blade.GetComponent<SkillSlowDamage> () != null));
		// One tick per second: 3 a tick over Moon's 20 s and 7 a tick over Blade's 10 s, so 19 or
		// 20 ticks and 9 or 10 ticks according to where the edges fall.
		Assert.InRange (moonHp - moon.inforCharacterNow.health, 19f * 3f, 20f * 3f);
		Assert.InRange (bladeHp - blade.inforCharacterNow.health, 9f * 7f, 10f * 7f);
	}

	[Fact]
	public void ABotCastsItsSkillsAndEachCooldownEndsOnItsOwnTime ()
	{
		MatchTests.HostAlone (2, 1);
		ChaController me = MatchTests.Hero (0), bot = MatchTests.Hero (1);
		AIHeroController ai = bot.GetComponent<AIHeroController> ();
		// With no money the bot does no shopping, so its ticks go to the skills.
		Modules.moneyPlay [1] = 0f;	// no shopping
		bot.skills = new List<GameObject> { SkillPiece (9), SkillPiece (15) };
		Place (bot, new Vector3 (0f, 0f, -20f));	// away from its home's fountain
		Game.Click (570f, 35f);
		// Next to a hero under half health, each AI tick casts the first ready skill: the trap, then Rampant.
		me.inforCharacterNow.health = 0.4f * Modules.HandleNumPer (me.inforCharacterUse.buffHealth);
		float mana = bot.inforCharacterNow.mana;
		for (int i = 0; i < 2; i++) {
			// Each of the two one-second ticks starts with the hero set next to the bot, so the
			// bot casts the trap on the first and Rampant on the second.
			Place (me, bot.transform.position + new Vector3 (1f, 0f, 0f));
			Game.Run (1f);
		}
		Assert.NotNull (bot.transform.Find ("SkillRampant"));
		// Mana falls by the trap's 12 and Rampant's 5.
		Assert.Equal (mana - 12f - 5f, bot.inforCharacterNow.mana);
		Assert.Equal (("", ""), (ai.CheckCanUseSkill (9), ai.CheckCanUseSkill (15)));
		// Rampant, cast last, is ready again after its 35 s; the trap waits its 50 s.
		Game.Run (35.1f);
		// Rampant alone is ready again, as "SkillAI1", its slot index.
		Assert.Equal (("", "SkillAI1"), (ai.CheckCanUseSkill (9), ai.CheckCanUseSkill (15)));
	}

	[Fact]
	public void ABotWhoseReadySkillRidesTheNextShotStillOpensTheFight ()
	{
		MatchTests.HostAlone (2, 1);
		ChaController me = MatchTests.Hero (0), bot = MatchTests.Hero (1);
		Modules.moneyPlay [1] = 0f;
		bot.skills = new List<GameObject> { SkillPiece (12) };
		Game.Click (570f, 35f);
		float health = me.inforCharacterNow.health;
		// Three one-second ticks with the hero next to the bot; any health loss shows the bot
		// attacked while its skill waited for the next shot.
		for (int i = 0; i < 3; i++) {
			Place (me, bot.transform.position + new Vector3 (1f, 0f, 0f));
			Game.Run (1f);
		}
		Assert.True (me.inforCharacterNow.health < health);
	}
}
