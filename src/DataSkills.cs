/*
 * Holds per-tier balance tables for sixteen hero skills (ids 0 to 15) and the static routines that
 * read, describe and run them in a Photon or legacy Unity network session. GetNumberSkill turns a
 * hero's experience into a tier index and reads one value from the matching table. GetInfoSkill,
 * RunSkillActive and RunSkillTarget all build on that index. Instant skills (2, 3, 6, 7, 8, 10,
 * 13, 15) run through RunSkillActive. Point-targeted skills (5, 9) and the skills accepted by
 * CallSkillBullet are first recorded as pending in the shared Modules.nameHeroSkillUsing,
 * nameButSkillUsing and codeSkillUsing arrays by UpdateStatusSkill, and the targeted ones finish
 * in RunSkillTarget. Non-authoritative peers forward a request to the master client or server,
 * which applies mana, health, gold and experience and then broadcasts to the others; visual
 * effects and helper components are spawned on every peer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Every member is static, so the tables and the pending-skill logic are shared by the whole
/// process. Deriving from MonoBehaviour gives the static methods unqualified access to Instantiate
/// and Destroy.
/// </summary>
public class DataSkills : MonoBehaviour
{
	
//*- 0 -*- Skill DotaOn/SkillInfern.cs
	public static int skill0IndexBullet = 0;
	/// <summary>
	/// These are the tier upper bounds for skill 0. Tier i covers hero levels from the previous
	/// bound plus one up to Level[i], so with {3,6,9,15,25} level 7 falls in tier 2. Every other
	/// skill0 list is read with the same index, so each must have at least as many entries as this
	/// one.
	/// </summary>
	public static List<int> skill0Level = new List<int>(){3,6,9,15,25};
	/// <summary>
	/// Per-tier values are addressed only through the index GetNumberSkill derives: at tier 2 this
	/// skill deals 55 damage for 20 mana at range 6. RunSkillActive and RunSkillTarget never run
	/// skill 0; it is only described here and marked pending through CallSkillBullet.
	/// </summary>
	public static List<float> skill0Damage = new List<float>(){25f,35f,55f,80f,120f};
	public static List<float> skill0Mana = new List<float>(){10f,15f,20f,25f,30f};
	public static List<float> skill0Range = new List<float>(){4f,5f,6f,7f,8f};
	/// <summary>
	/// Cooldowns are whole seconds. GetInfoSkill prints them with the seconds text, and the run
	/// methods pass them to SetButtonCooldown or AIHeroController.SetCooldownSkill.
	/// </summary>
	public static List<int> skill0Cooldown = new List<int>(){15,15,15,15,15};

//*- 1 -*- Skill DotaOn/SkillStorm.cs
	public static int skill1IndexBullet = 1;
	public static List<int> skill1Level = new List<int>(){3,6,9,15,25};
	public static List<float> skill1Damage = new List<float>(){15f,25f,40f,65f,100f};
	/// <summary>
	/// SlowAll is stored as a fraction. GetInfoSkill multiplies it by 100 for display, so 0.35 is
	/// shown as 35%.
	/// </summary>
	public static List<float> skill1SlowAll = new List<float>(){0.35f,0.35f,0.35f,0.35f,0.35f};
	public static List<float> skill1Mana = new List<float>(){10f,15f,20f,25f,30f};
	public static List<float> skill1Range = new List<float>(){4f,5f,6f,7f,8f};
	public static List<int> skill1Cooldown = new List<int>(){17,17,17,17,17};

//*- 2 -*- Skill DotaOn/SkillBlast.cs
	public static int skill2IndexEffect1 = 2;
	/// <summary>
	/// A skill with two or three visuals keeps one listBulletSkill slot per visual. GetBulletSkill
	/// returns them in Effect1, Effect2 order, and callers read them by position as [0] and [1].
	/// </summary>
	public static int skill2IndexEffect2 = 3;
	public static List<int> skill2Level = new List<int>(){3,6,9,15,25};
	public static List<float> skill2Damage = new List<float>(){10f,20f,40f,70f,100f};
	public static List<float> skill2Mana = new List<float>(){10f,14f,18f,22f,26f};
	/// <summary>
	/// This range is the OverlapSphere radius around the caster in RunSkillActive. GetInfoSkill
	/// labels it with the radius text rather than the range text.
	/// </summary>
	public static List<float> skill2Range = new List<float>(){2f,2f,2f,2f,2f};
	public static List<int> skill2Cooldown = new List<int>(){20,20,20,20,20};

//*- 3 -*- Skill DotaOn/SkillCutting.cs
	public static int skill3IndexBullet = 4;
	public static List<int> skill3Level = new List<int>(){3,6,9,15,25};
	/// <summary>
	/// Health is the amount healed per cast. RunSkillActive adds it to the caster and then clamps
	/// the result to the caster's maximum health.
	/// </summary>
	public static List<float> skill3Health = new List<float>(){20f,30f,40f,50f,60f};
	public static List<float> skill3Mana = new List<float>(){5f,8f,12f,17f,22f};
	public static List<int> skill3Cooldown = new List<int>(){20,20,20,20,20};

//*- 4 -*- Skill DotaOn/SkillImpact.cs
	public static int skill4IndexBullet = 5;
	public static List<int> skill4Level = new List<int>(){3,6,9,15,25};
	public static List<float> skill4Damage = new List<float>(){10f,15f,20f,25f,30f};
	/// <summary>
	/// TimeTun is paired with the stun text in GetInfoSkill and printed in seconds. GetNumberSkill
	/// reads it under the key "TimeTun", spelled exactly as here.
	/// </summary>
	public static List<float> skill4TimeTun = new List<float>(){1f,1.5f,2f,2.5f,3f};
	public static List<float> skill4Mana = new List<float>(){10f,12f,14f,16f,18f};
	public static List<float> skill4Range = new List<float>(){5f,5f,5f,5f,5f};
	public static List<int> skill4Cooldown = new List<int>(){22,22,22,22,22};

//*- 5 -*- Skill DotaOn/SkillBackSkill.cs
	public static int skill5IndexEffect1 = 6;
	public static int skill5IndexEffect2 = 7;
	/// <summary>
	/// Skill 5 has only three tiers, ending at levels 5, 10 and 25, so its mana and cooldown lists
	/// need three entries. Unlike most skills, its mana cost and cooldown fall as the tier rises.
	/// </summary>
	public static List<int> skill5Level = new List<int>(){5,10,25};
	public static List<float> skill5Mana = new List<float>(){15f,10f,5f};
	/// <summary>
	/// Each tier has its own cooldown here, so GetInfoSkill prints the cooldown on every row
	/// instead of once after the last row.
	/// </summary>
	public static List<int> skill5Cooldown = new List<int>(){60,45,30};

//*- 6 -*- Skill DotaOn/SkillSphereProtection.cs
	public static int skill6IndexBullet = 8;
	public static List<int> skill6Level = new List<int>(){3,6,9,15,25};
	/// <summary>
	/// RunSkillActive reads only the mana and cooldown lists of skill 6 directly. Armor and
	/// TimeExist are exposed through GetNumberSkill under the keys "Armor" and "TimeExist".
	/// </summary>
	public static List<float> skill6Armor = new List<float>(){5f,7f,10f,15f,20f};
	public static List<float> skill6TimeExist = new List<float>(){15f,15f,15f,15f,15f};
	public static List<float> skill6Mana = new List<float>(){10f,12f,14f,16f,18f};
	public static List<int> skill6Cooldown = new List<int>(){60,60,60,60,60};

//*- 7 -*- Skill DotaOn/SkillInvisible.cs
	public static int skill7IndexBullet = 9;
	public static List<int> skill7Level = new List<int>(){3,6,9,15,25};
	public static List<float> skill7TimeExist = new List<float>(){10f,15f,20f,25f,30f};
	public static List<float> skill7Mana = new List<float>(){8f,10f,12f,14f,16f};
	public static List<int> skill7Cooldown = new List<int>(){60,60,60,60,60};

//*- 8 -*- Skill DotaOn/SkillQuickFeet.cs
	public static int skill8IndexBullet = 10;
	public static List<int> skill8Level = new List<int>(){3,6,9,15,25};
	/// <summary>
	/// SpeedRun is a fraction that GetInfoSkill multiplies by 100 when it builds the row text.
	/// </summary>
	public static List<float> skill8SpeedRun = new List<float>(){0.01f,0.015f,0.02f,0.025f,0.03f};
	public static List<float> skill8TimeExist = new List<float>(){12f,14f,16f,18f,20f};
	public static List<float> skill8Mana = new List<float>(){3f,5f,7f,9f,11f};
	public static List<int> skill8Cooldown = new List<int>(){25,25,25,25,25};

//*- 9 -*- Skill DotaOn/SkillFireTrap.cs
	public static int skill9IndexEffect1 = 11;
	public static int skill9IndexEffect2 = 12;
	public static List<int> skill9Level = new List<int>(){3,6,9,15,25};
	public static List<float> skill9Damage = new List<float>(){30f,40f,60f,90f,130f};
	public static List<float> skill9Mana = new List<float>(){12f,16f,20f,24f,28f};
	public static List<int> skill9Cooldown = new List<int>(){50,50,50,50,50};

//*- 10 -*- Skill DotaOn/SkillPhoenix.cs
	public static int skill10IndexEffect1 = 13;
	public static int skill10IndexEffect2 = 14;
	public static List<int> skill10Level = new List<int>(){5,10,25};
	/// <summary>
	/// Real is a fraction shown as a percentage, so the first tier prints as 25%.
	/// </summary>
	public static List<float> skill10Real = new List<float>(){0.25f,0.5f,1f};
	public static List<float> skill10TimeExist = new List<float>(){20f,30f,40f};
	public static List<float> skill10Mana = new List<float>(){10f,15f,20f};
	public static List<int> skill10Cooldown = new List<int>(){90,90,90};

//*- 11 -*- Skill DotaOn/SkillWormholeCreate.cs
	public static int skill11IndexBullet = 15;
	public static List<int> skill11Level = new List<int>(){5,10,25};
	public static List<float> skill11TimeExist = new List<float>(){30f,40f,50f};
	public static List<float> skill11Mana = new List<float>(){5f,7f,9f};
	public static List<float> skill11Range = new List<float>(){5f,5f,5f};
	public static List<int> skill11Cooldown = new List<int>(){50,50,50};

//*- 12 -*- Skill DotaOn/SkillMoonFormLightmoon.cs
	public static int skill12IndexEffect1 = 16;
	public static int skill12IndexEffect2 = 17;
	public static List<int> skill12Level = new List<int>(){3,6,9,15,25};
	/// <summary>
	/// Damage is printed together with the per-second text, so these values are rates applied over
	/// TimeExist seconds rather than a single hit.
	/// </summary>
	public static List<float> skill12Damage = new List<float>(){2f,3f,4f,5f,6f};
	public static List<float> skill12TimeExist = new List<float>(){15f,20f,25f,30f,35f};
	public static List<float> skill12Mana = new List<float>(){12f,16f,20f,24f,28f};
	public static List<float> skill12Range = new List<float>(){5f,5f,5f,5f,5f};
	public static List<int> skill12Cooldown = new List<int>(){45,45,45,45,45};

//*- 13 -*- Skill DotaOn/SkillExodia.cs
	public static int skill13IndexEffect1 = 18;
	public static int skill13IndexEffect2 = 19;
	/// <summary>
	/// Skill 13 is the only skill with three visuals. RunSkillActive uses the third one as the body
	/// of the summoned clone.
	/// </summary>
	public static int skill13IndexEffect3 = 20;
	public static List<int> skill13Level = new List<int>(){5,10,25};
	public static List<float> skill13Damage = new List<float>(){20f,40f,70f};
	/// <summary>
	/// The first entry is written as 200 without the f suffix. It is an int literal converted
	/// implicitly to float, so the list still holds floats.
	/// </summary>
	public static List<float> skill13Health = new List<float>(){200,300f,500f};
	public static List<float> skill13TimeExist = new List<float>(){20f,40f,60f};
	public static List<float> skill13Mana = new List<float>(){15f,20f,25f};
	public static List<int> skill13Cooldown = new List<int>(){70,70,70};

//*- 14 -*- Skill DotaOn/SkillDurandal.cs
	public static int skill14IndexEffect1 = 21;
	public static int skill14IndexEffect2 = 22;
	public static List<int> skill14Level = new List<int>(){3,6,9,15,25};
	public static List<float> skill14Damage = new List<float>(){5f,7f,9f,11f,13f};
	public static List<float> skill14TimeExist = new List<float>(){7f,10f,13f,16f,19f};
	public static List<float> skill14Mana = new List<float>(){14f,18f,22f,26f,30f};
	public static List<float> skill14Range = new List<float>(){5f,5f,5f,5f,5f};
	public static List<int> skill14Cooldown = new List<int>(){60,60,60,60,60};

//*- 15 -*- Skill DotaOn/SkillRampant.cs
	public static int skill15IndexBullet = 23;
	public static List<int> skill15Level = new List<int>(){3,6,9,15,25};
	/// <summary>
	/// SpeedAttack is a fraction, multiplied by 100 for display in the same way as skill8SpeedRun.
	/// </summary>
	public static List<float> skill15SpeedAttack = new List<float>(){0.01f,0.015f,0.02f,0.025f,0.03f};
	public static List<float> skill15TimeExist = new List<float>(){10f,12f,14f,16f,18f};
	public static List<float> skill15Mana = new List<float>(){5f,7f,9f,11f,13f};
	public static List<int> skill15Cooldown = new List<int>(){35,35,35,35,35};

//*- Name skill target
	public static string codeSkillTarget = "STarget";

//*- Methods Infomation
	public static string GetInfoSkill (int idSkill, float expHero) {
		// Builds a localised description of one skill. With a negative expHero it lists every
		// tier; otherwise it shows only the tier the hero is on. An id of -1, or any id outside 0
		// to 15, yields the empty string.
		string infoBack = string.Empty;
		if (idSkill == -1) return infoBack;
		// Modules.language picks the entry read from each AllTextLanguage array, so every text
		// array used below needs an entry at that index.
		int idLanguage = Modules.language;
		int currentIndex = -1;
		// GetNumberSkill returns the tier index as a float, so it is rounded here. Any
		// non-negative expHero produces an index of 0 or more, which switches the loops below to
		// single-row mode.
		if (expHero >= 0f) currentIndex = Mathf.RoundToInt(GetNumberSkill(idSkill, expHero, "Index"));

		if (idSkill == 0) {
            // indexBegin and indexEnd bound the rows. List mode covers every tier, [0, Count).
            // Current mode covers only [currentIndex, currentIndex + 1).
            int indexBegin = 0, indexEnd = skill0Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				// A tier starts one past the previous tier's bound, and tier 0 starts at level 1.
				// For skill 0 this gives the rows 1–3, 4–6, 7–9, 10–15 and 16–25.
				if (i > 0) levelStart = (skill0Level[i-1] + 1).ToString();
                // The from/to level label is written only in list mode. Single-row mode writes the
                // current-level label instead.
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill0Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				// Floats are concatenated directly into the text, so they are formatted by their
				// default ToString for the running culture.
				infoBack += "+" + skill0Damage[i] + " " + AllTextLanguage.heroDamageText[idLanguage] + ", -" + skill0Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ", +" + skill0Range[i] + " " + AllTextLanguage.heroRangeLowText[idLanguage] + ".";
				// Rows are separated by newlines, and the closing cooldown line is added only
				// after the last row. In list mode that closing line therefore shows the last
				// tier's values.
				if (i < indexEnd-1) infoBack += "\n";
				else infoBack += "\n" + AllTextLanguage.heroCooldownText[idLanguage] + " " + skill0Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
			}
		}
		else if (idSkill == 1) {
			int indexBegin = 0, indexEnd = skill1Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				if (i > 0) levelStart = (skill1Level[i-1] + 1).ToString();
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill1Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				infoBack += "+" + skill1Damage[i] + " " + AllTextLanguage.heroDamageText[idLanguage] + ", -" + skill1Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ", +" + skill1Range[i] + " " + AllTextLanguage.heroRangeLowText[idLanguage] + ".";
				if (i < indexEnd-1) infoBack += "\n";
				else infoBack += "\n" + AllTextLanguage.heroSlowAllText[idLanguage] + " " + skill1SlowAll[i]*100f + "%. " + AllTextLanguage.heroCooldownText[idLanguage] + " " + skill1Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
			}
		}
		else if (idSkill == 2) {
			int indexBegin = 0, indexEnd = skill2Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				if (i > 0) levelStart = (skill2Level[i-1] + 1).ToString();
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill2Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				infoBack += "+" + skill2Damage[i] + " " + AllTextLanguage.heroDamageText[idLanguage] + ", -" + skill2Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ".";
				if (i < indexEnd-1) infoBack += "\n";
				else infoBack += "\n" + AllTextLanguage.heroRadiusAffectedText[idLanguage] + " " + skill2Range[i] + ". " + AllTextLanguage.heroCooldownText[idLanguage] + " " + skill2Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
			}
		}
		else if (idSkill == 3) {
			int indexBegin = 0, indexEnd = skill3Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				if (i > 0) levelStart = (skill3Level[i-1] + 1).ToString();
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill3Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				infoBack += "+" + skill3Health[i] + " " + AllTextLanguage.heroHealthText[idLanguage] + ", -" + skill3Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ".";
				if (i < indexEnd-1) infoBack += "\n";
				else infoBack += "\n" + AllTextLanguage.heroCooldownText[idLanguage] + " " + skill3Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
			}
		}
		else if (idSkill == 4) {
			int indexBegin = 0, indexEnd = skill4Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				if (i > 0) levelStart = (skill4Level[i-1] + 1).ToString();
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill4Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				// The stun duration is printed inside each row, since it changes with the tier;
				// the constant range goes to the closing line.
				infoBack += "+" + skill4Damage[i] + " " + AllTextLanguage.heroDamageText[idLanguage] + ", -" + skill4Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ", " + AllTextLanguage.heroStunText[idLanguage] + " " + skill4TimeTun[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
				if (i < indexEnd-1) infoBack += "\n";
				else infoBack += "\n" + AllTextLanguage.heroRangeText[idLanguage] + " " + skill4Range[i] + ". " + AllTextLanguage.heroCooldownText[idLanguage] + " " + skill4Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
			}
		}
		else if (idSkill == 5) {
			int indexBegin = 0, indexEnd = skill5Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				if (i > 0) levelStart = (skill5Level[i-1] + 1).ToString();
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill5Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				// Skill 5 puts mana and cooldown on every row and adds no closing line, so its
				// text ends with the last row and no trailing newline.
				infoBack += "-" + skill5Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ", " + AllTextLanguage.heroCooldownLowText[idLanguage] + " " + skill5Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
				if (i < indexEnd-1) infoBack += "\n";
			}
		}
		else if (idSkill == 6) {
			int indexBegin = 0, indexEnd = skill6Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				if (i > 0) levelStart = (skill6Level[i-1] + 1).ToString();
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill6Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				infoBack += "+" + skill6Armor[i] + " " + AllTextLanguage.heroArmorText[idLanguage] + ", -" + skill6Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ".";
				if (i < indexEnd-1) infoBack += "\n";
				else infoBack += "\n" + AllTextLanguage.heroEffectiveTimeText[idLanguage] + " " + skill6TimeExist[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + "." + AllTextLanguage.heroCooldownText[idLanguage] + " " + skill6Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
			}
		}
		else if (idSkill == 7) {
			int indexBegin = 0, indexEnd = skill7Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				if (i > 0) levelStart = (skill7Level[i-1] + 1).ToString();
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill7Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				// Skill 7 has no damage figure, so its row opens with the effective duration and
				// then the mana cost.
				infoBack += AllTextLanguage.heroEffectiveTimeText[idLanguage] + " " + skill7TimeExist[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ", -" + skill7Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ".";
				if (i < indexEnd-1) infoBack += "\n";
				else infoBack += "\n" + AllTextLanguage.heroCooldownText[idLanguage] + " " + skill7Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
			}
		}
		else if (idSkill == 8) {
			int indexBegin = 0, indexEnd = skill8Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				if (i > 0) levelStart = (skill8Level[i-1] + 1).ToString();
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill8Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				// The run-speed bonus is scaled by 100 before it is concatenated, so it reads as a
				// whole-number-style amount rather than the stored fraction.
				infoBack += "+" + skill8SpeedRun[i]*100f + " " + AllTextLanguage.heroSpeedRunText[idLanguage] + ", -" + skill8Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ", " + AllTextLanguage.heroTimeText[idLanguage] + " " + skill8TimeExist[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
				if (i < indexEnd-1) infoBack += "\n";
				else infoBack += "\n" + AllTextLanguage.heroCooldownText[idLanguage] + " " + skill8Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
			}
		}
		else if (idSkill == 9) {
			int indexBegin = 0, indexEnd = skill9Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				if (i > 0) levelStart = (skill9Level[i-1] + 1).ToString();
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill9Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				infoBack += "+" + skill9Damage[i] + " " + AllTextLanguage.heroDamageText[idLanguage] + ", -" + skill9Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ".";
				if (i < indexEnd-1) infoBack += "\n";
				else infoBack += "\n" + AllTextLanguage.heroCooldownText[idLanguage] + " " + skill9Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
			}
		}
		else if (idSkill == 10) {
			int indexBegin = 0, indexEnd = skill10Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				if (i > 0) levelStart = (skill10Level[i-1] + 1).ToString();
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill10Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				// Real is scaled to a percentage and formatted explicitly before the percent sign
				// is appended; the duration follows in seconds.
				infoBack += AllTextLanguage.heroRealText[idLanguage] + " " + (skill10Real[i]*100f).ToString() + "%, -" + skill10Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ", " + AllTextLanguage.heroTimeText[idLanguage] + " " + skill10TimeExist[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
				if (i < indexEnd-1) infoBack += "\n";
				else infoBack += "\n" + AllTextLanguage.heroCooldownText[idLanguage] + " " + skill10Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
			}
		}
		else if (idSkill == 11) {
			int indexBegin = 0, indexEnd = skill11Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				if (i > 0) levelStart = (skill11Level[i-1] + 1).ToString();
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill11Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				// Skill 11 shows only cost and duration per row, and its constant range goes on
				// the closing line.
				infoBack += "-" + skill11Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ", " + AllTextLanguage.heroTimeText[idLanguage] + " " + skill11TimeExist[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
				if (i < indexEnd-1) infoBack += "\n";
				else infoBack += "\n" + AllTextLanguage.heroRangeText[idLanguage] + " " + skill11Range[i] + ". " + AllTextLanguage.heroCooldownText[idLanguage] + " " + skill11Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
			}
		}
		else if (idSkill == 12) {
			int indexBegin = 0, indexEnd = skill12Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				if (i > 0) levelStart = (skill12Level[i-1] + 1).ToString();
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill12Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				// Skill 12's damage is followed by the per-second text, so with TimeExist 15 at
				// tier 0 the row describes 2 damage per second for 15 seconds.
				infoBack += "+" + skill12Damage[i] + " " + AllTextLanguage.heroDamageText[idLanguage] + " " + AllTextLanguage.heroPerSecond[idLanguage] + ", -" + skill12Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ", " + AllTextLanguage.heroTimeText[idLanguage] + " " + skill12TimeExist[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
				if (i < indexEnd-1) infoBack += "\n";
				else infoBack += "\n" + AllTextLanguage.heroRangeText[idLanguage] + " " + skill12Range[i] + ". " + AllTextLanguage.heroCooldownText[idLanguage] + " " + skill12Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
			}
		}
		else if (idSkill == 13) {
			int indexBegin = 0, indexEnd = skill13Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				if (i > 0) levelStart = (skill13Level[i-1] + 1).ToString();
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill13Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				// Health and damage here describe the summon that RunSkillActive builds for skill
				// 13 from these same tables.
				infoBack += "+" + skill13Health[i] + " " + AllTextLanguage.heroHealthText[idLanguage] + ", +" + skill13Damage[i] + " " + AllTextLanguage.heroDamageText[idLanguage] + ", -" + skill13Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ", " + AllTextLanguage.heroTimeText[idLanguage] + " " + skill13TimeExist[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
				if (i < indexEnd-1) infoBack += "\n";
				else infoBack += "\n" + AllTextLanguage.heroCooldownText[idLanguage] + " " + skill13Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
			}
		}
		else if (idSkill == 14) {
			int indexBegin = 0, indexEnd = skill14Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				if (i > 0) levelStart = (skill14Level[i-1] + 1).ToString();
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill14Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				infoBack += "+" + skill14Damage[i] + " " + AllTextLanguage.heroDamageText[idLanguage] + " " + AllTextLanguage.heroPerSecond[idLanguage] + ", -" + skill14Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ", " + AllTextLanguage.heroTimeText[idLanguage] + " " + skill14TimeExist[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
				if (i < indexEnd-1) infoBack += "\n";
				else infoBack += "\n" + AllTextLanguage.heroRangeText[idLanguage] + " " + skill14Range[i] + ". " + AllTextLanguage.heroCooldownText[idLanguage] + " " + skill14Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
			}
		}
		else if (idSkill == 15) {
			int indexBegin = 0, indexEnd = skill15Level.Count;
			if (currentIndex >= 0) {indexBegin = currentIndex; indexEnd = indexBegin + 1;}
			
			for (int i = indexBegin; i < indexEnd; i++) {
				string levelStart = "1";
				if (i > 0) levelStart = (skill15Level[i-1] + 1).ToString();
                if (currentIndex < 0) infoBack += AllTextLanguage.heroFromLevelText[idLanguage] + " " + levelStart + " " + AllTextLanguage.heroToLevelText[idLanguage] + " " + skill15Level[i].ToString() + ": ";
                else infoBack += AllTextLanguage.heroCurrentLevelText[idLanguage] + ": ";
				infoBack += "+" + skill15SpeedAttack[i]*100f + " " + AllTextLanguage.heroSpeedAttackText[idLanguage] + ", -" + skill15Mana[i] + " " + AllTextLanguage.heroManaText[idLanguage] + ", " + AllTextLanguage.heroTimeText[idLanguage] + " " + skill15TimeExist[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
				if (i < indexEnd-1) infoBack += "\n";
				else infoBack += "\n" + AllTextLanguage.heroCooldownText[idLanguage] + " " + skill15Cooldown[i] + " " + AllTextLanguage.heroSecondsText[idLanguage] + ".";
			}
		}

		// Unmatched ids fall through every branch, so infoBack is still the empty string here.
		return infoBack;
	}

	/// <summary>
	/// Returns one value of a skill at the hero's current tier. Modules.GetLevelFromExp turns the
	/// experience into a level, the first tier whose upper bound is at least that level is chosen,
	/// and typeNumber picks which list to read. The key "Index" returns the tier position itself.
	/// For skill 0 at level 10: 10 exceeds 3, 6 and 9 but not 15, so "Index" gives 3 and "Damage"
	/// gives 80.
	/// </summary>
	public static float GetNumberSkill(int idSkill, float expHero, string typeNumber) {
		float indexBack = 0f;
		// The id -1 means no skill and returns 0 immediately. Ids outside 0 to 15 also end with 0,
		// because no branch matches.
		if (idSkill == -1) return indexBack;

		int levelHero = Modules.GetLevelFromExp(expHero, true);
		
		if (idSkill == 0) {
			for (int i = 0; i < skill0Level.Count; i++) {
				// Bounds are ascending and inclusive, so the first match is the hero's tier. A
				// level above the last bound matches nothing, and the result stays 0.
				if (levelHero <= skill0Level[i]) {
					// Cooldowns and the index are ints widened to float here. Callers convert them
					// back with a cast or Mathf.RoundToInt.
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "Damage") indexBack = skill0Damage[i];
					else if (typeNumber == "Mana") indexBack = skill0Mana[i];
					else if (typeNumber == "Range") indexBack = skill0Range[i];
					else if (typeNumber == "Cooldown") indexBack = skill0Cooldown[i];
					
					// The loop breaks even when typeNumber matches no key, so an unknown or
					// misspelt key returns 0 instead of reading a later tier.
					break;
				}
			}
		}
		else if (idSkill == 1) {
			for (int i = 0; i < skill1Level.Count; i++) {
				if (levelHero <= skill1Level[i]) {
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "Damage") indexBack = skill1Damage[i];
					else if (typeNumber == "SlowAll") indexBack = skill1SlowAll[i];
					else if (typeNumber == "Mana") indexBack = skill1Mana[i];
					else if (typeNumber == "Range") indexBack = skill1Range[i];
					else if (typeNumber == "Cooldown") indexBack = skill1Cooldown[i];
					
					break;
				}
			}
		}
		else if (idSkill == 2) {
			for (int i = 0; i < skill2Level.Count; i++) {
				if (levelHero <= skill2Level[i]) {
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "Damage") indexBack = skill2Damage[i];
					else if (typeNumber == "Mana") indexBack = skill2Mana[i];
					else if (typeNumber == "Range") indexBack = skill2Range[i];
					else if (typeNumber == "Cooldown") indexBack = skill2Cooldown[i];
					
					break;
				}
			}
		}
		else if (idSkill == 3) {
			for (int i = 0; i < skill3Level.Count; i++) {
				if (levelHero <= skill3Level[i]) {
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "Health") indexBack = skill3Health[i];
					else if (typeNumber == "Mana") indexBack = skill3Mana[i];
					else if (typeNumber == "Cooldown") indexBack = skill3Cooldown[i];
					
					break;
				}
			}
		}
		else if (idSkill == 4) {
			for (int i = 0; i < skill4Level.Count; i++) {
				if (levelHero <= skill4Level[i]) {
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "Damage") indexBack = skill4Damage[i];
					else if (typeNumber == "TimeTun") indexBack = skill4TimeTun[i];
					else if (typeNumber == "Mana") indexBack = skill4Mana[i];
					else if (typeNumber == "Range") indexBack = skill4Range[i];
					else if (typeNumber == "Cooldown") indexBack = skill4Cooldown[i];
					
					break;
				}
			}
		}
		else if (idSkill == 5) {
			for (int i = 0; i < skill5Level.Count; i++) {
				if (levelHero <= skill5Level[i]) {
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "Mana") indexBack = skill5Mana[i];
					else if (typeNumber == "Cooldown") indexBack = skill5Cooldown[i];
					
					break;
				}
			}
		}
		else if (idSkill == 6) {
			for (int i = 0; i < skill6Level.Count; i++) {
				if (levelHero <= skill6Level[i]) {
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "Armor") indexBack = skill6Armor[i];
					else if (typeNumber == "TimeExist") indexBack = skill6TimeExist[i];
					else if (typeNumber == "Mana") indexBack = skill6Mana[i];
					else if (typeNumber == "Cooldown") indexBack = skill6Cooldown[i];
					
					break;
				}
			}
		}
		else if (idSkill == 7) {
			for (int i = 0; i < skill7Level.Count; i++) {
				if (levelHero <= skill7Level[i]) {
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "TimeExist") indexBack = skill7TimeExist[i];
					else if (typeNumber == "Mana") indexBack = skill7Mana[i];
					else if (typeNumber == "Cooldown") indexBack = skill7Cooldown[i];
					
					break;
				}
			}
		}
		else if (idSkill == 8) {
			for (int i = 0; i < skill8Level.Count; i++) {
				if (levelHero <= skill8Level[i]) {
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "SpeedRun") indexBack = skill8SpeedRun[i];
					else if (typeNumber == "TimeExist") indexBack = skill8TimeExist[i];
					else if (typeNumber == "Mana") indexBack = skill8Mana[i];
					else if (typeNumber == "Cooldown") indexBack = skill8Cooldown[i];
					
					break;
				}
			}
		}
		else if (idSkill == 9) {
			for (int i = 0; i < skill9Level.Count; i++) {
				if (levelHero <= skill9Level[i]) {
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "Damage") indexBack = skill9Damage[i];
					else if (typeNumber == "Mana") indexBack = skill9Mana[i];
					else if (typeNumber == "Cooldown") indexBack = skill9Cooldown[i];
					
					break;
				}
			}
		}
		else if (idSkill == 10) {
			for (int i = 0; i < skill10Level.Count; i++) {
				if (levelHero <= skill10Level[i]) {
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "Real") indexBack = skill10Real[i];
					else if (typeNumber == "TimeExist") indexBack = skill10TimeExist[i];
					else if (typeNumber == "Mana") indexBack = skill10Mana[i];
					else if (typeNumber == "Cooldown") indexBack = skill10Cooldown[i];
					
					break;
				}
			}
		}
		else if (idSkill == 11) {
			for (int i = 0; i < skill11Level.Count; i++) {
				if (levelHero <= skill11Level[i]) {
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "TimeExist") indexBack = skill11TimeExist[i];
					else if (typeNumber == "Mana") indexBack = skill11Mana[i];
					else if (typeNumber == "Range") indexBack = skill11Range[i];
					else if (typeNumber == "Cooldown") indexBack = skill11Cooldown[i];
					
					break;
				}
			}
		}
		else if (idSkill == 12) {
			for (int i = 0; i < skill12Level.Count; i++) {
				if (levelHero <= skill12Level[i]) {
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "Damage") indexBack = skill12Damage[i];
					else if (typeNumber == "TimeExist") indexBack = skill12TimeExist[i];
					else if (typeNumber == "Mana") indexBack = skill12Mana[i];
					else if (typeNumber == "Range") indexBack = skill12Range[i];
					else if (typeNumber == "Cooldown") indexBack = skill12Cooldown[i];
					
					break;
				}
			}
		}
		else if (idSkill == 13) {
			for (int i = 0; i < skill13Level.Count; i++) {
				if (levelHero <= skill13Level[i]) {
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "Health") indexBack = skill13Health[i];
					else if (typeNumber == "Damage") indexBack = skill13Damage[i];
					else if (typeNumber == "TimeExist") indexBack = skill13TimeExist[i];
					else if (typeNumber == "Mana") indexBack = skill13Mana[i];
					else if (typeNumber == "Cooldown") indexBack = skill13Cooldown[i];
					
					break;
				}
			}
		}
		else if (idSkill == 14) {
			for (int i = 0; i < skill14Level.Count; i++) {
				if (levelHero <= skill14Level[i]) {
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "Damage") indexBack = skill14Damage[i];
					else if (typeNumber == "TimeExist") indexBack = skill14TimeExist[i];
					else if (typeNumber == "Mana") indexBack = skill14Mana[i];
					else if (typeNumber == "Range") indexBack = skill14Range[i];
					else if (typeNumber == "Cooldown") indexBack = skill14Cooldown[i];
					
					break;
				}
			}
		}
		else if (idSkill == 15) {
			for (int i = 0; i < skill15Level.Count; i++) {
				if (levelHero <= skill15Level[i]) {
					if (typeNumber == "Index") indexBack = i;
					else if (typeNumber == "SpeedAttack") indexBack = skill15SpeedAttack[i];
					else if (typeNumber == "TimeExist") indexBack = skill15TimeExist[i];
					else if (typeNumber == "Mana") indexBack = skill15Mana[i];
					else if (typeNumber == "Cooldown") indexBack = skill15Cooldown[i];
					
					break;
				}
			}
		}

		// The result is always a float. Callers that need a tier index or a number of seconds cast
		// or round it back.
		return indexBack;
	}

	/// <summary>
	/// Collects the prefab references a skill uses from PageMapDota.listBulletSkill on the main
	/// camera, using the index fields above. Each call builds a fresh list. An id outside -1 to 15
	/// returns an empty list, so indexing [0] on it would throw.
	/// </summary>
	public static List<GameObject> GetBulletSkill(int idSkill, GameObject bulletReplace = null) {
		List<GameObject> listBack = new List<GameObject>();
		// With -1 the caller's bulletReplace comes back as a one-element list and the camera is
		// never touched. That element is null when no bulletReplace was given.
		if (idSkill == -1) {
			List<GameObject> list = new List<GameObject>();
			list.Add(bulletReplace);
			return list;
		}
		
		// This needs Camera.main to exist and carry a PageMapDota whose listBulletSkill covers
		// every slot from 0 to 23; otherwise the lookups below fail.
		PageMapDota mapDota = Camera.main.GetComponent<PageMapDota>();
		if (idSkill == 0) {
			listBack.Add(mapDota.listBulletSkill[skill0IndexBullet]);
		}
		else if (idSkill == 1) {
			listBack.Add(mapDota.listBulletSkill[skill1IndexBullet]);
		}
		else if (idSkill == 2) {
			// Order matters to callers. [0] is the starting effect. [1] is placed on targets or at
			// the teleport point, used as the fire trap's end effect, or used as a clone's
			// effectDestroy.
			listBack.Add(mapDota.listBulletSkill[skill2IndexEffect1]);
			listBack.Add(mapDota.listBulletSkill[skill2IndexEffect2]);
		}
		else if (idSkill == 3) {
			listBack.Add(mapDota.listBulletSkill[skill3IndexBullet]);
		}
		else if (idSkill == 4) {
			listBack.Add(mapDota.listBulletSkill[skill4IndexBullet]);
		}
		else if (idSkill == 5) {
			listBack.Add(mapDota.listBulletSkill[skill5IndexEffect1]);
			listBack.Add(mapDota.listBulletSkill[skill5IndexEffect2]);
		}
		else if (idSkill == 6) {
			listBack.Add(mapDota.listBulletSkill[skill6IndexBullet]);
		}
		else if (idSkill == 7) {
			listBack.Add(mapDota.listBulletSkill[skill7IndexBullet]);
		}
		else if (idSkill == 8) {
			listBack.Add(mapDota.listBulletSkill[skill8IndexBullet]);
		}
        else if (idSkill == 9) {
            listBack.Add(mapDota.listBulletSkill[skill9IndexEffect1]);
			listBack.Add(mapDota.listBulletSkill[skill9IndexEffect2]);
        }
        else if (idSkill == 10) {
            listBack.Add(mapDota.listBulletSkill[skill10IndexEffect1]);
			listBack.Add(mapDota.listBulletSkill[skill10IndexEffect2]);
        }
        else if (idSkill == 11) {
            listBack.Add(mapDota.listBulletSkill[skill11IndexBullet]);
        }
        else if (idSkill == 12) {
			listBack.Add(mapDota.listBulletSkill[skill12IndexEffect1]);
			listBack.Add(mapDota.listBulletSkill[skill12IndexEffect2]);
		}
        else if (idSkill == 13) {
			// The third slot is the summon's body in RunSkillActive, so skill 13 must keep exactly
			// this order.
			listBack.Add(mapDota.listBulletSkill[skill13IndexEffect1]);
			listBack.Add(mapDota.listBulletSkill[skill13IndexEffect2]);
			listBack.Add(mapDota.listBulletSkill[skill13IndexEffect3]);
		}
        else if (idSkill == 14) {
			listBack.Add(mapDota.listBulletSkill[skill14IndexEffect1]);
			listBack.Add(mapDota.listBulletSkill[skill14IndexEffect2]);
		}
        else if (idSkill == 15) {
            listBack.Add(mapDota.listBulletSkill[skill15IndexBullet]);
        }
		
		return listBack;
	}
	
	
//*- Methods running
	public static void RunSkillActive(List<string> value, GameObject skiller, int indexPlayer, bool checkSend, float valueShow) {
		// value[0] is the name of the button or AI slot that fired the skill, and value[1] is the
		// skill id. Only the instant skills in the list are handled; any other id returns with no
		// effect.
		int idSkill = int.Parse(value[1]);
		if (new List<int>{2,3,6,7,8,10,13,15}.Contains(idSkill) == false) return;

		// code re-joins value with ';' for the RPCs, so {"InGameButSkill2","3"} becomes
		// "InGameButSkill2;3". When checkSend is false, code stays empty.
		string code = string.Empty;
		// checkSend marks a call that must first be forwarded. A call with it false skips straight
		// to running the skill with the valueShow it was given.
		if (checkSend) {
			for (int i = 0; i < value.Count; i++) {
				code += value[i];
				if (i < value.Count-1) code += ";";
			}

			// For the local player, the button of the pending skill is reset and the shared
			// pending state is cleared. Because checkCancel is false, UpdateStatusSkill never
			// reads value, so passing null is accepted there.
			if (indexPlayer == Modules.indexMyPlayer) {
				Buttons[] allButton_B = Camera.main.GetComponents<Buttons>();
				foreach (Buttons butNow_B in allButton_B) {
					if (butNow_B.btnName == Modules.nameButSkillUsing[indexPlayer]) {
						butNow_B.ResetButton(false);
						break;
					}
				}
				
				UpdateStatusSkill(null, null, indexPlayer, true, false);
			}

			// Under Photon, a non-master client asks the master to run the skill, and only the
			// master continues. Under legacy networking, a client asks the server, and every peer
			// that is not the server returns here.
			if (Modules.onlineMode) {
				if (PhotonNetwork.isNonMasterClientInRoom && Modules.networkManager != null) Modules.networkManager.transform.GetComponent<PhotonView>().RPC("AskedRunSkillActiveP", PhotonTargets.MasterClient, code, skiller.name, indexPlayer);
				if (PhotonNetwork.isMasterClient == false) return;
			}
			else {
				if (Network.isClient && Modules.networkManager != null) Modules.networkManager.transform.GetComponent<NetworkView>().RPC("AskedRunSkillActive", RPCMode.Server, code, skiller.name, indexPlayer);
				if (Network.isServer == false) return;
			}
		}

		// indexLevel is the tier for the caster's experience at this moment. Every table read
		// below uses it, so a level-up later does not change this cast.
		ChaController chaCon_RanS = skiller.GetComponent<ChaController>();
		int indexLevel = (int)GetNumberSkill(idSkill, chaCon_RanS.inforCharacterNow.experience, "Index");
		
		int timeCoolDown = 0;
		// typeServerRan is true only on the Photon master client or the legacy server. Only that
		// peer changes health, mana, gold and experience, and only it broadcasts the result.
		bool typeServerRan = true;
		if (Modules.onlineMode) {
			if (PhotonNetwork.isMasterClient == false) typeServerRan = false;
		}
		else {
			if (Network.isServer == false) typeServerRan = false;
		}
		
		if (idSkill == 2) {
			timeCoolDown = skill2Cooldown[indexLevel];
			if (typeServerRan) chaCon_RanS.SetSkill();

			GameObject objEffect = GetBulletSkill(idSkill)[0];
			// Visual effects are spawned on every peer, but only when the caster's show flag is
			// set.
			if (objEffect != null && chaCon_RanS.inforCharacterNow.show) Instantiate(objEffect, skiller.transform.position, Quaternion.identity);
			
			// Damage hits every collider within the tier's radius except the caster. A character
			// is affected only when it belongs to another team and its allowAtk flag is set.
			Collider[] hit_RanS = Physics.OverlapSphere(skiller.transform.position, skill2Range[indexLevel]);
			float moneyKill = 0f;
			for (int i = 0; i < hit_RanS.Length; i++) {
				if (hit_RanS[i].gameObject == skiller.transform.gameObject) continue;
				
				ChaController otherCha = hit_RanS[i].gameObject.GetComponent<ChaController>();
				if (otherCha != null && chaCon_RanS.inforCharacterNow.team != otherCha.inforCharacterNow.team && otherCha.inforCharacterNow.allowAtk) {
					if (typeServerRan) {
						// Health is lowered directly, and CheckIsDeath then decides whether this
						// hit killed the target. Rewards are granted only on the authoritative
						// peer.
						otherCha.inforCharacterNow.health -= skill2Damage[indexLevel];
						if (otherCha.CheckIsDeath()) {
							//*- Gold Killed (Vang Gold khi danh chet)
							moneyKill += Mathf.RoundToInt(UnityEngine.Random.Range(otherCha.inforCharacterNow.bonusMoney.x, otherCha.inforCharacterNow.bonusMoney.y) + Modules.GetExtendGoldKill(otherCha));
							//*- Exp Killed (EXP khi danh chet)
							int expKill = Mathf.RoundToInt(UnityEngine.Random.Range(otherCha.inforCharacterNow.bonusExp.x, otherCha.inforCharacterNow.bonusExp.y) + Modules.GetExtendExpKill(otherCha));
							// Gold from all kills is summed and paid once after the loop, while
							// experience is added to the caster per kill. Each reward is a random
							// value in the target's bonus range plus the Modules extension,
							// rounded; a range of (10,20) with an extension of 5 gives 15 to 25.
							chaCon_RanS.inforCharacterNow.experience += expKill;
							//*- Check Trophy (Trophy)
							if (otherCha.inforCharacterNow.isHero) Modules.inforTrophy[indexPlayer].killHero ++;
							else Modules.inforTrophy[indexPlayer].killCreep ++;
						}
					}

					// The hit effect appears on every affected target on every peer, whether the
					// target died or not.
					GameObject objEffect2 = GetBulletSkill(idSkill)[1];
					if (objEffect2 != null && otherCha.inforCharacterNow.show) Instantiate(objEffect2, otherCha.gameObject.transform.position, Quaternion.identity);
				}
			}
			
			if (typeServerRan) {
				// Mana is deducted after the damage loop. valueShow is then overwritten with the
				// gold earned, so the broadcast carries that amount to the other peers.
				chaCon_RanS.inforCharacterNow.mana -= skill2Mana[indexLevel];
				
				//*- Gold (Vang)
				Modules.moneyPlay[indexPlayer] += moneyKill;
				//*- Gold Show
				valueShow = moneyKill;
				
				// Other peers receive the same code, skiller name, player index and valueShow. The
				// valueShow parameter is the only way a non-authoritative call of this method
				// learns the amount to show, since it never computes the amount itself.
				if (Modules.onlineMode) {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendRunSkillActiveP", PhotonTargets.Others, code, skiller.name, indexPlayer, valueShow);
				}
				else {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendRunSkillActive", RPCMode.Others, code, skiller.name, indexPlayer, valueShow);
				}
			}
			
			// The yellow gold popup appears only for the local player, and only when some gold was
			// earned.
			if (indexPlayer == Modules.indexMyPlayer && valueShow > 0f) ShowMessageHit.RunMessageHit(Modules.PointShowMessage(skiller), "+" + valueShow.ToString(), new Color(1f,1f,0f,1f), 0.9f, true);
		}
		else if (idSkill == 3) {
			timeCoolDown = skill3Cooldown[indexLevel];
			if (typeServerRan) chaCon_RanS.SetSkill();
			
			GameObject objEffect = GetBulletSkill(idSkill)[0];
			if (objEffect != null && chaCon_RanS.inforCharacterNow.show) Instantiate(objEffect, skiller.transform.position, Quaternion.identity);
			
			if (typeServerRan) {
				// Maximum health comes from Modules.HandleNumPer applied to buffHealth. The heal
				// is clamped to it, so at tier 0 a caster at 90 of 100 health gains only 10, even
				// though +20 is shown.
				float maxHealthNow = Modules.HandleNumPer(chaCon_RanS.inforCharacterUse.buffHealth);
				valueShow = skill3Health[indexLevel];
				chaCon_RanS.inforCharacterNow.health += valueShow;
				if (chaCon_RanS.inforCharacterNow.health > maxHealthNow) chaCon_RanS.inforCharacterNow.health = maxHealthNow;
				chaCon_RanS.inforCharacterNow.mana -= skill3Mana[indexLevel];
				
				if (Modules.onlineMode) {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendRunSkillActiveP", PhotonTargets.Others, code, skiller.name, indexPlayer, valueShow);
				}
				else {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendRunSkillActive", RPCMode.Others, code, skiller.name, indexPlayer, valueShow);
				}
			}
			
			if (indexPlayer == Modules.indexMyPlayer && valueShow > 0f) {
				Vector3 posiView = skiller.transform.position;
				// The popup rises two thirds of the caster's BoxCollider height above its pivot,
				// so the caster needs a BoxCollider for this step.
				posiView.y += skiller.GetComponent<BoxCollider>().size.y/3f*2f;
				ShowMessageHit.RunMessageHit(posiView, "+" + valueShow.ToString(), new Color(0f,1f,0f,1f), 0.9f, true);
			}
		}
		else if (idSkill == 6) {
			timeCoolDown = skill6Cooldown[indexLevel];
			if (typeServerRan) chaCon_RanS.SetSkill();
			
			// The protection runs as a component on a named child of the caster. It is created on
			// every peer and is destroyed together with the caster.
			GameObject objSkillSphereProtection = new GameObject();
			objSkillSphereProtection.name = "SkillSphereProtection";
			objSkillSphereProtection.transform.parent = chaCon_RanS.gameObject.transform;
			
			SkillSphereProtection skillSphereProtection = objSkillSphereProtection.AddComponent<SkillSphereProtection>();
			skillSphereProtection.chaCon = chaCon_RanS;
			skillSphereProtection.effectSkill = GetBulletSkill(idSkill)[0];
			
			if (typeServerRan) {
				chaCon_RanS.inforCharacterNow.mana -= skill6Mana[indexLevel];
				if (Modules.onlineMode) {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendRunSkillActiveP", PhotonTargets.Others, code, skiller.name, indexPlayer, valueShow);
				}
				else {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendRunSkillActive", RPCMode.Others, code, skiller.name, indexPlayer, valueShow);
				}
			}
		}
		else if (idSkill == 7) {
			timeCoolDown = skill7Cooldown[indexLevel];
			if (typeServerRan) chaCon_RanS.SetSkill();
			
			// Invisibility is added to the caster's own GameObject, unlike skills 6, 8 and 15,
			// which use a named child object.
			SkillInvisible skillInvisible = chaCon_RanS.gameObject.AddComponent<SkillInvisible>();
			skillInvisible.chaCon = chaCon_RanS;
			skillInvisible.effectSkill = GetBulletSkill(idSkill)[0];
			
			if (typeServerRan) {
				chaCon_RanS.inforCharacterNow.mana -= skill7Mana[indexLevel];
				if (Modules.onlineMode) {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendRunSkillActiveP", PhotonTargets.Others, code, skiller.name, indexPlayer, valueShow);
				}
				else {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendRunSkillActive", RPCMode.Others, code, skiller.name, indexPlayer, valueShow);
				}
			}
		}
		else if (idSkill == 8) {
			timeCoolDown = skill8Cooldown[indexLevel];
			if (typeServerRan) chaCon_RanS.SetSkill();
			
			// Quick Feet follows the same pattern as the sphere: a named child carries the
			// component, which receives the caster and its effect prefab.
			GameObject objSkillQuickFeet = new GameObject();
			objSkillQuickFeet.name = "SkillQuickFeet";
			objSkillQuickFeet.transform.parent = chaCon_RanS.gameObject.transform;
			
			SkillQuickFeet skillQuickFeet = objSkillQuickFeet.AddComponent<SkillQuickFeet>();
			skillQuickFeet.chaCon = chaCon_RanS;
			skillQuickFeet.effectSkill = GetBulletSkill(idSkill)[0];
			
			if (typeServerRan) {
				chaCon_RanS.inforCharacterNow.mana -= skill8Mana[indexLevel];
				if (Modules.onlineMode) {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendRunSkillActiveP", PhotonTargets.Others, code, skiller.name, indexPlayer, valueShow);
				}
				else {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendRunSkillActive", RPCMode.Others, code, skiller.name, indexPlayer, valueShow);
				}
			}
		}
		else if (idSkill == 10) {
			timeCoolDown = skill10Cooldown[indexLevel];
			if (typeServerRan) chaCon_RanS.SetSkill();
			
			// A temporary child at local (0,0,1) turns "one unit in front of the caster" into a
			// world position. Destroy only takes effect at the end of the frame, so the position
			// can be read before it goes.
			GameObject objPoint_B = new GameObject();
			objPoint_B.transform.parent = chaCon_RanS.gameObject.transform;
			objPoint_B.transform.localPosition = new Vector3(0f,0f,1f);
			Vector3 posiStart = objPoint_B.transform.position;
			Destroy(objPoint_B);

			GameObject objClone_B = new GameObject();
			// The clone is put on the "MCG-Character" layer and placed under the caster's parent,
			// so it sits beside the caster rather than inside it.
			objClone_B.layer = LayerMask.NameToLayer("MCG-Character");
			objClone_B.transform.position = posiStart;
			objClone_B.transform.rotation = chaCon_RanS.transform.rotation;
			objClone_B.transform.parent = chaCon_RanS.transform.parent;
			// The authoritative peer names the clone after the caster plus the clone's instance ID
			// and sends that ID as valueShow. Other peers append the received valueShow instead of
			// their own ID, so the clone gets the same name on every peer.
			if (typeServerRan) {
				valueShow = objClone_B.GetInstanceID();
				objClone_B.name = chaCon_RanS.gameObject.name + valueShow.ToString();
			}
			else objClone_B.name = chaCon_RanS.gameObject.name + valueShow.ToString();
			
			GameObject objEffectStartSkill = GetBulletSkill(idSkill)[0];
			if (objEffectStartSkill != null && chaCon_RanS.inforCharacterNow.show) Instantiate(objEffectStartSkill, objClone_B.transform.position, Quaternion.identity);
			
			// The clone reuses the caster's body, weapon and attack references. The item lists are
			// filled with the same GameObject references, one by one.
			ChaController clonChaCon = objClone_B.AddComponent<ChaController>();
			clonChaCon.onlyShow = chaCon_RanS.onlyShow;
			clonChaCon.houseType = chaCon_RanS.houseType;
			clonChaCon.effectDestroy = GetBulletSkill(idSkill)[1];
			clonChaCon.body = chaCon_RanS.body;
			foreach (GameObject itemGo_B in chaCon_RanS.items) clonChaCon.items.Add(itemGo_B);
			foreach (GameObject itemGameGo_B in chaCon_RanS.itemsGame) clonChaCon.itemsGame.Add(itemGameGo_B);
			clonChaCon.weapon = chaCon_RanS.weapon;
			clonChaCon.attackBullet = chaCon_RanS.attackBullet;
			clonChaCon.attackCollider = chaCon_RanS.attackCollider;
			clonChaCon.resetInfoStart = false;
			// The stat block is rebuilt from the caster's buff fields, so the clone starts with
			// the caster's current buffs.
			clonChaCon.inforCharacterUse = new StructureHeros(chaCon_RanS.inforCharacterUse.buffHealth, chaCon_RanS.inforCharacterUse.buffMana, chaCon_RanS.inforCharacterUse.buffDame, chaCon_RanS.inforCharacterUse.buffArmor, chaCon_RanS.inforCharacterUse.buffRunSpeed, chaCon_RanS.inforCharacterUse.buffAttackSpeed, chaCon_RanS.inforCharacterUse.buffMiss, chaCon_RanS.inforCharacterUse.buffRegenHealth, chaCon_RanS.inforCharacterUse.buffRegenMana, chaCon_RanS.inforCharacterUse.buffRegenHealthHit, chaCon_RanS.inforCharacterUse.buffRegenManaHit, chaCon_RanS.inforCharacterUse.buffXdame, chaCon_RanS.inforCharacterUse.buffSlowAttack, chaCon_RanS.inforCharacterUse.buffSlowRun);
			// The current state is built from the caster's values, except for two Vector2
			// arguments. They are zero here, while the Exodia summon passes (50,70) and (20,30) in
			// those places.
			clonChaCon.inforCharacterNow = new StructureHerosNow(chaCon_RanS.inforCharacterNow.name, chaCon_RanS.inforCharacterNow.isHero, chaCon_RanS.inforCharacterNow.experience, chaCon_RanS.inforCharacterNow.health, chaCon_RanS.inforCharacterNow.mana, chaCon_RanS.inforCharacterNow.team, chaCon_RanS.inforCharacterNow.active, chaCon_RanS.inforCharacterNow.show, chaCon_RanS.inforCharacterNow.iconMap, Vector2.zero, Vector2.zero, chaCon_RanS.inforCharacterNow.allowAtk);
			
			TitleCharacter titleCha = objClone_B.AddComponent<TitleCharacter>();
			titleCha.radiusActive = 5f;
			// The caster must carry TitleCharacter and RegisterFogOfWar, because the clone copies
			// its title prefabs and team number from them.
			titleCha.titleCharacterHero = chaCon_RanS.gameObject.GetComponent<TitleCharacter>().titleCharacterHero;
			titleCha.titleCharacterOther = chaCon_RanS.gameObject.GetComponent<TitleCharacter>().titleCharacterOther;
			titleCha.effectLevelUp = chaCon_RanS.gameObject.GetComponent<TitleCharacter>().effectLevelUp;
			titleCha.nameColor = new List<InputColorNameTeam> {new InputColorNameTeam(1,Color.green),new InputColorNameTeam(2,Color.red)};

			RegisterFogOfWar regFog = objClone_B.AddComponent<RegisterFogOfWar>();
            regFog.numberTeam = chaCon_RanS.gameObject.GetComponent<RegisterFogOfWar>().numberTeam;
			regFog.radiusFog = 5f;
			
			// SkillClone receives the caster on every peer, so every peer's clone is linked to the
			// same hero.
			SkillClone skillClone = objClone_B.AddComponent<SkillClone>();
			skillClone.chaCon = chaCon_RanS;
			
			if (typeServerRan) {
				// AI control is added only on the authoritative peer. It copies timeRequest from
				// the caster's AIAutoAttack, which must exist, and usingNow from
				// Modules.autoHandle for this player.
				AIAutoAttack autoClone = objClone_B.AddComponent<AIAutoAttack>();
				autoClone.timeRequest = chaCon_RanS.gameObject.GetComponent<AIAutoAttack>().timeRequest;
				autoClone.usingNow = Modules.autoHandle[indexPlayer];
			
				chaCon_RanS.inforCharacterNow.mana -= skill10Mana[indexLevel];
				if (Modules.onlineMode) {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendRunSkillActiveP", PhotonTargets.Others, code, skiller.name, indexPlayer, valueShow);
				}
				else {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendRunSkillActive", RPCMode.Others, code, skiller.name, indexPlayer, valueShow);
				}
			}
		}
		else if (idSkill == 13) {
			timeCoolDown = skill13Cooldown[indexLevel];
			if (typeServerRan) chaCon_RanS.SetSkill();
			
			GameObject objPoint_B = new GameObject();
			objPoint_B.transform.parent = chaCon_RanS.gameObject.transform;
			objPoint_B.transform.localPosition = new Vector3(0f,0f,1f);
			Vector3 posiStart = objPoint_B.transform.position;
			Destroy(objPoint_B);

			GameObject objClone_B = new GameObject();
			objClone_B.layer = LayerMask.NameToLayer("MCG-Character");
			objClone_B.transform.position = posiStart;
			objClone_B.transform.rotation = chaCon_RanS.transform.rotation;
			objClone_B.transform.parent = chaCon_RanS.transform.parent;
			if (typeServerRan) {
				valueShow = objClone_B.GetInstanceID();
				// "Exodia" is inserted into the name, so this summon's name cannot clash with a
				// skill 10 clone of the same hero. The instance-ID handshake works as for skill
				// 10.
				objClone_B.name = chaCon_RanS.gameObject.name + "Exodia" + valueShow.ToString();
			}
			else objClone_B.name = chaCon_RanS.gameObject.name + "Exodia" + valueShow.ToString();
			
			GameObject objEffectStartSkill = GetBulletSkill(idSkill)[0];
			if (objEffectStartSkill != null && chaCon_RanS.inforCharacterNow.show) Instantiate(objEffectStartSkill, objClone_B.transform.position, Quaternion.identity);
			
			ChaController clonChaCon = objClone_B.AddComponent<ChaController>();
			clonChaCon.onlyShow = chaCon_RanS.onlyShow;
			// The summon's stats come from fixed values and the skill 13 tables, not from the
			// caster.
			clonChaCon.houseType = false;
			clonChaCon.effectDestroy = GetBulletSkill(idSkill)[1];
			clonChaCon.containtEffectDestroy = "Bip001 Spine";
			// The third prefab from GetBulletSkill becomes the summon's body, which is why skill
			// 13 stores three slots.
			clonChaCon.body = GetBulletSkill(idSkill)[2];
			clonChaCon.attackBullet = chaCon_RanS.attackBullet;
			clonChaCon.attackCollider = chaCon_RanS.attackCollider;
			clonChaCon.resetInfoStart = false;
			// Tier health fills the first component of the health vector and tier damage fills the
			// first two components of the damage vector. The remaining arguments are constants.
			clonChaCon.inforCharacterUse = new StructureHeros(new Vector2(skill13Health[indexLevel],0f), Vector2.zero, new Vector4(skill13Damage[indexLevel],skill13Damage[indexLevel],0f,0f), Vector2.zero, new Vector2(0.05f,0f), new Vector2(0.05f,0f), 0f, new Vector2(3f,0f), Vector3.zero, Vector2.zero, Vector2.zero, Vector2.zero, Vector3.zero, Vector3.zero);
			// The summon starts with experience 0, mana 0, isHero false and no map icon, and its
			// health is the tier value. It keeps the caster's team, active, show and allowAtk
			// flags.
			clonChaCon.inforCharacterNow = new StructureHerosNow(chaCon_RanS.inforCharacterNow.name, false, 0f, skill13Health[indexLevel], 0f, chaCon_RanS.inforCharacterNow.team, chaCon_RanS.inforCharacterNow.active, chaCon_RanS.inforCharacterNow.show, null, new Vector2(50f,70f), new Vector2(20f,30f), chaCon_RanS.inforCharacterNow.allowAtk);
			
			TitleCharacter titleCha = objClone_B.AddComponent<TitleCharacter>();
			titleCha.radiusActive = 5f;
			titleCha.titleCharacterHero = chaCon_RanS.gameObject.GetComponent<TitleCharacter>().titleCharacterHero;
			titleCha.titleCharacterOther = chaCon_RanS.gameObject.GetComponent<TitleCharacter>().titleCharacterOther;
			titleCha.effectLevelUp = chaCon_RanS.gameObject.GetComponent<TitleCharacter>().effectLevelUp;
			titleCha.nameColor = new List<InputColorNameTeam> {new InputColorNameTeam(1,Color.green),new InputColorNameTeam(2,Color.red)};

			RegisterFogOfWar regFog = objClone_B.AddComponent<RegisterFogOfWar>();
            regFog.numberTeam = chaCon_RanS.gameObject.GetComponent<RegisterFogOfWar>().numberTeam;
			regFog.radiusFog = 5f;
			
			SkillExodia skillExodia = objClone_B.AddComponent<SkillExodia>();
			skillExodia.chaCon = chaCon_RanS;
			
			if (typeServerRan) {
				AIAutoAttack autoClone = objClone_B.AddComponent<AIAutoAttack>();
				autoClone.timeRequest = chaCon_RanS.gameObject.GetComponent<AIAutoAttack>().timeRequest;
				autoClone.usingNow = Modules.autoHandle[indexPlayer];
			
				chaCon_RanS.inforCharacterNow.mana -= skill13Mana[indexLevel];
				if (Modules.onlineMode) {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendRunSkillActiveP", PhotonTargets.Others, code, skiller.name, indexPlayer, valueShow);
				}
				else {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendRunSkillActive", RPCMode.Others, code, skiller.name, indexPlayer, valueShow);
				}
			}
		}
		else if (idSkill == 15) {
			timeCoolDown = skill15Cooldown[indexLevel];
			if (typeServerRan) chaCon_RanS.SetSkill();
			
			GameObject objSkillRampant = new GameObject();
			objSkillRampant.name = "SkillRampant";
			objSkillRampant.transform.parent = chaCon_RanS.gameObject.transform;
			
			SkillRampant skillRampant = objSkillRampant.AddComponent<SkillRampant>();
			skillRampant.chaCon = chaCon_RanS;
			skillRampant.effectSkill = GetBulletSkill(idSkill)[0];
			
			if (typeServerRan) {
				chaCon_RanS.inforCharacterNow.mana -= skill15Mana[indexLevel];
				if (Modules.onlineMode) {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendRunSkillActiveP", PhotonTargets.Others, code, skiller.name, indexPlayer, valueShow);
				}
				else {
					if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendRunSkillActive", RPCMode.Others, code, skiller.name, indexPlayer, valueShow);
				}
			}
		}
		
		// The local player's skill button is reset and its cooldown started here on every peer
		// that runs the skill. That includes non-authoritative peers, which get here through the
		// broadcast.
		if (indexPlayer == Modules.indexMyPlayer) {
			Buttons[] allButton_B = Camera.main.GetComponents<Buttons>();
			foreach (Buttons butNow_B in allButton_B) {
				bool checkBut = butNow_B.btnName == value[0];
				// "ClientAI" names are zero-based while on-screen buttons are one-based, so
				// "ClientAI0" maps to "InGameButSkill1". The Substring needs value[0] to have at
				// least eight characters whenever no button matched directly.
				if (checkBut == false && value[0].Substring(0,8) == "ClientAI") checkBut = butNow_B.btnName == ("InGameButSkill" + (int.Parse(value[0].Replace("ClientAI", string.Empty)) + 1).ToString());
				
				if (checkBut) {
					butNow_B.ResetButton(false);
					butNow_B.SetButtonCooldown(timeCoolDown);
					break;
				}
			}
		}
		else {
			if (typeServerRan) {
				// For heroes of other players, only the authoritative peer sets the cooldown,
				// through the AIHeroController on the caster. "SkillAI3" and "ClientAI3" both give
				// slot 3, and "InGameButSkill3" gives slot 2.
				if (value[0].Substring(0,7) == "SkillAI") {
					int indexSkillBut = int.Parse(value[0].Replace("SkillAI", string.Empty));
					skiller.GetComponent<AIHeroController>().SetCooldownSkill(indexSkillBut, timeCoolDown);
				}
				else {
					if (value[0].Substring(0,8) == "ClientAI") {
						int indexSkillBut = int.Parse(value[0].Replace("ClientAI", string.Empty));
						skiller.GetComponent<AIHeroController>().SetCooldownSkill(indexSkillBut, timeCoolDown);
					}
					else {
						int indexSkillBut = (int.Parse(value[0].Replace("InGameButSkill", string.Empty))-1);
						skiller.GetComponent<AIHeroController>().SetCooldownSkill(indexSkillBut, timeCoolDown);
					}
				}
			}
		}
	}

	/// <summary>
	/// For the point-targeted skills 5 and 9, marks the skill as pending with the hero name
	/// prefixed by codeSkillTarget; RunSkillTarget later strips that prefix to find the hero.
	/// Pressing the same button again clears the pending state instead.
	/// </summary>
	public static void CallSkillTarget(List<string> value, GameObject skiller, int indexPlayer) {
		int idSkill = int.Parse(value[1]);
		if (new List<int>{5,9}.Contains(idSkill) == false) return;

		UpdateStatusSkill(value, skiller, indexPlayer, true);
	}
	
	/// <summary>
	/// Finishes a pending targeted skill at pointTarget. It finds the hero by name, applies the
	/// skill, clears the pending state and starts the cooldown. Only on the authoritative peer does
	/// it then repeat the call to every other peer with the same arguments.
	/// </summary>
	public static void RunSkillTarget(Vector3 pointTarget, int indexPlayer, string nameSkillHero, string nameButHero, int codeSkillHero) {
		bool typeServerRun = true;
		if (Modules.onlineMode) {
			if (PhotonNetwork.isMasterClient == false) typeServerRun = false;
		}
		else {
			if (Network.isServer == false) typeServerRun = false;
		}
		
		// Removing codeSkillTarget recovers the object name under Modules.characterContain, so
		// "STargetHero1" would become "Hero1".
		string nameHeroRun = nameSkillHero.Replace(codeSkillTarget, string.Empty);
    	string nameButton = nameButHero;
		int codeSkill = codeSkillHero;
		int cooldownTime = 0;

		Transform findHero = Modules.characterContain.Find(nameHeroRun);
    	// If the hero is not found, nothing is applied locally, but the authoritative peer still
    	// broadcasts at the end.
    	if (findHero != null) {
			ChaController chaCon = findHero.GetComponent<ChaController>();
			// The cooldown uses the hero's tier at the moment the skill lands, rounded to whole
			// seconds.
			cooldownTime = Mathf.RoundToInt(GetNumberSkill(codeSkill, chaCon.inforCharacterNow.experience, "Cooldown"));
			if (codeSkill == 5) {
				List<GameObject> listEffect = GetBulletSkill(codeSkill);
				// Both effects are spawned only when the list holds at least two entries and the
				// hero's show flag is set.
				if (listEffect != null && listEffect.Count > 1 && chaCon.inforCharacterNow.show) {
					Instantiate(listEffect[0], findHero.transform.position, Quaternion.identity);
					Instantiate(listEffect[1], pointTarget, Quaternion.identity);
				}
				if (typeServerRun) {
					chaCon.SetIdleNow();
					// The NavMeshAgent is switched off while the transform is moved and switched
					// back on afterwards. This way the agent does not hold the hero at its old
					// spot during the teleport.
					NavMeshAgent navHero = chaCon.gameObject.GetComponent<NavMeshAgent>();
					if (navHero != null) navHero.enabled = false;
					chaCon.gameObject.transform.position = pointTarget;
					if (navHero != null) navHero.enabled = true;
					// Mana is charged at the current tier through GetNumberSkill, on the
					// authoritative peer only.
					chaCon.inforCharacterNow.mana -= GetNumberSkill(codeSkill, chaCon.inforCharacterNow.experience, "Mana");
					
					//*- Remove Point
					for (int i = 0; i < chaCon.transform.childCount; i++) {
						// Children whose names start with "DiemNgam" and are longer than eight
						// characters are removed, and each one's BulletChaCon owner is set idle
						// first. Destroy is deferred, so childCount stays the same while this loop
						// runs.
						if (chaCon.transform.GetChild(i).name.Length > 8 && chaCon.transform.GetChild(i).name.Substring(0,8) == "DiemNgam") {
							BulletChaCon bulChaCon = chaCon.transform.GetChild(i).GetComponent<BulletChaCon>();
				    		bulChaCon.chaCon.SetIdleNow();
				    		Destroy(bulChaCon.gameObject);
						}
					}
					
					// The authoritative peer clears the pending state for this player, whoever the
					// player is.
					Modules.nameHeroSkillUsing[indexPlayer] = string.Empty;
                	Modules.nameButSkillUsing[indexPlayer] = string.Empty;
					Modules.codeSkillUsing[indexPlayer] = -1;
				}
				if (Modules.onlineMode) {
					// Non-authoritative peers only move the hero and call SetTeleportSkill(false).
					// Both network modes do the same thing here.
					if (typeServerRun == false) {
						chaCon.gameObject.transform.position = pointTarget;
						chaCon.SetTeleportSkill(false);
					}
				}
				else {
					if (typeServerRun == false) {
						chaCon.gameObject.transform.position = pointTarget;
						chaCon.SetTeleportSkill(false);
					}
				}
			}
			else if (codeSkill == 9) {
				// The fire trap is added to the camera's object rather than to the hero, so it is
				// not destroyed with the hero. Each cast adds a new component.
				SkillFireTrap skillFireTrap = Camera.main.gameObject.AddComponent<SkillFireTrap>();
				skillFireTrap.chaCon = chaCon;
				skillFireTrap.indexPlayer = indexPlayer;
				skillFireTrap.effectSkillStart = GetBulletSkill(codeSkill)[0];
				skillFireTrap.effectSkillEnd = GetBulletSkill(codeSkill)[1];
				skillFireTrap.pointSkill = pointTarget;
				
				if (typeServerRun) {
					chaCon.SetSkill();
					chaCon.inforCharacterNow.mana -= GetNumberSkill(codeSkill, chaCon.inforCharacterNow.experience, "Mana");

					Modules.nameHeroSkillUsing[indexPlayer] = string.Empty;
                	Modules.nameButSkillUsing[indexPlayer] = string.Empty;
					Modules.codeSkillUsing[indexPlayer] = -1;
				}
			}
			
			// The local player's pending state is cleared on every peer, even one that is not
			// authoritative. The matching button is then reset and its cooldown started.
			if (Modules.indexMyPlayer == indexPlayer) {
				Modules.nameHeroSkillUsing[indexPlayer] = string.Empty;
                Modules.nameButSkillUsing[indexPlayer] = string.Empty;
				Modules.codeSkillUsing[indexPlayer] = -1;

				Buttons[] allButton_B = Camera.main.GetComponents<Buttons>();
				foreach (Buttons butNow_B in allButton_B) {
					bool checkBut = butNow_B.btnName == nameButton;
					// Button names follow the same rule as in RunSkillActive: "ClientAIn" maps to
					// "InGameButSkill(n+1)", and nameButton needs at least eight characters if no
					// button matched directly.
					if (checkBut == false && nameButton.Substring(0,8) == "ClientAI") checkBut = butNow_B.btnName == ("InGameButSkill" + (int.Parse(nameButton.Replace("ClientAI", string.Empty)) + 1).ToString());
					
					if (checkBut) {
						butNow_B.ResetButton(false);
						butNow_B.SetButtonCooldown(cooldownTime);
						break;
					}
				}
			}
			else {
				// For other players' heroes, only the authoritative peer sets the AI cooldown,
				// using the same name-to-slot mapping as RunSkillActive.
				if (typeServerRun) {
					if (nameButton.Substring(0,7) == "SkillAI") {
						int indexSkillBut = int.Parse(nameButton.Replace("SkillAI", string.Empty));
						findHero.gameObject.GetComponent<AIHeroController>().SetCooldownSkill(indexSkillBut, cooldownTime);
					}
					else {
						if (nameButton.Substring(0,8) == "ClientAI") {
							int indexSkillBut = int.Parse(nameButton.Replace("ClientAI", string.Empty));
							findHero.gameObject.GetComponent<AIHeroController>().SetCooldownSkill(indexSkillBut, cooldownTime);
						}
						else {
							int indexSkillBut = (int.Parse(nameButton.Replace("InGameButSkill", string.Empty))-1);
							findHero.gameObject.GetComponent<AIHeroController>().SetCooldownSkill(indexSkillBut, cooldownTime);
						}
					}
				}
			}
		}
		
		//*- Send Run Skill
		if (Modules.onlineMode) {
			// Only the Photon master client or the legacy server sends the result on to the other
			// peers; every other peer returns here.
			if (PhotonNetwork.isMasterClient == false) return;
			if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendRunSkillTargetP", PhotonTargets.Others, pointTarget, indexPlayer, nameSkillHero, nameButHero, codeSkillHero);
		}
		else {
			if (Network.isServer == false) return;
			if (Modules.networkManager != null) Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendRunSkillTarget", RPCMode.Others, pointTarget, indexPlayer, nameSkillHero, nameButHero, codeSkillHero);
		}
	}
	
	/// <summary>
	/// For skills 0, 1, 4, 11, 12 and 14, this only records or clears the player's pending state,
	/// without the target prefix. Nothing is spent or spawned here.
	/// </summary>
	public static void CallSkillBullet(List<string> value, GameObject skiller, int indexPlayer) {
		int idSkill = int.Parse(value[1]);
		if (new List<int>{0,1,4,11,12,14}.Contains(idSkill) == false) return;

		UpdateStatusSkill(value, skiller, indexPlayer);
	}

	/// <summary>
	/// Returns true only when the player's pending skill was started from this same button. A
	/// pending skill from a different button has its button reset, and false is returned so the new
	/// skill replaces it. No pending skill also returns false.
	/// </summary>
	private static bool CheckCancelSkill(string nameButSkill, int indexPlayer) {
		bool cancelSkill = false;
		// A codeSkillUsing value of -1 means the player has no pending skill.
		if (Modules.codeSkillUsing[indexPlayer] != -1) {	//*- Dang di chieu ki nang nao do
			if (Modules.nameButSkillUsing[indexPlayer] != nameButSkill) {
				Buttons[] allButton = Camera.main.GetComponents<Buttons>();
				foreach (Buttons butNow in allButton) {
					if (butNow.btnName == Modules.nameButSkillUsing[indexPlayer]) {
						butNow.ResetButton(false);
						break;
					}
				}
			}
			else {	//*- Dang di chieu chinh ki nang nay
				cancelSkill = true;
			}
		}

		return cancelSkill;
	}
	
	/// <summary>
	/// Writes the player's pending skill into the three Modules arrays. The default is the cleared
	/// state: empty names and code -1. That default is kept when checkCancel is false, or when
	/// CheckCancelSkill reports a second press of the same button, so repeated calls toggle. With
	/// typeTarget, the hero name gets the codeSkillTarget prefix.
	/// </summary>
	public static void UpdateStatusSkill(List<string> value, GameObject skiller, int indexPlayer, bool typeTarget = false, bool checkCancel = true) {
		string nameHero = string.Empty, nameBut = string.Empty;
		int codeSkill = -1;
		
		// The && short-circuits, so value and skiller are read only when checkCancel is true.
		if (checkCancel && CheckCancelSkill(value[0], indexPlayer) == false) {
			nameHero = skiller.name;
			if (typeTarget) nameHero = (codeSkillTarget + nameHero);
			nameBut = value[0];
			codeSkill = int.Parse(value[1]);
		}

		// The arrays are updated locally first, so the local UI reflects the change before any
		// network reply.
		Modules.nameHeroSkillUsing[indexPlayer] = nameHero;
		Modules.nameButSkillUsing[indexPlayer] = nameBut;
		Modules.codeSkillUsing[indexPlayer] = codeSkill;

		// Photon non-master clients and legacy clients forward the new state to the authoritative
		// peer so its arrays match. The master and server do not broadcast anything from this
		// method.
		if (Modules.onlineMode) {
            if (PhotonNetwork.isNonMasterClientInRoom && Modules.networkManager != null) Modules.networkManager.transform.GetComponent<PhotonView>().RPC("AskedUpdateStatusSkillP", PhotonTargets.MasterClient, indexPlayer, nameHero, nameBut, codeSkill);
        }
        else {
			if (Network.isClient && Modules.networkManager != null) Modules.networkManager.transform.GetComponent<NetworkView>().RPC("AskedUpdateStatusSkill", RPCMode.Server, indexPlayer, nameHero, nameBut, codeSkill);
        }
    }
}
