/*
 * Drives the game by pressing named buttons and waiting, then checks which panels are open, what
 * the static managers hold and what PlayerPrefs keep. Each test first sets static fields, because
 * the expected path depends on them: tests that set NPCManager.guide[6] to 1 expect Start to lead
 * to level select rather than straight into level one. Boot is called partway through some tests,
 * so the assertions after it check values read back from storage. Waits are timed to fall just
 * before or just after a threshold.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Booting, the menus and what they save.
public class MenuTests : GameTest
{
	[Fact]
	public void BootOpensMainMenuWithBackSound()
	{
		Do("wait 0.1");
		Assert.Equal("MainMenu", Panels);
		AudioSource music = UIManager.UIManagerScript.audio;
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal("menu", music.clip.name);
	}

	[Fact]
	public void FirstStartLoadsLevelOneWithTankZero()
	{
		// Non-default tank and wave are set first, so the assertions prove that a first start
		// resets them to Tank0 and wave 1.
		PlayerManager.currentTank = 1;
		NPCManager.currentWaveNum = 7;
		Do("Start", "wait 0.04");
		Assert.Equal("Loading", Panels);
		// After 0.04 s the load bar is expected to be partly filled, with a width between 1 and
		// 598.
		Assert.InRange(Panel("Loading").GetComponent<Loading>().loadSprite.width, 1, 598);
		Do("wait 1");
		Assert.Equal(1, Host.scene);
		Assert.Contains("Game", Panels.Split(','));
		Assert.Equal(1, NPCManager.currentWaveNum);
		Assert.Equal("Tank0(Clone)", PlayerManager.playerTransform.name);
		// Only NPCs that are non-null and active are counted, and five are expected on level one.
		Assert.Equal(5, NPCManager.SceneNpc.Count(n => n != null && n.gameObject.activeSelf));
	}

	[Fact]
	public void LaterStartOpensLevelSelectWhoseButtonStartsThatLevel()
	{
		NPCManager.guide[6] = 1;
		Do("Start", "Hard");
		Assert.Equal("SelectLevel", Panels);
		// Level 12 opens NoOpen over SelectLevel, while level 3 below goes straight into the game.
		Do("12");
		Assert.Equal("SelectLevel,NoOpen", Panels);
		Do("Close", "3", "wait 1");
		Assert.Equal(3, NPCManager.currentWaveNum);
		// Pressing Hard before choosing a level is expected to leave gameModeVal at 1.
		Assert.Equal(1, UIManager.gameModeVal);
		Assert.Equal("Game", Panels);
	}

	[Fact]
	public void HelpAndSettingGoBackAndLanguageResizesSprites()
	{
		Do("Help");
		Assert.Equal("Help", Panels);
		// Language and Quality are pressed inside the setting panel, and the Boot below checks
		// that both choices were stored.
		Do("Return", "Setting", "Language", "Quality");
		Assert.Equal("setting", Panels);
		Do("Return");
		Assert.Equal("MainMenu", Panels);
		Assert.Equal(1.5f, Panel("MainMenu").GetComponentInChildren<ChangeSpriteSize>().transform.localScale.x);
		Boot();
		Assert.Equal("English", UIManager.currentLang);
		Assert.Equal(1, UIManager.gameQuality);
	}

	[Fact]
	public void QuitQuits()
	{
		Do("Quit");
		Assert.True(Host.quit);
	}

	static int Reel(TweenPosition reel)
	{
		// Each digit sits 110 units further down the reel, so a to.y of -330 gives 3, and -1100,
		// ten steps down, wraps round to 0.
		return reel.to.y == -1100 ? 0 : (int)Math.Round(-reel.to.y / 110);
	}

	[Fact]
	public void DailyReelsPayTheirSumOnceADayAndKeepTheStreak()
	{
		Do("wait 1");
		Assert.Equal("MainMenu,Day", Panels);
		TweenPosition[] reels = Panel("Day").GetComponent<DayLogIn>().TP;
		// reels[3] is the thousands digit and reels[0] the units, so reels[3] to reels[0] showing
		// 1, 2, 0 and 5 give 1205.
		int sum = Reel(reels[3]) * 1000 + Reel(reels[2]) * 100 + Reel(reels[1]) * 10 + Reel(reels[0]);
		// Receive pressed while the reels still spin pays nothing.
		Do("Receive");
		Assert.Equal(0, PlayerManager.playerGoldNum);
		// After 3 s the reels have stopped, Receive pays the sum, and DayProps opens.
		Do("wait 3", "Receive");
		Assert.Equal(sum, PlayerManager.playerGoldNum);
		Assert.Equal("MainMenu,DayProps", Panels);

		// A reboot on the same day shows no Day panel and keeps the gold, so the reward is paid
		// only once.
		Boot();
		Do("wait 1");
		Assert.Equal("MainMenu", Panels);
		Assert.Equal(sum, PlayerManager.playerGoldNum);

		// A claim yesterday, which may fall in the month before.
		PlayerPrefs.SetInt("PreDay", (DateTime.Today.AddDays(-1) - DateTime.MinValue).Days);
		// Save writes the faked claim day before Boot reloads.
		PlayerPrefs.Save();
		Boot();
		Do("wait 1", "wait 3", "Receive");
		// A claim on the day after the last one is expected to continue the streak at index 1.
		Assert.Equal(1, UIManager.dayLogIndex);
		Boot();
		Assert.Equal(1, UIManager.firstDayLogIn[0]);
		Assert.Equal(0, UIManager.firstDayLogIn[1]);
	}

	[Fact]
	public void DayPropsGivesAGodProp()
	{
		// Opens DayProps directly, without going through the reels.
		UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.DayProps);
		Do("Receive");
		Assert.Equal(1, UIManager.GodNum);
		Assert.Equal(1, PlayerPrefs.GetInt("GodNum"));
	}

	[Fact]
	public void PauseStopsTimeAndContinueOrBackResumes()
	{
		Level(2);
		Do("Pause");
		// While paused, Time.time must not move across a one-second wait.
		float time = Time.time;
		Do("wait 1");
		Assert.Equal(time, Time.time);
		Assert.Equal(UIManager.GameState.Pause, UIManager.gameState);
		Do("Continue");
		Assert.Equal(1, Time.timeScale);
		// The "back" button is expected to resume the game as Continue does.
		Do("Pause", "back");
		Assert.Equal(UIManager.GameState.run, UIManager.gameState);
		Assert.Equal("Game", Panels);
	}

	[Fact]
	public void ReturnMenuReachesMainMenuInSceneTwo()
	{
		Level(2);
		Do("Pause", "ReturnMenu", "wait 0.2");
		Assert.Equal(2, Host.scene);
		Assert.Equal("MainMenu", Panels);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void WinContinueIsLockedPastOpenLevelAndEndsAtFifty()
	{
		// A high weapon level lets level 2 be won within the 20 s allowed below.
		PlayerManager.playerAttribute[0].weaponsLevel = 10;
		Level(2);
		WaitFor(() => Panels.Contains("Win"), 20);
		// Setting wave 10 after the win makes Continue aim past the open levels, so NoOpen
		// appears.
		NPCManager.currentWaveNum = 10;
		Do("Continue");
		Assert.EndsWith("NoOpen", Panels);
		Do("Close");
		// With all levels unlocked, Continue from wave 50 leads to the main menu in scene 2
		// instead of another level.
		UIManager.UnlockAllLevels = 1;
		NPCManager.currentWaveNum = 50;
		Do("Continue", "wait 0.2");
		Assert.Equal(2, Host.scene);
		Assert.Equal("MainMenu", Panels);
	}

	[Fact]
	public void DeathOpensResurrectionWhichRevivesForFiveHundredGold()
	{
		UIManager.tank[2] = 1;
		NPCManager.guide[6] = 1;
		Do("Start", "Tank2", "2", "wait 1");
		// 200 damage kills the player.
		PlayerManager.ApplyNPCDamage(200);
		// Resurrection must not appear by 2.9 s after death but must be open by 3.1 s.
		Do("wait 2.9");
		Assert.Equal("Game", Panels);
		Do("wait 0.2");
		Assert.Equal("Game,Resurrection", Panels);
		// 499 gold is one short, so nothing is charged and the special effect shows its label.
		PlayerManager.playerGoldNum = 499;
		Do("Continue");
		Assert.Equal(499, PlayerManager.playerGoldNum);
		Assert.Equal("金币不足", UIManager.SpecialEffect.GetComponentInChildren<UILabel>().text);
		PlayerManager.playerGoldNum = 500;
		Do("Continue");
		Assert.Equal(0, PlayerManager.playerGoldNum);
		Do("wait 1.1");
		// The revived player has 100 HP, a shield between 0.85 and 0.9, NPC bullets set to be
		// destroyed, and no errors are logged.
		Assert.Equal(100, PlayerManager.playerHP);
		Assert.True(PlayerManager.playerTransform.gameObject.activeSelf);
		Assert.InRange(UIManager.shieldProp, 0.85f, 0.9f);
		Assert.True(NPCManager.destroyNPCBullet);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void GameFailIntensifyOpensShopWhoseReturnReopensGameFail()
	{
		Level(2);
		PlayerManager.ApplyNPCDamage(200);
		Do("wait 3.1", "Return");
		Assert.Equal("Game,GameOver", Panels);
		// The first game over label shows the level number, 2.
		Assert.Equal("2", Panel("GameOver").GetComponent<GameFail>().gameOverLabel[0].text);
		Do("Intensify");
		Assert.Equal("Game,Shop", Panels);
		// Return from the shop reopens GameOver, not the main menu.
		Do("Return");
		Assert.Equal("Game,GameOver", Panels);
	}

	[Fact]
	public void HudBombLaysTheRingOrStartsAnUnpaidPurchase()
	{
		Level(2);
		UIManager.BombNum = 1;
		Vector3 tank = PlayerManager.playerTransform.position;
		Do("Bomb");
		GameObject[] bombs = Active("Bomb(Clone)");
		Assert.Equal(12, bombs.Length);
		// Each of the 12 bombs lies 20 units from the tank, compared to one decimal place.
		Assert.All(bombs, b => Assert.Equal(20, Vector3.Distance(b.transform.position, tank), 1));
		Assert.Equal(0, UIManager.BombNum);
		// With no bombs left the press starts a purchase that stays unpaid, so the count stays 0
		// and no new bombs appear.
		Do("Bomb");
		Assert.Equal(0, UIManager.BombNum);
		Assert.Equal(12, Active("Bomb(Clone)").Length);
	}

	[Fact]
	public void SavedProgressSurvivesARestart()
	{
		// One value from each saved group is changed before SaveData, and each is checked again
		// after Boot.
		PlayerManager.playerGoldNum = 1234;
		UIManager.SkillNum = 3;
		UIManager.tank[1] = 1;
		PlayerManager.playerAttribute[1].ArmorLevel = 4;
		UIManager.oneLevelStarNum[2] = 3;
		UIManager.getReward[2] = 1;
		NPCManager.guide[6] = 1;
		UIManager.SoundVolume = 0;
		UIManager.UnlockAllLevels = 1;
		UIManager.SaveData();
		Boot();
		Assert.Equal(1234, PlayerManager.playerGoldNum);
		Assert.Equal(3, UIManager.SkillNum);
		Assert.Equal(1, UIManager.tank[1]);
		Assert.Equal(4, PlayerManager.playerAttribute[1].ArmorLevel);
		Assert.Equal(3, UIManager.oneLevelStarNum[2]);
		Assert.Equal(1, UIManager.getReward[2]);
		Assert.Equal(1, NPCManager.guide[6]);
		Assert.Equal(0, UIManager.SoundVolume);
		Assert.Equal(1, UIManager.UnlockAllLevels);
	}
}
