/*
 * Catalog data for a weapon item; each weaponSetup entry combines a StructureWeapon's stat
 * bonuses, placement and attack settings.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponEquip : MonoBehaviour {
	public string id = "W000";
	public List<string> nameMe = new List<string>();
	public List<string> describe = new List<string>();
	public Texture icon;
	public float costMe = 0;
	public float diamondMe = 0;
	public int type = 1;
	public List<StructureWeapon> weaponSetup = new List<StructureWeapon>();
	public bool oneHand = false;
	public bool allowAndroid = true;
	public bool allowWP8 = true;
}
