/*
 * Swaps the sprite to Pressed while pressed and back to Normal on release, resizing it
 * pixel-perfect each time.
 */
using UnityEngine;

public class ChangeSprite : UIWidgetContainer { 
	public string Normal;
	public string Pressed;
	public UISprite mSprite;
	
	void OnPress (bool isPressed){ 
		if(isPressed)
	   {
			mSprite.spriteName=Pressed;	
			mSprite.MakePixelPerfect ();
	   } 
	   else
	   {
			mSprite.spriteName=Normal ;
			mSprite.MakePixelPerfect ();
	   }	
	} 
}
