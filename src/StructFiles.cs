/*
 * Serializable data holders whose constructors copy their arguments into the fields in order.
 * StructureWeapon adds attack settings on top of StructureItems. StructureHerosNow holds a
 * character's current state, and the smaller classes pair team icons, textures, transforms, match
 * statistics and AI item choices.
 */
using UnityEngine;
using System.Collections.Generic;

#region StructureWeapon
[System.Serializable]
public class StructureWeapon : StructureItems
{
	public GameObject attackBullet;
	public int attackTypeAni = 0;
	public Vector3 attackPointShoot;
	public float attackRange = 0;
	public float attackPercentAni = 0;
	public LayerMask attackCollider;
	public int attackCooldown = 0;
	public bool autoPursuit = true;
	
	/// <summary>
	/// x01 to x19 go straight to StructureItems: x15 and x16 become nameUse and nameBon, and x17 to
	/// x19 become the point, rotation and scale.
	/// </summary>
	public StructureWeapon(Vector2 x01,Vector2 x02,Vector4 x03,Vector2 x04,Vector2 x05,
	                       Vector2 x06,float x07,Vector2 x08,Vector2 x09,Vector2 x10,
	                       Vector2 x11,Vector2 x12,Vector3 x13,Vector3 x14,
	                       string x15,string x16,Vector3 x17,Vector3 x18,Vector3 x19,
	                       GameObject attackBulletItem,int attackTypeAniItem,Vector3 attackPointShootItem,
	                       float attackRangeItem,float attackPercentAniItem,
	                       LayerMask attackColliderItem,int attackCooldownItem,bool autoPursuitItem) : 
	                       base(x01,x02,x03,x04,x05,x06,
	                       		x07,x08,x09,x10,x11,x12,
	                     		x13,x14,x15,x16,
	                     		x17,x18,x19)
	{
		attackBullet = attackBulletItem;
		attackTypeAni = attackTypeAniItem;
		attackPointShoot = attackPointShootItem;
		attackRange = attackRangeItem;
		attackPercentAni = attackPercentAniItem;
		attackCollider = attackColliderItem;
		attackCooldown = attackCooldownItem;
		autoPursuit = autoPursuitItem;
	}
}
#endregion

#region StructureHerosNow
/// <summary>
/// AIAutoAttack reads these fields. It compares team to find enemies and requires allowAtk on any
/// target. It also uses health to rank heroes and isHero to choose targets and skills.
/// </summary>
[System.Serializable]
public class StructureHerosNow
{
	public string name = string.Empty;
	public bool isHero = false;
	public float experience = 0;
	public float health = 0;
	public float mana = 0;
	public int team = 0;
	public bool active = true;
	public bool show = true;
	public List<Texture2D> iconMap = new List<Texture2D>();
	public Vector2 bonusMoney = Vector2.zero;
	public Vector2 bonusExp = Vector2.zero;
	public bool allowAtk = true;
	
	public StructureHerosNow(string nameHero, 
	                         bool isHeroHero, 
	                         float experienceHero, 
	                         float healthHero,
	                         float manaHero,
	                         int teamHero, 
	                         bool activeHero, 
	                         bool showHero, 
	                         List<Texture2D> iconMapHero,
	                         Vector2 bonusMoneyHero,
	                         Vector2 bonusExpHero,
	                         bool allowAtkHero)
	{
		this.name = nameHero;
		this.isHero = isHeroHero;
		this.experience = experienceHero;
		this.health = healthHero;
		this.mana = manaHero;
		this.team = teamHero;
		this.active = activeHero;
		this.show = showHero;
		// List is a reference type, so the caller's list is shared rather than copied.
		this.iconMap = iconMapHero;
		this.bonusMoney = bonusMoneyHero;
		this.bonusExp = bonusExpHero;
		this.allowAtk = allowAtkHero;
	}
}
#endregion

#region TeamIconMiniMap
/// <summary>
/// Pairs a team number with its minimap icon.
/// </summary>
[System.Serializable]
public class TeamIconMiniMap {
	public int team = 0;
	public Texture icon;
	public TeamIconMiniMap(int teamObject, Texture iconObject) {
		this.team = teamObject;
		this.icon = iconObject;
	}
}
#endregion

#region InputDoubleTexture
[System.Serializable]
public class InputDoubleTexture {
	public Texture textOne;
	public Texture textTwo;
	public InputDoubleTexture(Texture textureOne, Texture textureTwo) {
		this.textOne = textureOne;
		this.textTwo = textureTwo;
	}
}
#endregion

#region InputTransform
[System.Serializable]
public class InputTransform {
	public Vector3 point = Vector3.zero;
	public Vector3 rotate = Vector3.zero;
	public Vector3 scale = Vector3.zero;
	public InputTransform(Vector3 pointInput, Vector3 rotateInput, Vector3 scaleInput) {
		this.point = pointInput;
		this.rotate = rotateInput;
		this.scale = scaleInput;
	}
}
#endregion

#region InforTrophyGame
/// <summary>
/// Per-hero match record: team, level, creep and hero kills, and deaths.
/// </summary>
[System.Serializable]
public class InforTrophyGame {
	public string nameHero = string.Empty;
	public int teamHero = 0;
	public int levelHero = 0;
	public int killCreep = 0;
	public int killHero = 0;
	public int totalDie = 0;
	public InforTrophyGame(string nameHeroInput, int teamHeroInput, int levelHeroInput, int killCreepInput, int killHeroInput, int totalDieInput) {
		this.nameHero = nameHeroInput;
		this.teamHero = teamHeroInput;
		this.levelHero = levelHeroInput;
		this.killCreep = killCreepInput;
		this.killHero = killHeroInput;
		this.totalDie = totalDieInput;
	}
}
#endregion

#region ItemsAndItemUpAI
[System.Serializable]
public class ItemsAndItemUpAI {
	public string idRanEquipPlay = string.Empty;
	public int codeIdItemUp = 0;
	public ItemsAndItemUpAI(string idRanEquipPlayInput, int codeIdItemUpInput) {
		this.idRanEquipPlay = idRanEquipPlayInput; 
		this.codeIdItemUp = codeIdItemUpInput;
	}
}
#endregion
