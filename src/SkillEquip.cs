/*
 * Holds catalog data for skill items and the stat-bonus records shared by equipment.
 * StructureHeros keeps a total of stat bonuses. Its Add method applies another set with sign +1 or
 * -1, so applying and then removing the same value restores the previous total. StructureItems
 * extends those bonuses with a bone name and a placement transform.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unlike WeaponEquip, whose default type is 1, the default type here is 7.
/// </summary>
public class SkillEquip : MonoBehaviour {
	public string id = "S000";
	public List<string> nameMe = new List<string>();
	public List<string> describe = new List<string>();
	public Texture icon;
	public float costMe = 0;
	public float diamondMe = 0;
	public int type = 7;
	public int idSkill = 0;
	public bool activeNow;
	public bool allowAndroid = true;
	public bool allowWP8 = true;
}

/// <summary>
/// Each stat is a vector or float summed component by component; the width of each vector is fixed
/// per stat.
/// </summary>
[System.Serializable]
public class StructureHeros
{
	public Vector2 buffHealth = Vector2.zero;
	public Vector2 buffMana = Vector2.zero;
	public Vector4 buffDame = Vector4.zero;
	public Vector2 buffArmor = Vector2.zero;
	public Vector2 buffRunSpeed = Vector2.zero;
	public Vector2 buffAttackSpeed = Vector2.zero;
	public float buffMiss = 0;
	public Vector2 buffRegenHealth = Vector2.zero;
	public Vector2 buffRegenMana = Vector2.zero;
	public Vector2 buffRegenHealthHit = Vector2.zero;
	public Vector2 buffRegenManaHit = Vector2.zero;
	public Vector2 buffXdame = Vector2.zero;
	public Vector3 buffSlowAttack = Vector3.zero;
	public Vector3 buffSlowRun = Vector3.zero;
	
	public StructureHeros(Vector2 buffHealthGoods, Vector2 buffManaGoods, Vector4 buffDameGoods, Vector2 buffArmorGoods, 
	                      Vector2 buffRunSpeedGoods, Vector2 buffAttackSpeedGoods, float buffMissGoods, Vector2 buffRegenHealthGoods, 
	                      Vector2 buffRegenManaGoods, Vector2 buffRegenHealthHitGoods, Vector2 buffRegenManaHitGoods, Vector2 buffXdameGoods,
	                      Vector3 buffSlowAttackGoods, Vector3 buffSlowRunGoods)
	{
		this.buffHealth = buffHealthGoods;
		this.buffMana = buffManaGoods;
		this.buffDame = buffDameGoods;
		this.buffArmor = buffArmorGoods;
		this.buffRunSpeed = buffRunSpeedGoods;
		this.buffAttackSpeed = buffAttackSpeedGoods;
		this.buffMiss = buffMissGoods;
		this.buffRegenHealth = buffRegenHealthGoods;
		this.buffRegenMana = buffRegenManaGoods;
		this.buffRegenHealthHit = buffRegenHealthHitGoods;
		this.buffRegenManaHit = buffRegenManaHitGoods;
		this.buffXdame = buffXdameGoods;
		this.buffSlowAttack = buffSlowAttackGoods;
		this.buffSlowRun = buffSlowRunGoods;
	}
	
	/// <summary>
	/// Sets every field back to zero, matching the field initialisers.
	/// </summary>
	public void Reset()
	{
		this.buffHealth = Vector2.zero;
		this.buffMana = Vector2.zero;
		this.buffDame = Vector4.zero;
		this.buffArmor = Vector2.zero;
		this.buffRunSpeed = Vector2.zero;
		this.buffAttackSpeed = Vector2.zero;
		this.buffMiss = 0;
		this.buffRegenHealth = Vector2.zero;
		this.buffRegenMana = Vector2.zero;
		this.buffRegenHealthHit = Vector2.zero;
		this.buffRegenManaHit = Vector2.zero;
		this.buffXdame = Vector2.zero;
		this.buffSlowAttack = Vector3.zero;
		this.buffSlowRun = Vector3.zero;
	}
	
	/// <summary>
	/// Every field gets x times the matching field of value, with x as +1 or -1. Starting from
	/// buffHealth (100,0), adding (50,0) gives (150,0), and removing it gives (100,0) again.
	/// Because only additions are made, the order of adds and removes does not change the result.
	/// </summary>
	public void Add(StructureHeros value, bool addUp)
	{
		int x = 1;
		if(!addUp)
		{
			x = -1;
		}
		
		this.buffHealth += x * value.buffHealth;
		this.buffMana += x * value.buffMana;
		this.buffDame += x * value.buffDame;
		this.buffArmor += x * value.buffArmor;
		this.buffRunSpeed += x * value.buffRunSpeed;
		this.buffAttackSpeed += x * value.buffAttackSpeed;
		this.buffMiss += x * value.buffMiss;
		this.buffRegenHealth += x * value.buffRegenHealth;
		this.buffRegenMana += x * value.buffRegenMana;
		this.buffRegenHealthHit += x * value.buffRegenHealthHit;
		this.buffRegenManaHit += x * value.buffRegenManaHit;
		this.buffXdame += x * value.buffXdame;
		this.buffSlowAttack += x * value.buffSlowAttack;
		this.buffSlowRun += x * value.buffSlowRun;
	}
}

[System.Serializable]
public class StructureItems : StructureHeros
{
	public string nameUse = string.Empty;
	public string nameBon = string.Empty;
	public Vector3 pointMe = Vector3.zero;
	public Vector3 rotateMe = Vector3.zero;
	public Vector3 scaleMe = Vector3.zero;
	
	/// <summary>
	/// x01 to x14 are passed to the base constructor in its parameter order, buffHealth through
	/// buffSlowRun.
	/// </summary>
	public StructureItems(Vector2 x01,Vector2 x02,Vector4 x03,Vector2 x04,Vector2 x05,
	                      Vector2 x06,float x07,Vector2 x08,Vector2 x09,Vector2 x10,
	                      Vector2 x11,Vector2 x12,Vector3 x13,Vector3 x14,
	                      string nameUser,string nameBone,Vector3 pointItem,Vector3 rotateItem,Vector3 scaleItem) : 
	                      base(x01,x02,x03,x04,x05,x06,x07,x08,x09,x10,x11,x12,x13,x14)
	{
		this.nameUse = nameUser;
		this.nameBon = nameBone;
		
		this.pointMe = pointItem;
		this.rotateMe = rotateItem;
		this.scaleMe = scaleItem;
	}
}
