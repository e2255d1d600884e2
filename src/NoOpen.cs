using UnityEngine;

/// <summary>
/// Locked level: offers the purchase of all levels.
/// </summary>
public class NoOpen : MonoBehaviour {

	void BuyChange()
	{
		UIManager.UnlockAllLevels = 1;
		Destroy(gameObject);
	}

	void ButtonMessage(GameObject obj)
	{
		switch(obj.name)
		{
		case "Buy":
			MMSDK.Buy(14, gameObject);
			break;
		case "Close":
			Destroy(gameObject);
			break;
		}
	}
}
