/*
 * Tests actions that go through billing: each press leaves state unchanged until Paid sends the
 * "paycode" message, after which the goods appear both in memory and in PlayerPrefs. Other tests
 * check that ShowAd calls back at once here, that MySprite maps an atlas region onto the ground
 * material and is then no longer on the object, and how button sprites and pause animations behave
 * while time stands still.
 */
using UnityEngine;
using Xunit;

// Purchases (billing answers unpaid; a test plays the paid answer), ads, sprites.
public class PurchaseTests : GameTest
{
	// What the billing host sends once paid.
	static void Paid() { SDK.sdk.SendMessage("paycode", "1"); }

	[Fact]
	public void PayAndKeyUpgradeStayUnpaidUntilPaycodeGrantsThem()
	{
		// PreState gives the shop the menu that its Return goes back to.
		UIManager.PreState = (int)UIManager.MenuName.MainMenu;
		UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Shop);
		// Two Pay presses followed by one paycode grant a single 20000 gold pack.
		Do("Pay", "Pay");
		Assert.Equal(0, PlayerManager.playerGoldNum);
		Paid();
		Assert.Equal(20000, PlayerManager.playerGoldNum);
		Assert.Equal(20000, PlayerPrefs.GetInt("Gold"));

		// Once paid, KeyUpgrade raises tank 0 armor to 10, which is stored under Level0_1.
		Do("KeyUpgrade", "UpgradeButton2");
		Assert.Equal(0, PlayerManager.playerAttribute[0].ArmorLevel);
		Paid();
		Assert.Equal(10, PlayerManager.playerAttribute[0].ArmorLevel);
		Assert.Equal(10, PlayerPrefs.GetInt("Level0_1"));
		Do("Return");
		Assert.Equal("MainMenu,Shop", Panels);
	}

	[Fact]
	public void BoughtTankAndAllLevelsComeWithPaycode()
	{
		NPCManager.guide[6] = 1;
		// Choosing a tank the player does not own keeps currentTank at 0 until the paycode
		// arrives.
		Do("Start", "Tank2");
		Assert.Equal(0, PlayerManager.currentTank);
		Paid();
		Do("wait 0.1");
		Assert.Equal(1, UIManager.tank[2]);
		Assert.Equal(2, PlayerManager.currentTank);
		Assert.True(Panel("SelectLevel").GetComponentInChildren<UnlockTip>().tipLabel[0].enabled);

		// Level 20 is locked, so Buy starts the unlock-all purchase, which counts only once paid.
		Do("20", "Buy");
		Assert.Equal(0, UIManager.UnlockAllLevels);
		Paid();
		Do("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockAllLevels"));
		Assert.Equal("SelectLevel", Panels);
		Do("20", "wait 1");
		Assert.Equal(20, NPCManager.currentWaveNum);
		Assert.Equal("Tank2(Clone)", PlayerManager.playerTransform.name);
	}

	[Fact]
	public void HudPropWithNoneLeftIsBoughtWithPaycode()
	{
		Level(2);
		// With no skills left, Skill starts a purchase, and the paycode adds 2 to memory, the HUD
		// label and PlayerPrefs.
		Do("Skill");
		Assert.Equal(0, UIManager.SkillNum);
		Paid();
		Assert.Equal(2, UIManager.SkillNum);
		Assert.Equal("2", Panel("Game").GetComponent<GameMenu>().numLabel[0].text);
		Assert.Equal(2, PlayerPrefs.GetInt("SkillNum"));
	}

	class AdWatcher : MonoBehaviour
	{
		public int finished;
		/// <summary>
		/// Counts each ShowAdFinish message the object receives.
		/// </summary>
		void ShowAdFinish() { finished++; }
	}

	[Fact]
	public void ShowAdOffAndroidFinishesAtOnce()
	{
		AdWatcher watcher = new GameObject("Watcher").AddComponent<AdWatcher>();
		SDK.ShowAd(ADType.Interstitial, watcher.gameObject);
		// The count is already 1 right after the call, so the callback arrives before ShowAd
		// returns.
		Assert.Equal(1, watcher.finished);
	}

	[Fact]
	public void MySpriteShowsItsAtlasSpriteOnTheGround()
	{
		Level(2);
		GameObject ground = Host.objects.Find(g => g.name == "Ground");
		Material material = ground.GetComponent<Renderer>().material;
		// A scale of 0.25 by 0.125 picks a region a quarter wide and an eighth high, offset to
		// (0.5, 0.625).
		Assert.Equal(0.25f, material.GetTextureScale("_MainTex").x);
		Assert.Equal(0.125f, material.GetTextureScale("_MainTex").y);
		Assert.Equal(0.5f, material.GetTextureOffset("_MainTex").x);
		Assert.Equal(0.625f, material.GetTextureOffset("_MainTex").y);
		Assert.Null(ground.GetComponent<MySprite>());
	}

	[Fact]
	public void ButtonShowsItsPressedSpriteWhileHeld()
	{
		Do("wait 0.1");
		UISprite start = Panel("MainMenu").GetComponentInChildren<UISprite>();
		// Holding the button swaps in start2 at width 180, and releasing it restores start1 at
		// width 200.
		start.gameObject.SendMessage("OnPress", true);
		Assert.Equal("start2", start.spriteName);
		Assert.Equal(180, start.width);
		start.gameObject.SendMessage("OnPress", false);
		Assert.Equal("start1", start.spriteName);
		Assert.Equal(200, start.width);
	}

	[Fact]
	public void PauseButtonAnimationPlaysAfterItsDelayWhileTimeStands()
	{
		Level(2);
		Do("Pause", "wait 0.4");
		Animation anim = Panel("Pause").GetComponentInChildren<Animation>();
		// The animation is still idle at 0.4 s but playing by 0.6 s while timeScale is 0, so its
		// delay runs on unscaled time.
		Assert.False(anim.IsPlaying("Button01"));
		Do("wait 0.2");
		Assert.True(anim.IsPlaying("Button01"));
		Assert.Equal(0, Time.timeScale);
	}
}
