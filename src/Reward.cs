/*
 * Reward popup that blocks escape, grants gold plus one skill and one bomb, and saves. Its button
 * closes it and shows an interstitial ad.
 */
using UnityEngine;

public class Reward : MonoBehaviour {

	public UILabel[] numLabel;

	void Start ()
	{
		Escape.StopEscape = true;
		// Integer division sets the gold: waves 1 to 9 give 100, and wave 25 gives (2+1)*100 =
		// 300.
		numLabel[0].text = "x"+((NPCManager.currentWaveNum/10+1)*100);
		PlayerManager.AddGold((NPCManager.currentWaveNum/10+1)*100);

		UIManager.SkillNum ++;
		UIManager.BombNum ++;

		UIManager.SaveData();
	}

	void ButtonMessage(GameObject obj)
	{
		Escape.StopEscape = false;
		Destroy(gameObject);
		//显示插屏广告
		SDK.ShowAd(ADType.Interstitial, null);
	}
}
