/*
 * Pause menu: Start stops time with timeScale 0, sets the Pause state and syncs the music icon.
 * Continue undoes both and closes the menu, Music flips SoundVolume between 0 and 1 and refreshes
 * sound and icon, and ReturnMenu loads scene 2 before swapping the Game menu for MainMenu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GamePause : MonoBehaviour {

	string buttonName;
	private AsyncOperation async = null;
	public UISprite musicSprite;
	// Use this for initialization
	void Start () {
		Time.timeScale = 0.0f;
		UIManager.gameState = UIManager.GameState .Pause;
		Change ();
		SDK.CloseAd();
	}
	
	void ButtonMessage(GameObject obj)
    {
		buttonName = obj.name;
		switch (buttonName)
        {
            case "ReturnMenu":
                StartCoroutine(ReturnMainMenu());
                break;
            case "Music":
			// Only 0 and 1 are toggled; any other volume is left as it is but still shown as kg2
			// by Change.
			if(UIManager.SoundVolume==0)
			UIManager.SoundVolume=1;
			else if(UIManager.SoundVolume==1)
			UIManager.SoundVolume=0;
			UIManager.UIManagerScript.SoundChange();
		    Change ();		
                break;

            case "Continue":
                Time.timeScale = 1.0f;
                UIManager.gameState = UIManager.GameState.run;
			    NGUITools.Destroy(gameObject);
				// Ad slot 2 is shown only when play resumes, since Start closes the ad on pause.
				SDK.ShowAd(2,null);
                break;
            
			case "Restart":
			      // Same order as GameFail reset: drop Game, open Loading, restore time, close pause.
			      Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.MenuName.Game].menu.gameObject);
                  UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Loading);
                  Time.timeScale = 1.0f;
                  NGUITools.Destroy(gameObject);
                break;
		}
	}
	


    IEnumerator ReturnMainMenu()
    {
        async= Application.LoadLevelAsync(2);
        yield return async;
        // Destroy is deferred to frame end, so the menu switch and timeScale reset below still run
        // after this object is marked for destruction.
        Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.MenuName.Game].menu.gameObject);
        NGUITools.Destroy(gameObject);
        UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.MainMenu);
        Time.timeScale = 1.0f;
    }
     IEnumerator Restart()
    {
        async = Application.LoadLevelAsync(1);
        yield return async;
        Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.MenuName.Game].menu.gameObject);
        UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Game);
        Time.timeScale = 1.0f;
        NGUITools.Destroy(gameObject);
    }
	
	void Change()
	{
		if(UIManager.SoundVolume==1)
		{
		musicSprite.spriteName="kg1";
		}
		else 
		{
		musicSprite.spriteName="kg2";
		}

	}
	
}
