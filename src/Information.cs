/*
 * Info screen whose button closes it and reopens the main menu.
 */
using UnityEngine;

public class Information : MonoBehaviour {

	void Start () {
	
	}
	
	void ButtonMessage()
	{
		NGUITools.Destroy(gameObject);
		UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.MainMenu);
	}
}
