/*
 * Sends sound to Modules.PlayAudioClipRange, then, unless timeMore is negative, destroys the
 * object after timeMore plus the particle system's duration.
 */
using UnityEngine;

public class DestroyParticle : MonoBehaviour
{
	public AudioClip sound;
	public float timeMore;
	
	void Start()
	{
		Modules.PlayAudioClipRange(sound, transform.position);
		
		// Kiểm tra
		if(timeMore < 0) return;
		
		float tMore = timeMore;
		ParticleSystem pa = GetComponent<ParticleSystem>();
		if(pa != null)
		{
			tMore += pa.duration;
		}
		Destroy(gameObject, tMore);
	}
}
