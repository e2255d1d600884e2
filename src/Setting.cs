/*
 * Flips the shared UIManager settings by the clicked button's name and saves them; Return instead
 * closes this panel, reopens the main menu and returns before the save.
 */
using UnityEngine;

/// <summary>
/// Settings: music, quality and language, each saved at once.
/// </summary>
public class Setting : MonoBehaviour {

	void ButtonMessage(GameObject obj)
	{
		switch(obj.name)
		{
		case "Music":
			// Only a volume of exactly 0 or 1 flips.
			if(UIManager.SoundVolume == 0)
				UIManager.SoundVolume = 1;
			else if(UIManager.SoundVolume == 1)
				UIManager.SoundVolume = 0;
			UIManager.UIManagerScript.SoundChange();
			break;
		case "Quality":
			UIManager.gameQuality = 1 - UIManager.gameQuality;
			break;
		case "Language":
			UIManager.currentLang = UIManager.currentLang == "Chinese" ? "English" : "Chinese";
			break;
		case "Return":
			NGUITools.Destroy(gameObject);
			UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.MainMenu);
			return;
		}
		UIManager.SaveData();
	}
}
