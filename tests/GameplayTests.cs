/*
 * Plays levels through the test host and checks gameplay rules by reading the game's statics and
 * open panels. It covers kills and win-screen rewards, star ratings, armour against enemy bullets,
 * the boss and skill damage, skill missiles clearing bullets, the God craft, the tutorial guide
 * order and joystick movement. Each test sets PlayerManager, UIManager or NPCManager statics, runs
 * frames through Level, Do or WaitFor, then asserts on the statics again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// A level, its enemies and boss, the props and the tutorial.
public class GameplayTests : GameTest
{
	[Fact]
	public void EnemiesDieToTheBeamTanksFireAndTheWinScreenGivesStarsAndReward()
	{
		PlayerManager.currentTank = 1;
		PlayerManager.playerAttribute[1].weaponsLevel = 10;
		PlayerManager.playerAttribute[1].ArmorLevel = 10;
		Level(3);
		WaitFor(() => Panels.Contains("Win"), 30);
		Assert.Equal(50, PlayerManager.playerScoreNum);
		// Star counts are indexed from zero, so entry 2 holds level 3's rating.
		Assert.Equal(3, UIManager.oneLevelStarNum[2]);
		// Two more seconds on, the Reward panel is expected over Win, granting one skill and one
		// bomb.
		Do("wait 2");
		Assert.Equal("Game,Win,Reward", Panels);
		Assert.Equal(1, UIManager.SkillNum);
		Assert.Equal(1, UIManager.BombNum);
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void StarsFollowHealthAndKeepTheBest()
	{
		PlayerManager.playerAttribute[0].weaponsLevel = 10;
		PlayerManager.playerAttribute[0].ArmorLevel = 10;
		UIManager.oneLevelStarNum[1] = 1;
		UIManager.oneLevelStarNum[2] = 3;
		Level(2);
		// Health is set after the level starts; winning with 55 is expected to raise level 2 from
		// the stored one star to two.
		PlayerManager.playerHP = 55;
		WaitFor(() => Panels.Contains("Win"), 30);
		Assert.Equal(2, UIManager.oneLevelStarNum[1]);
		// Continue leads on to level 3, whose stored three stars must survive a win with only 30
		// health, while its reward flag is expected to stay 0.
		Do("Continue", "wait 1");
		PlayerManager.playerHP = 30;
		WaitFor(() => Panels.Contains("Win"), 30);
		Assert.Equal(3, UIManager.oneLevelStarNum[2]);
		Assert.Equal(0, UIManager.getReward[2]);
	}

	[Fact]
	public void EnemyBulletsHurtLessArmourAndLevelOneStopsAtTwenty()
	{
		Level(2);
		Vector3 tank = PlayerManager.playerTransform.position;
		ObjectBuffer.InstantiateObject(2, 0, tank, Quaternion.identity);
		Do("wait 0.04");
		// The expected loss is written as bullet damage 15 minus armour level 10, so 95 health
		// remains.
		Assert.Equal(100 - (15 - 10), PlayerManager.playerHP);
		PlayerManager.playerAttribute[0].ArmorLevel = 3;
		ObjectBuffer.InstantiateObject(2, 0, tank, Quaternion.identity);
		Do("wait 0.04");
		Assert.Equal(94, PlayerManager.playerHP);

		// With currentWaveNum at 1, a 50-point hit on 21 health is expected to stop at 20 rather
		// than go lower.
		NPCManager.currentWaveNum = 1;
		PlayerManager.playerHP = 21;
		PlayerManager.ApplyNPCDamage(50);
		Assert.Equal(20, PlayerManager.playerHP);
	}

	[Fact]
	public void BossLevelBringsTheBossWhichLosesHealthToBulletsAndASkill()
	{
		PlayerManager.playerAttribute[0].weaponsLevel = 10;
		PlayerManager.playerAttribute[0].ArmorLevel = 10;
		Level(5);
		Assert.True(NPCManager.isBossLevel);
		Assert.Single(Active("Tipboss(Clone)"));
		Assert.Single(Active("Tipwarn(Clone)"));
		// First bullets must bring the boss below 6230; with bossInvincible then set, the skill is
		// expected to account for exactly 2000 of the drop over 1.1 seconds.
		WaitFor(() => Play.BossHealth() < 6230, 20);
		UIManager.bossInvincible = true;
		float health = Play.BossHealth();
		PlayerManager.WeaponsScript.Skill();
		Do("wait 1.1");
		Assert.Equal(health - 2000, Play.BossHealth());
		Assert.Equal(0, Host.errors);
	}

	[Fact]
	public void SkillMissilesClearEnemyBullets()
	{
		Level(2);
		GameObject bullet = ObjectBuffer.InstantiateObject(2, 0, new Vector3(100, 0.5f, 60), Quaternion.Euler(0, 180, 0));
		PlayerManager.WeaponsScript.Skill();
		Assert.Single(Active("SkillMissile(Clone)"));
		// The bullet is expected to survive the first 0.9 seconds after the skill and be gone 0.2
		// seconds later; a second after that, destroyNPCBullet is expected to read false.
		Do("wait 0.9");
		Assert.True(bullet.activeSelf);
		Do("wait 0.2");
		Assert.False(bullet.activeSelf);
		Do("wait 1");
		Assert.False(NPCManager.destroyNPCBullet);
	}

	[Fact]
	public void GodReplacesTankZeroWithTheInvincibleCraft()
	{
		Level(2);
		UIManager.GodNum = 1;
		// God spends one charge and swaps Tank0 for Tank2, after which a 50-point hit leaves
		// health at 100 and one bomb is expected to spawn 12 Bomb objects.
		Do("God", "wait 0.1");
		Assert.Equal(0, UIManager.GodNum);
		Assert.Equal("Tank2(Clone)", PlayerManager.playerTransform.name);
		Assert.Single(Active("Tank2(Clone)"));
		Assert.Empty(Active("Tank0(Clone)"));
		Assert.NotNull(UIManager.Joystick[0]);
		PlayerManager.ApplyNPCDamage(50);
		Assert.Equal(100, PlayerManager.playerHP);
		UIManager.BombNum = 1;
		Do("Bomb");
		Assert.Equal(12, Active("Bomb(Clone)").Length);
	}

	[Fact]
	public void TutorialGuidesOpenInOrder()
	{
		// Level is not used here, so guide[6] keeps its booted value and Start opens GuideClick
		// first.
		Do("Start", "wait 1");
		Assert.Equal("GuideClick,Game", Panels);
		// The guide is expected to pause the game by setting timeScale to 0 before the tap.
		WaitFor(() => Time.timeScale == 0, 20);
		Do("tap", "wait 3.1");
		Assert.Equal(1, NPCManager.guide[0]);
		Assert.Equal("Game,GuideShop", Panels);
		Do("Shop");
		Assert.Equal("Game,Shop,KeyTip", Panels);
		Do("UpgradeButton1");
		Assert.Equal(3, PlayerManager.playerAttribute[0].weaponsLevel);
		Assert.Equal("3", Panel("Shop").GetComponent<Shop>().levelLabel[0].text);
		Do("Return");
		Assert.Equal("Game,GuideBomb", Panels);
		Do("Bomb");
		Assert.Equal("Game,GuideSkill", Panels);
		Do("Skill");
		Assert.Equal("Game,GuideCoinMagnet", Panels);
		Do("CoinMagnet");
		Assert.Equal("Game,GuideGod", Panels);
		Do("God");
		Assert.Equal(9, NPCManager.guideState);
		// Entries 4 and 6 are still 0 here; entry 6 is expected to become 1 once the level is won.
		Assert.Equal(new[] { 1, 1, 1, 1, 0, 1, 0 }, NPCManager.guide);
		WaitFor(() => Panels.Contains("Win"), 30);
		Assert.Equal(1, NPCManager.guide[6]);
	}

	[Fact]
	public void JoystickMovesTheTankAndIceSlowsIt()
	{
		Level(2);
		Vector3 start = PlayerManager.playerTransform.position;
		// Half a second of full forward input is expected to move the tank between 8 and 10.5
		// units along z.
		Do("move 0 1", "wait 0.5");
		float free = PlayerManager.playerTransform.position.z - start.z;
		Assert.InRange(free, 8, 10.5f);
		// With StopMove set to 0, the same half second is expected to cover more than 0.1 but at
		// most a quarter of the free distance, and StopMove to read 0.25 afterwards.
		UIManager.StopMove = 0;
		start = PlayerManager.playerTransform.position;
		Do("wait 0.5");
		Assert.InRange(PlayerManager.playerTransform.position.z - start.z, 0.1f, free / 4);
		Assert.Equal(0.25f, UIManager.StopMove, 2);
	}
}
