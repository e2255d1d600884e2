using UnityEngine;

/// <summary>
/// Shop of the current tank: its levels and picture, the one-key upgrades and the gold pack.
/// </summary>
public class Shop : MonoBehaviour {
	public UILabel[] levelLabel;//炮塔 护甲 移动速度 攻击速度 瞄准速度
	public UISprite tankSprite;

	void Start () {
		ChangeLevel();
		ChangeSprite();
	}

	void ChangeLevel()
	{
		PlayerAttribute att = PlayerManager.playerAttribute[PlayerManager.currentTank];
		int[] levels = {att.weaponsLevel, att.ArmorLevel, att.moveSpeedLevel, att.attackSpeedLevel, att.turretSpeedLevel};
		for(int i = 0; i < levelLabel.Length; i++)
			levelLabel[i].text = levels[i].ToString();
	}

	void ChangeSprite()
	{
		tankSprite.spriteName = "tank" + PlayerManager.currentTank;
	}

	void ButtonMessage(GameObject obj)
	{
		switch(obj.name)
		{
		case "KeyUpgrade":
			NGUITools.Destroy(gameObject);
			UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.KeyUpgrade);
			break;

		case "Pay":
			UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Pay);
			break;

		case "Return":
			NGUITools.Destroy(gameObject);
			// Back to the menu that opened the shop, unless it is still open.
			if(UIManager.UIManagerScript.currentMenu[UIManager.PreState].menu == null)
				UIManager.UIManagerScript.UpdateMenu(UIManager.PreState);
			break;
		}
	}
}
