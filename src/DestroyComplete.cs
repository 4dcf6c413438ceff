/*
 * Plays aniRun clamped on its last frame, then destroys the object after the clip's length; a
 * missing Animation or clip skips both.
 */
using UnityEngine;

public class DestroyComplete : MonoBehaviour {
	
	private Animation ani;
	public AnimationClip aniRun;
	
	private float time;
	
	void Start()
	{
		ani = transform.GetComponent<Animation>();
		
		if(ani == null || aniRun == null)
			return;
		
		ani[aniRun.name].wrapMode = WrapMode.ClampForever;
		ani.Play(aniRun.name);
		time = ani[aniRun.name].length;
		
		Invoke("RemoveObject", time);
	}
	
	void RemoveObject()
	{
		Destroy(gameObject);
	}
}
