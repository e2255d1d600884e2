using UnityEngine;

/// <summary>
/// The game's HUD: Pause, and the prop buttons, which spend a prop or, with none left, start its
/// purchase.
/// </summary>
public class GameMenu : MonoBehaviour {
	public UILabel[] numLabel;//Skill, Bomb, God, CoinMagnet 的数量

	void Start () {
		BuyChange();
	}

	void BuyChange()
	{
		numLabel[0].text = UIManager.SkillNum.ToString();
		numLabel[1].text = UIManager.BombNum.ToString();
		numLabel[2].text = UIManager.GodNum.ToString();
		numLabel[3].text = UIManager.CoinMagnetNum.ToString();
	}

	/// <summary>
	/// Spends one prop and saves; with none left, starts the purchase of more.
	/// </summary>
	bool Spend(ref int num, int buyId)
	{
		if(num > 0)
		{
			num--;
			BuyChange();
			UIManager.SaveData();
			return true;
		}
		MMSDK.Buy(buyId, gameObject);
		return false;
	}

	void ButtonMessage(GameObject obj)
	{
		switch(obj.name)
		{
		case "Pause":
			UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Pause);
			break;

		case "Skill":
			// The player's tank or craft carries Weapons or PC03, either of which fires it.
			if(Spend(ref UIManager.SkillNum, 10))
				PlayerManager.playerTransform.SendMessage("Skill");
			break;

		case "Bomb":
			if(Spend(ref UIManager.BombNum, 9))
				PlayerManager.playerTransform.SendMessage("PutBomb");
			break;

		case "God":
			if(Spend(ref UIManager.GodNum, 13))
			{
				UIManager.currentLevelInvincible = true;
				// Without tank 2 the invincible craft takes the tank's place.
				if(UIManager.tank[2] == 0)
				{
					Vector3 pos = PlayerManager.playerTransform.position;
					Destroy(PlayerManager.playerTransform.gameObject);
					Destroy(UIManager.Joystick[0]);
					Destroy(UIManager.Joystick[1]);
					PlayerManager.playerTransform = Instantiate(PlayerManager.playerManagerScript.playerPrefab[2], pos, Quaternion.identity) as Transform;
					PlayerManager.PC03Script = PlayerManager.playerTransform.GetComponent<PC03>();
				}
			}
			break;

		case "CoinMagnet":
			if(Spend(ref UIManager.CoinMagnetNum, 8))
				UIManager.magnetProp = 1f;
			break;
		}
	}
}
