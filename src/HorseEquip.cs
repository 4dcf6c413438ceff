/*
 * Holds inspector-set data for a horse equipment item, including its icon, localized text lists,
 * prices, animations, platform flags, and authored collider and mount offsets. UpdateInfor turns
 * the authored offsets into the hidden working values.
 */
using UnityEngine;
using System.Collections.Generic;

public class HorseEquip : MonoBehaviour
{

	public Texture icon;
	public string id="H000";
	public List<string>  nameMe = new List<string> ();
	public List<string>  describe = new List<string> ();
	public int type = 6;
	public float costMe;
	public float diamondMe;
	public int cooldown =10;
	public Vector3 pointCollider=new Vector3(0,0,0);
	public Vector3 sizeCollider=new Vector3(1,1,1);
	[HideInInspector]
	public Vector3 pointColUse=Vector3.zero;
	[HideInInspector]
	public Vector3 sizeColUse=Vector3.zero;
	public Vector3 pointOnHorse=new Vector3(0,0.4f,0);
	[HideInInspector]
	public Vector3 pointHorseUse=Vector3.zero;
	public StructureHeros horseSetup;
	public AnimationClip aniHorseIdle;
	public AnimationClip aniHorseRun;
	public bool allowAndroid=true;
	public bool allowWP8=true;
	/// <summary>
	/// Combines each authored vector with the current local scale via Modules.MultiplyVector3. Call
	/// it again whenever the scale changes.
	/// </summary>
	public void UpdateInfor(){
		pointColUse=Modules.MultiplyVector3(pointCollider,this.transform.localScale);
		sizeColUse=Modules.MultiplyVector3(sizeCollider,this.transform.localScale);
		pointHorseUse=Modules.MultiplyVector3(pointOnHorse,this.transform.localScale);
	}
}
