/*
 * Plain data component for an equippable item, holding inspector-set icon, text lists, prices,
 * item setup entries and platform flags, with no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemEquip : MonoBehaviour {

	public Texture icon;
	public string id="I000";
	public List<string> nameMe= new List<string> ();
	public List<string>  describe = new List<string> ();
	public int type=3;
	public float costMe;
	public float diamondMe;
	public List<StructureItems> itemSetup= new List<StructureItems> ();
	public bool allowAndroid=true;
	public bool allowWP8=true;
}
