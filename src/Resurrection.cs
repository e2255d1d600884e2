/*
 * Revive prompt that shows an interstitial ad. Continue spends 500 gold to revive the player and
 * resume the game, and Return opens the GameOver menu.
 */
using UnityEngine;

public class Resurrection : MonoBehaviour {

	float addTime;
	bool changeAdd;
	string buttonName = string.Empty;

	void Start () {
		//插屏广告
		SDK.ShowAd(ADType.Interstitial, null);
	}

	void Update () {
	}

	void AddSpriteFlash()
	{
		if(addTime > 0.3f){
			addTime = 0;
			changeAdd = !changeAdd;
		}
	}

	void BuyChange()
	{
		// Grants the shield, puts the player into the resurrection state and sets the skill flag.
		// It restores the run state and time scale before removing the prompt.
		UIManager.shieldProp = 1f;
		PlayerManager.playerState = PlayerManager.PlayerState.Resurrection;	//复活状态
		UIManager.gameState = UIManager.GameState.run;	//游戏状态
		UIManager.useSkill = true;	//产生技能
		Time.timeScale = 1.0f;	//恢复时间
		NGUITools.Destroy(gameObject);	//摧毁本界面
	}
	
	void ButtonMessage(GameObject obj)
	{
		buttonName = obj.name;
		switch(buttonName)
		{
		case "Continue":
			// Exactly 500 gold is enough; anything less shows a tip and leaves the prompt open.
			if(PlayerManager.playerGoldNum >= 500){
				PlayerManager.LessenGold(500);
				BuyChange();
			}
			else{
				UIManager.UIManagerScript.RewardTip("金币不足");
			}
			break;

		case "Return":
			UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.GameOver);
			NGUITools.Destroy(gameObject);
			break;
		}
	}
}
