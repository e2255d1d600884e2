/*
 * Receive adds one to GodNum, closes this popup, saves, then shows ad slot 0.
 */
using UnityEngine;

/*************每天领取道具小程序
***********/
public class DayProps : MonoBehaviour {
	void ButtonMessage(GameObject obj)
    {
        switch (obj.name)
        {

			case "Receive":
			UIManager.GodNum++;
			Destroy(gameObject);
			UIManager.SaveData();
	        SDK.ShowAd(0,null);
			break;
        }
	}
	
	
}
