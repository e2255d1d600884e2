/*
 * Maps shop item indexes to purchase codes and grants rewards when payment completes. Buy stores
 * the item name in static type and the caller in buyObj, then passes the matching code to MM.Buy.
 * paycode ignores its argument and grants the reward for whatever type holds. It then messages
 * buyObj to refresh its page and saves data. Only one purchase can be pending, since each Buy
 * overwrites type and buyObj.
 */
using UnityEngine;

public class MMSDK : MonoBehaviour {
	public static GameObject buyObj;

    /// <summary>
    /// Array order is the id Buy expects: 0 and 1 unlock tanks, 2 adds gold, 3 to 7 max the current
    /// tank's upgrades, and 8 to 14 are items refreshed through BuyChange.
    /// </summary>
    public static string[] IDName = {"雷神坦克","赤色风暴","金币20000","一键升满炮塔","一键升满护甲","一键升满移动速度","一键升满攻击速度","一键升满瞄准速度","道具吸附","防御地雷","终极导弹","多倍金币","原地复活","关卡无敌","所有关卡"};
	static string type;
	
	void paycode(string code)//code标识计费点
	{
		// Each check is independent, but since every name is distinct, at most one branch runs.
		if(type == IDName[0])
		{
			UIManager.tank[1] = 1;
			buyObj.SendMessage("ChangeTankPage");
		}
		if(type == IDName[1])
		{
			UIManager.tank[2] = 1;
			buyObj.SendMessage("ChangeTankPage");
		}
		if(type == IDName[2])
		{
			PlayerManager.AddGold(20000);
		}
		
		if(type == IDName[3])
		{
			// The level goes to 10 for whichever tank is current when payment arrives, not when
			// Buy was called.
			PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel = 10;//一键升满炮塔
		}
		if(type == IDName[4])
		{
			PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel = 10;//一键升满护甲
		}
		if(type == IDName[5])
		{
			PlayerManager.playerAttribute[PlayerManager.currentTank].moveSpeedLevel = 10;//一键升满移动速度
		}
		if(type == IDName[6])
		{
			PlayerManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel = 10;//一键升满攻击速度
		}
		if(type == IDName[7])
		{
			PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeedLevel = 10;//一键升满瞄准速度
		}
		
		if(type == IDName[8])
		{
			// Counts accumulate across purchases: +10 here, +12 mines, +2 missiles, and +1 for
			// each of the next two.
			UIManager.CoinMagnetNum += 10;//道具吸附
			buyObj.SendMessage("BuyChange");
		}
		if(type == IDName[9])
		{
			UIManager.BombNum += 12;//防御地雷
			buyObj.SendMessage("BuyChange");
		}
		if(type == IDName[10])
		{
			UIManager.SkillNum += 2;//终极导弹
			buyObj.SendMessage("BuyChange");
		}
		if(type == IDName[11])
		{
			UIManager.DoubleGoldNum ++;//多倍金币
			buyObj.SendMessage("BuyChange");
		}
		if(type == IDName[12])
		{
			// Ids 12 and 14 change no counter here; they only ask buyObj to refresh.
			buyObj.SendMessage("BuyChange");
		}
		if(type == IDName[13])
		{
			UIManager.GodNum ++;//关卡无敌
			buyObj.SendMessage("BuyChange");
		}
		if(type == IDName[14])
		{
			buyObj.SendMessage("BuyChange");
		}

		// Saves after every callback, even when type matches no branch.
		UIManager.SaveData();
	}
	void tradeID(string id)
	{
		print(id);
	}
	public static void Buy( int id ,GameObject obj)
	{
		// An id outside 0 to 14 throws here, before type or buyObj change.
		type = IDName[id];
		buyObj = obj;
		
		// Codes do not follow index order, so each pairing must be kept as written.
		if(type == IDName[0])
		{
			MM.Buy("PAYCODE_14");
		}
		if(type == IDName[1])
		{
			MM.Buy("PAYCODE_13");
		}
		
		if(type == IDName[2])
		{
			MM.Buy("PAYCODE_01");
		}
		
		if(type == IDName[3])
		{
			MM.Buy("PAYCODE_12");//一键升满炮塔
		}
		if(type == IDName[4])
		{
			MM.Buy("PAYCODE_11");//一键升满护甲
		}
		if(type == IDName[5])
		{
			MM.Buy("PAYCODE_10");//一键升满移动速度
		}
		if(type == IDName[6])
		{
			MM.Buy("PAYCODE_09");//一键升满攻击速度
		}
		if(type == IDName[7])
		{
			MM.Buy("PAYCODE_08");//一键升满瞄准速度
		}
		
		if(type == IDName[8])
		{
			MM.Buy("PAYCODE_02");//道具吸附
		}
		if(type == IDName[9])
		{
			MM.Buy("PAYCODE_07");//防御地雷
		}
		if(type == IDName[10])
		{
			MM.Buy("PAYCODE_06");//终极导弹
		}
		if(type == IDName[11])
		{
			MM.Buy("PAYCODE_05");//多倍金币
		}
		if(type == IDName[12])
		{
			MM.Buy("PAYCODE_04");//原地复活
		}
		if(type == IDName[13])
		{
			MM.Buy("PAYCODE_03");//关卡无敌
		}
		if(type == IDName[14])
		{
			MM.Buy("PAYCODE_15");//所有关卡
		}
	}
}
