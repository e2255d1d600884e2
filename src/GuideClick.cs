/*
 * Runs a tutorial prompt as a three-step state machine. It freezes the game and shows obj once the
 * player is within 3 units of its target. It resumes when a target is selected and records guide
 * step 0, then destroys itself 3 seconds later.
 */
using UnityEngine;

public class GuideClick : MonoBehaviour {
	public GameObject obj;
	float t;
	int state;
	
	void Start () {
		obj.SetActive(false);
	}


	void Update () {
		if(state == 0){
			if(PlayerManager.playerTarget && Vector3.Distance(PlayerManager.playerTarget.position,PlayerManager.playerTransform.position) < 3){
				UIManager.gameState = UIManager.GameState.Pause;
				Time.timeScale = 0;
				obj.SetActive(true);
				state = 1;
			}
		}
		else if(state == 1){
			if(UIManager.selectPlayerTarget){
				state = 2;
				obj.SetActive(false);
				UIManager.gameState = UIManager.GameState.run;
				Time.timeScale = 1.0f;

				NPCManager.guide[0] = 1;
			}
		}
		else if(state == 2){
			// Time scale is back at 1 here, so the 3-second wait uses normal game time.
			t += Time.deltaTime;
			if(t > 3){
				Destroy(gameObject);
				NPCManager.guideState = 1;
			}

		}
	}

}
