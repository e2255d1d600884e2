/*
 * Drives a pooled missile straight down at 100 units per second, pausing outside the run and
 * GameOver states. Below y 0 it returns itself to the pool, enables the player camera shake and
 * spawns pooled object 12 eight units above impact.
 */
using UnityEngine;

public class SkillBullet : MonoBehaviour {
	public GameObject Explosion;
	public Transform target;
	private Transform _thisTransform;
	// Use this for initialization
	void Start () {
		if(_thisTransform==null)
	    {
		    _thisTransform = transform;
	    }
	}
	
	void OnEnable()
	{
		// OnEnable runs before Start on first activation, so the transform is cached here too.
		if(_thisTransform==null)
	    {
		    _thisTransform = transform;
	    }
		// Pitching 90° turns the local forward axis straight down, so the forward Translate in
		// Update descends.
		_thisTransform.eulerAngles = new Vector3(90,0,0);
	}
	void OnDisable()
	{
		target = null;
	}
	// Update is called once per frame
	void Update () {
		if(UIManager.gameState != UIManager.GameState.run && UIManager.gameState != UIManager.GameState.GameOver){return;}
		
		_thisTransform.Translate(Vector3.forward * 100 * Time.deltaTime);
		
		// A missile enabled at y 100 takes 1 s to pass this check.
		if(_thisTransform.position.y < 0)
		{
			ObjectBuffer.DestroyBufferObject(gameObject);
			
			PlayerManager.playerManagerScript.shake.enabled = true;
			ObjectBuffer.InstantiateObject(1,12,_thisTransform.position + new Vector3(0,8,0),_thisTransform.rotation);
		}
	}
}
