/*
 * Purchase prompt: Close removes it, and Pay removes it and starts MMSDK purchase 2 with this
 * object.
 */
using UnityEngine;

public class Pay : MonoBehaviour {

	void ButtonMessage(GameObject obj)
	{
		switch(obj.name)
		{
		case "Close":
			Destroy(gameObject);
			break;
		case "Pay":
			Destroy(gameObject);
			MMSDK.Buy(2,gameObject);
			break;
		}
	}
}
