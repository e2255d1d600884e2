/*
 * Runs a tutorial overlay that pauses play and blocks escape on start. Any button restores the
 * running state and time scale and removes the overlay. The button then opens the Shop with the
 * key tip, grants the magnet prop, drops a bomb, turns on invincibility or fires the skill, and
 * sets the matching guide flag.
 */
using UnityEngine;

public class GuideShop : MonoBehaviour {

	void Start ()
	{
		Escape.StopEscape = true;

		UIManager.gameState = UIManager.GameState.Pause;
		Time.timeScale = 0.0f;
	}
	
	void ButtonMessage(GameObject obj)
	{
		Escape.StopEscape = false;
		UIManager.gameState = UIManager.GameState.run;
		Time.timeScale = 1.0f;

		// Destroy takes effect after the current frame, so the switch below still runs.
		Destroy(gameObject);

		switch(obj.name)
		{
		case "Shop":
			// Records the Game menu as the previous state before the Shop is opened.
			UIManager.PreState = (int)UIManager.MenuName.Game;
			UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Shop);
			UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.KeyTip);
			break;
			
		case "CoinMagnet":
			UIManager.magnetProp = 1f;
			NPCManager.guideState = 9;
			NPCManager.guide[5] = 1;
			break;
			
		case "Bomb":
			// Bomb and Skill go to PC03Script when the invincible craft is active (tank[2] is 0
			// and invincibility is on) or the current tank is 2; otherwise they go to
			// WeaponsScript.
			if(UIManager.tank[2] == 0 && UIManager.currentLevelInvincible){
				PlayerManager.PC03Script.PutBomb();
			}
			else{
				if(PlayerManager.currentTank != 2){
					PlayerManager.WeaponsScript.PutBomb();
				}
				else{
					PlayerManager.PC03Script.PutBomb();
				}
			}
			NPCManager.guideState = 5;
			NPCManager.guide[1] = 1;
			break;
		case "God":
			//无敌时间
			UIManager.currentLevelInvincible = true;
			
			// The current ship and both joystick objects are destroyed and replaced by
			// playerPrefab[2] at the same position, and PC03Script is pointed at the new instance.
			if(UIManager.tank[2] == 0){
				Vector3 pos = PlayerManager.playerTransform.position;
				Destroy(PlayerManager.playerTransform.gameObject);
				Destroy(UIManager.Joystick[0]);
				Destroy(UIManager.Joystick[1]);
				
				//生成无敌战机
				PlayerManager.playerTransform = Instantiate(PlayerManager.playerManagerScript.playerPrefab[2],pos,Quaternion.identity) as Transform;
				PlayerManager.PC03Script = PlayerManager.playerTransform.GetComponent<PC03>();
			}
			NPCManager.guide[3] = 1;
			break;
		case "Skill":
			if(UIManager.tank[2] == 0 && UIManager.currentLevelInvincible){
				PlayerManager.PC03Script.Skill();
			}
			else{
				if(PlayerManager.currentTank != 2){
					PlayerManager.WeaponsScript.Skill();
				}
				else{
					PlayerManager.PC03Script.Skill();
				}
			}
			NPCManager.guideState = 7;
			NPCManager.guide[2] = 1;
			break;
		}
	}
}
