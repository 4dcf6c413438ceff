/*
 * Plain data component for one equipment item; DropItemWhenDie reads its id to tell peers which
 * item was dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipInGame : MonoBehaviour
{
	public string id = "E000";
	public Texture icon;
	public List<string> nameMe = new List<string>();
	public List<string> describe = new List<string>();
	public int idSkill = 0;
	public float costMe = 0;
	public StructureHeros itemSetup;
	public List<string> listIdDown = new List<string>();
	public int maxUse = 1;
}
