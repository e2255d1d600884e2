/*
 * Shows the level-complete screen. On start it saves progress, sets the game state to paused,
 * fills the wave, time and score labels, lights one star per star earned and enables the entry
 * tweens. ButtonMessage handles clicks. It either replays or advances the wave through the Loading
 * menu, or loads scene 2 and then opens the main menu. The public start01 to start03 each spawn a
 * particle on their star if it is lit, and start03 also clears isClickButton and opens the Reward
 * menu once per level.
 */
using UnityEngine;
using System.Collections;

public class GameWin : MonoBehaviour
{
	public TweenPosition[] tweenPos;
	public TweenScale[] tweenScale;
	
	public GameObject nextWaveButton;

	AsyncOperation async = null;	//异步operation
	int waveNum;

	public GameObject[] panel = new GameObject[2];
	public UILabel[] gameOverLabel;

	//星星动画
	public UISprite starTip;
	public UISprite[] starSprite;
	public Transform starParticle;
	string buttonName="init";


	void Start()
	{
		Time.timeScale = 1.0f;
		// isClickButton is set here and cleared again in start03.
		UIManager.isClickButton = true;

		UIManager.UIManagerScript.PlayBackSound(3,false);
		UIManager.gameState = UIManager.GameState.Pause;

		NGUITools.SetActive(panel[1],false);

		UIManager.SaveData();

		// The wave is cached here, and ShowStar and start03 index per-level arrays with waveNum-1,
		// so wave 1 uses slot 0.
		waveNum = NPCManager.currentWaveNum;
		gameOverLabel[0].text = waveNum.ToString();
		gameOverLabel[1].text = NPCManager.WaveTime.ToString();
		gameOverLabel[2].text = PlayerManager.playerScoreNum.ToString();
		ShowStar();

		for(int i=0;i<tweenPos.Length;i++)
			tweenPos[i].enabled = true;

		for(int i=0;i<tweenScale.Length;i++)
			tweenScale[i].enabled = true;

		//显示插屏广告
		SDK.ShowAd(ADType.Interstitial, null);
		SDK.CloseAd();
	}

	void ButtonMessage(GameObject obj)
	{
		buttonName = obj.name;
		switch(buttonName)
		{
		case "Return":
			StartCoroutine(ReturnMainMenu());
			break;

		// Reset leaves currentWaveNum unchanged, so Loading reloads scene 1 and the same wave is
		// played again.
		case "Reset":
			Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.MenuName.Game].menu.gameObject);
			UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Loading);
			Time.timeScale = 1.0f;
			NGUITools.Destroy(gameObject);
			break;
			
		case "Continue":
			// Next wave reaches openLevel with nothing unlocked: with openLevel 5 and wave 4, 4+1
			// >= 5 opens NoOpen instead. From wave 50 on it returns to the main menu; otherwise it
			// increments the wave and reloads like Reset.
			if(NPCManager.currentWaveNum+1 >= UIManager.openLevel && UIManager.UnlockAllLevels == 0){
				UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.NoOpen);
			}
			else if(NPCManager.currentWaveNum >= 50){
				StartCoroutine(ReturnMainMenu());
			}
			else{
				NPCManager.currentWaveNum++;
				Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.MenuName.Game].menu.gameObject);
				UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Loading);
				Time.timeScale = 1.0f;
				NGUITools.Destroy(gameObject);
			}
			break;
		}
	}
	
	void OnDestroy()
	{
		async = null;	//销毁异步operation
	}

	/// <summary>
	/// Picks the star sprite name by game mode 0 or 1, then enables the first N stars, where N is
	/// this level's star count; fewer than 3 also shows starTip.
	/// </summary>
	void ShowStar()
	{
		if(UIManager.gameModeVal == 0){
			for(int i=0;i<starSprite.Length;i++){
				starSprite[i].spriteName = "yinxing";
			}
		}
		else if(UIManager.gameModeVal == 1){
			for(int i=0;i<starSprite.Length;i++){
				starSprite[i].spriteName = "jinxing";
			}
		}

		for(int i=0;i<UIManager.oneLevelStarNum[waveNum-1];i++){
			starSprite[i].enabled = true;
		}

		if(UIManager.oneLevelStarNum[waveNum-1] < 3){
			starTip.enabled = true;
		}
	}

	public void start01()
	{
		if(starSprite[0].enabled){
			Transform obj = Instantiate(starParticle) as Transform;
			obj.parent = starSprite[0].transform;
			obj.localPosition = new Vector3(0,0,-40);
			obj.localScale = Vector3.one;
		}
	}
	
	public void start02()
	{
		if(starSprite[1].enabled){
			Transform obj = Instantiate(starParticle) as Transform;
			obj.parent = starSprite[1].transform;
			obj.localPosition = new Vector3(0,0,-40);
			obj.localScale = Vector3.one;
		}
	}
	
	public void start03()
	{
		UIManager.isClickButton = false;
		if(starSprite[2].enabled){
			Transform obj = Instantiate(starParticle) as Transform;
			obj.parent = starSprite[2].transform;
			obj.localPosition = new Vector3(0,0,-40);
			obj.localScale = Vector3.one;

			// The flag is set to 1 so the Reward menu opens only the first time the third star is
			// shown for this level.
			if(UIManager.getReward[waveNum-1] == 0){
				UIManager.getReward[waveNum-1] = 1;
				UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Reward);
			}
		}
	}

	/// <summary>
	/// The game menu is destroyed and the main menu opened only after scene 2 has finished loading.
	/// </summary>
	IEnumerator ReturnMainMenu()
	{
		async = Application.LoadLevelAsync(2);
		yield return async;
		Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.MenuName.Game].menu.gameObject);
		UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.MainMenu);
		NGUITools.Destroy(gameObject);
		Time.timeScale = 1.0f;
	}

	IEnumerator Restart()
	{
		async = Application.LoadLevelAsync(1);
		yield return async;
		UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Game);
		NGUITools.Destroy(gameObject);
		Time.timeScale = 1.0f;
	}
}
