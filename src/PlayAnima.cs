/*
 * Plays the attached animation once after delay seconds of NGUI real time, which keeps counting
 * while timeScale is 0, then disables itself.
 */
using UnityEngine;

public class PlayAnima : MonoBehaviour {

	public float delay;
	float t;


	void Update () {
		t += RealTime.deltaTime;
		if( t > delay){
			animation.Play();
			t = 0;
			enabled = false;
		}
	}
}
