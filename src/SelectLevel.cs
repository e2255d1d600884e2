using UnityEngine;

/// <summary>
/// Level select: a button per level, named by its number, the game mode and the tank.
/// </summary>
public class SelectLevel : MonoBehaviour {
	public GameObject unlockTip;
	private int buyTank;

	void ChangeTankPage()
	{
		PlayerManager.currentTank = buyTank;
		Transform tip = ((GameObject)Instantiate(unlockTip)).transform;
		tip.parent = transform;
		tip.localScale = Vector3.one;
		tip.GetComponent<UnlockTip>().type = "UnlockTank";
	}

	void ButtonMessage(GameObject obj)
	{
		int level;
		switch(obj.name)
		{
		case "Normal":
			UIManager.gameModeVal = 0;
			break;
		case "Hard":
			UIManager.gameModeVal = 1;
			break;

		case "Tank0":
		case "Tank1":
		case "Tank2":
			int i = obj.name[4] - '0';
			if(UIManager.tank[i] == 1)
				PlayerManager.currentTank = i;
			else
			{
				// Purchases 0 and 1 are tanks 1 and 2.
				buyTank = i;
				MMSDK.Buy(i - 1, gameObject);
			}
			break;

		case "Return":
			NGUITools.Destroy(gameObject);
			UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.MainMenu);
			break;

		default:
			if(!int.TryParse(obj.name, out level))
				break;
			// Locked as GameWin locks Continue.
			if(level >= UIManager.openLevel && UIManager.UnlockAllLevels == 0)
			{
				UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.NoOpen);
			}
			else
			{
				NPCManager.currentWaveNum = level;
				NGUITools.Destroy(gameObject);
				UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Loading);
			}
			break;
		}
	}
}
