/*
 * Blinks the texture during play while the player's HP is between 0 and 20: PingPong(Time.time*3,
 * 1) takes alpha from 0 to 1 and back every two-thirds of a second.
 */
using UnityEngine;

public class DeathFlash : MonoBehaviour {
	public UITexture deadthSprite;
	
	// Update is called once per frame
	void Update () {
		if(UIManager.gameState == UIManager.GameState.run)
		{
			if(PlayerManager.playerHP <= 0)
			{
				deadthSprite.alpha = 0;
			}
			else if(PlayerManager.playerHP < 20)
			{
		        deadthSprite.alpha = Mathf.PingPong(Time.time*3, 1);
			}
			else
			{
				deadthSprite.alpha = 0;
			}
		}
		else if(UIManager.gameState == UIManager.GameState.GameOver)
	    {
		    deadthSprite.alpha =0;
	    }
	}
}
