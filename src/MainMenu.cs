/*
 * Main menu that allows clicks, loops background sound 0 and opens the Day menu after 0.6 seconds.
 * Each button except Quit destroys the menu and opens the next screen.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {   
	
	void Start () {
		UIManager.isClickButton = true;
		UIManager.UIManagerScript.PlayBackSound(0,true);

		// Invoke finds DayLog by name, so renaming that method silently stops the delayed call.
		Invoke("DayLog",0.6f);
	}

	void DayLog()
	{
		UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Day);
	}

	public void ButtonMessage(GameObject obj)
	{
		switch(obj.name)
		{
		case "Start":
			NGUITools.Destroy(gameObject);
			
			// A 0 in the last guide flag starts wave 1 with tank 0 through Loading; any other
			// value opens level selection instead.
			if(NPCManager.guide[NPCManager.guide.Length-1] == 0){	//未玩过本体游戏
				PlayerManager.currentTank = 0;
				NPCManager.currentWaveNum = 1;
				//快速跳入游戏
				UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Loading);
			}
			else{	//玩过本体游戏
				UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.SelectLevel);	//打开本体游戏关卡选择界面
			}
			break;
		case "Setting":
			NGUITools.Destroy(gameObject);
			UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.setting);	//打开设置界面
			break;
		case "Help":
			NGUITools.Destroy(gameObject);
			UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Help);		//打开帮助界面
			break;
		case "Quit":
			// Quit leaves this menu in place.
			UIManager.UIManagerScript.QuitGame();	//退出游戏
			break;
		}
	}
}
