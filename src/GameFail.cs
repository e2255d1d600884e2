/*
 * Shows the game-over screen: on start it plays a sound, marks the game paused, saves, fills the
 * labels with wave reached, wave time and score, and closes the ad. Its buttons reload scene 2 and
 * return to the main menu, reset into Loading, or open Shop or MainMenu with PreState set so they
 * can come back here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GameFail : MonoBehaviour {

	string buttonName = "init";
	public UILabel [] gameOverLabel;
	private AsyncOperation async = null;
    private int waveNum;
	// Use this for initialization
	void Start () {
		UIManager.UIManagerScript.PlayBackSound(2,false);
		UIManager.gameState = UIManager.GameState .Pause;
		UIManager.SaveData();
	   	waveNum = NPCManager.currentWaveNum;
		
		gameOverLabel[0].text=waveNum.ToString();
		gameOverLabel[1].text=NPCManager.WaveTime.ToString();
		gameOverLabel[2].text=PlayerManager.playerScoreNum.ToString();
		SDK.CloseAd();
	}
	
	void ButtonMessage(GameObject obj)
    {
        buttonName = obj.name;
		switch (buttonName)
        {
            case "Return":
                // The coroutine runs on this object, so the menu switch waits until scene 2 has
                // loaded.
                StartCoroutine(ReturnMainMenu());
                break;

            case "Reset":
                // Game must exist; removing it before opening Loading avoids two game menus.
                Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.MenuName.Game].menu.gameObject);
                UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Loading);
                Time.timeScale = 1.0f;
                NGUITools.Destroy(gameObject);
                break;

		    case "Intensify":
				// Tells the opened menu to return to GameOver afterwards.
				UIManager.PreState = (int)UIManager.MenuName.GameOver;
                UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Shop);
                NGUITools.Destroy(gameObject);
				break;
			// Same return marker as Intensify, but opens MainMenu instead of Shop.
			case "ChangeTank":
                UIManager.PreState = (int)UIManager.MenuName.GameOver;
                UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.MainMenu);
                NGUITools.Destroy(gameObject);
                break;
		}
	}


     IEnumerator ReturnMainMenu()
    {
        async = Application.LoadLevelAsync(2);
        yield return async;
        // The Game menu is removed only after the new scene loads; Destroy is deferred to frame
        // end, so the timeScale reset below still runs after this object is destroyed.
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
