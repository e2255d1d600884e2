using UnityEngine;

public class AnimaPlayIngTime : MonoBehaviour {

	public Animation anima;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Advances the clip by unscaled time, so it keeps moving while Time.timeScale is zero.
		anima["Button01"].time+=RealTime.deltaTime;
	}
}
