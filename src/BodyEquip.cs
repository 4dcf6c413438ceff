/*
 * Holds the data for one body equipment item: id, name and description lists, type and group
 * codes, icon, two prices, death sounds, animation clips for each action on foot and on horse, and
 * platform flags. UpdateInfor turns the authored collider center and size into scaled values by
 * combining them with the transform's local scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class BodyEquip : MonoBehaviour {
    public string id = "B000";
    public List<string> nameMe = new List<string>();
    public List<string> describe = new List<string>();
    public int type = 5;
    public string groupBody = "N01";
    public Texture icon;
    public float costMe = 0f;
    public float diamondMe = 0f;
    public StructureHeros bodySetup;
    /// <summary>
    /// These are filled only by UpdateInfor and stay zero until it runs, so readers should call it
    /// first.
    /// </summary>
    [HideInInspector]
    public Vector3 pointColUse = Vector3.zero;
    [HideInInspector]
    public Vector3 sizeColUse = Vector3.zero;

    /// <summary>
    /// These are the authored, unscaled collider values: center at the origin and unit size by
    /// default.
    /// </summary>
    public Vector3 pointCollider = new Vector3(0f, 0f, 0f);
    public Vector3 sizeCollider = new Vector3(1f, 1f, 1f);
    public List<AudioClip> audioDie = new List<AudioClip>();
	public AnimationClip aniRun;
	public AnimationClip aniIdle;
	public AnimationClip aniIdleOnHorse;
    public AnimationClip aniThrow;
    public AnimationClip aniThrowOnHorse;
	public AnimationClip aniShortSwordHit;
    public AnimationClip aniShortSwordHitOnHorse;
    public AnimationClip aniLongSwordHit;
    public AnimationClip aniLongSwordHitOnHorse;
    public AnimationClip aniShortGunHit;
    public AnimationClip aniShortGunHitOnHorse;
    public AnimationClip aniLongGunHit;
    public AnimationClip aniLongGunHitOnHorse;
    public AnimationClip aniBowHit;
    public AnimationClip aniBowHitOnHorse;
	public AnimationClip aniDieFront;
	public AnimationClip aniDieDown;
    public AnimationClip aniDieBack;
    public AnimationClip aniSkill;
    public AnimationClip aniSkillOnHorse;
    public bool allowAndroid = true;
    public bool allowWP8 = true;

    /// <summary>
    /// Call this again after the local scale changes, or the Use fields keep the old scaled values.
    /// </summary>
    public void UpdateInfor () {
        pointColUse = Modules.MultiplyVector3(pointCollider, transform.localScale);
        sizeColUse = Modules.MultiplyVector3(sizeCollider, transform.localScale);
    }
}
