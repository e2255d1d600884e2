/*
 * Handles key-upgrade buttons: Return goes back to the Shop, and UpgradeButton1 to UpgradeButton5
 * start MMSDK purchases 3 to 7 in order, each passed this object.
 */
using UnityEngine;

public class KeyUpgrade : MonoBehaviour {

	string buttonName;

	void Start () {
	
	}


	void ButtonMessage(GameObject obj)
	{
		buttonName = obj.name;
		switch(buttonName)
		{
		case "Return":
			UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Shop);
			NGUITools.Destroy(gameObject);
			break;
			
		case "UpgradeButton1":
			MMSDK.Buy(3,gameObject);
			break;
			
		case "UpgradeButton2":
			MMSDK.Buy(4,gameObject);
			break;
			
		case "UpgradeButton3":
			MMSDK.Buy(5,gameObject);
			break;
			
		case "UpgradeButton4":
			MMSDK.Buy(6,gameObject);
			break;
			
		case "UpgradeButton5":
			MMSDK.Buy(7,gameObject);
			break;
		}
	}
}
