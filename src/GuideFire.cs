/*
 * Runs the tutorial upgrade step and blocks escape while it exists. UpgradeButton1 raises the
 * current tank's weapon level, tells the Shop menu to refresh with ChangeLevel and ChangeSprite,
 * and sets guideState to 2.
 */
using UnityEngine;

public class GuideFire : MonoBehaviour {
	

	
	void Start () {
		Escape.StopEscape = true;
	}



	void UpgradeButton(GameObject obj)
	{
		switch(obj.name)
		{
		case "UpgradeButton1":
			Escape.StopEscape = false;
			// Only raises the level, so a level already at 3 or above is kept as it is.
			if (PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel < 3)
			{
				PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel = 3;
			}
			UIManager.UIManagerScript.currentMenu[(int)UIManager.MenuName.Shop].menu.gameObject.SendMessage("ChangeLevel");
			UIManager.UIManagerScript.currentMenu[(int)UIManager.MenuName.Shop].menu.gameObject.SendMessage("ChangeSprite");
			
			Destroy(gameObject);
			NPCManager.guideState = 2;
			NPCManager.guide[0] = 1;
			break;
		}
	}
}
