/*
 * On Start, plays the clip and spawns each explosion part after its delay, raised by yOffset, then
 * destroys itself half a second after the longest particle part should end.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] 
public class ExplosionPart 
{
	public GameObject gameObject;
	public float delay;
	public bool hqOnly = false;
	public float yOffset = 0.0f;
}

public class ExploControl : MonoBehaviour {
	public ExplosionPart[] ambientEmitters;
	
	public AudioClip exploClip;

	void Start()
	{
		// run through each ambient emitter and fire it off
		float maxWait = 0.0f;
		
		if(exploClip)
		{
			UIManager.PlayMusic(exploClip);
		}
		
		for ( int i = 0; i < ambientEmitters.Length; i++ )
		{
			StartCoroutine( InstantiateDelayed( ambientEmitters[i] ) );
	
			// Only parts with a particle emitter count toward lifetime. For example, delay 0.2
			// with maxEnergy 1.5 gives 1.7, so destruction comes at 2.2 s; with no emitters it
			// comes at 0.5 s.
			if ( ambientEmitters[i].gameObject.particleEmitter )
				maxWait = Mathf.Max( maxWait, ambientEmitters[i].delay + ambientEmitters[i].gameObject.particleEmitter.maxEnergy );
		}
		
		Destroy(gameObject, maxWait+0.5f);
	}
	
	IEnumerator InstantiateDelayed( ExplosionPart go )
	{
		yield return new WaitForSeconds( go.delay );
		Instantiate( go.gameObject, transform.position + Vector3.up * go.yOffset, Quaternion.identity );
	}
	
	
}
