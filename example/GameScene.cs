// The host's part of the game scene (scene 1) and its prefabs: tanks, enemies, boss, shots,
// effects, tutorial guides and tips, as the Unity scene and prefabs would hold them.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Prefabs built once by GamePrefabs during scene 0 and handed to the scene-1 managers by Game.
	/// They hang under the inactive, persistent prefabs holder, so they are still there after the
	/// load between scenes.
	/// </summary>
	static GameObject gold, joystick, joystickBg, bloodBar, bossPrefab, bossTip, warnTip;
	static Line beam;
	static Transform[] tanks;
	static Buffers[] pools;
	static GameObject[] guides;

	/// <summary>
	/// Reads its arguments as prefab, size pairs: Pool("NPC", Enemy(1), 2, Enemy(2), 2) gives two
	/// buffers of size 2. Each even slot must hold a GameObject and each odd slot an int, or the
	/// casts throw. A trailing unpaired prefab is dropped by the halving, and no arguments give an
	/// empty buffer array.
	/// </summary>
	static Buffers Pool(string name, params object[] prefabAndSize)
	{
		Buffers pool = new Buffers { name = name, buffer = new Buffer[prefabAndSize.Length / 2] };
		for (int i = 0; i < pool.buffer.Length; i++)
			pool.buffer[i] = new Buffer { prefab = (GameObject)prefabAndSize[2 * i], bufferSize = (int)prefabAndSize[2 * i + 1] };
		return pool;
	}

	/// <summary>
	/// The flash works on one MeshRenderer on a child named Body, with no skinned renderers. Each
	/// colour slot gets a plain normal material and a red hit material, so the boss, built with 4,
	/// has four pairs, and tanks and enemies have one.
	/// </summary>
	static MaterialFlash Flash(GameObject g, int colours)
	{
		MaterialFlash flash = g.AddComponent<MaterialFlash>();
		flash.myRender = new[] { New<MeshRenderer>("Body", g.transform) };
		flash.skinRender = new SkinnedMeshRenderer[0];
		flash.materialNormal = new Material[colours];
		flash.materialHit = new Material[colours];
		for (int i = 0; i < colours; i++)
		{
			flash.materialNormal[i] = new Material();
			flash.materialHit[i] = new Material { color = new Color(1, 0, 0) };
		}
		return flash;
	}

	/// <summary>
	/// Makes a child named MuzzleFlash whose own MeshRenderer is the fire renderer; tankType is
	/// passed through as given (3 for the craft, 1 for the boss).
	/// </summary>
	static MuzzleFlashAnimate Muzzle(Transform parent, int tankType)
	{
		MuzzleFlashAnimate muzzle = New<MuzzleFlashAnimate>("MuzzleFlash", parent);
		muzzle.fireRender = muzzle.gameObject.AddComponent<MeshRenderer>();
		muzzle.tankType = tankType;
		return muzzle;
	}

	/// <summary>
	/// Shots are built under the prefabs holder, so they stay inactive until copied out of a pool.
	/// Only player shots get the shared effect as their spark, while every shot uses it as its ice
	/// object. A speed of 0, as the bomb and blast have, keeps a shot where it was spawned for its
	/// life in seconds.
	/// </summary>
	static GameObject Shot(string name, bool isPlayer, int type, Bullet.MoveWay way, float speed, float life, float size)
	{
		Bullet shot = New<Bullet>(name, prefabs);
		shot.isPlayer = isPlayer;
		shot.type = type;
		shot.way = way;
		shot.speed = speed;
		shot.destroyTime = life;
		shot.spark = isPlayer ? effect : null;
		shot.iceObj = effect;
		Box(shot.gameObject, size, true);
		return shot.gameObject;
	}

	/// <summary>
	/// Makes one child per x, each at local (x, 1, 3) and numbered by its place: Points(boss,
	/// "BulletL", -2, -1.5f) gives BulletL0 at (-2, 1, 3) and BulletL1 at (-1.5, 1, 3).
	/// </summary>
	static Transform[] Points(Transform parent, string name, params float[] xs)
	{
		Transform[] points = new Transform[xs.Length];
		for (int i = 0; i < xs.Length; i++) points[i] = New(name + i, parent, xs[i], 1, 3).transform;
		return points;
	}

	/// <summary>
	/// Kinds 0 and 1 become Weapons tanks and kind 2 the PC03 craft. All of them share the PC tag,
	/// a trigger box of 3, a motor, the move controller, a flash and a turret child. The joystick
	/// prefabs and, for kind 1, the beam must already exist, which GamePrefabs ensures by building
	/// them first.
	/// </summary>
	static Transform Tank(int kind)
	{
		GameObject tank = New("Tank" + kind, prefabs);
		tank.tag = "PC";
		Box(tank, 3, true);
		TankMovementMotor motor = tank.AddComponent<TankMovementMotor>();
		TankMoveController move = tank.AddComponent<TankMoveController>();
		move.motor = motor;
		move.joystickPrefabl = joystick;
		move.joystickbgPrefabl = joystickBg;
		// This is the same offset at which Game places the main camera, (0, 40, -30).
		move.initOffsetToPlayer = new Vector3(0, 40, -30);
		Flash(tank, 1);
		Animation anim = tank.AddComponent<Animation>();
		tank.AddComponent<AudioSource>();
		Transform turret = New("Turret", tank.transform, 0, 0.5f, 0).transform;
		if (kind < 2)
		{
			Weapons weapons = tank.AddComponent<Weapons>();
			weapons.weapons = turret;
			weapons.bulletPos = new[] { New("Muzzle", turret, 0, 0, 2).transform };
			weapons.bulletPrefab = kind;
			if (kind == 1) weapons.beam = beam;
			return tank.transform;
		}
		// The craft's turret model lies on its back: pitch 270, muzzles below it point ahead.
		turret.localRotation = Quaternion.Euler(270, 0, 0);
		PC03 craft = tank.AddComponent<PC03>();
		craft.movement = motor;
		craft.weapons = turret;
		craft.aniam = anim;
		craft.muzzle = new[] { Muzzle(turret, 3) };
		craft.bulletPos = new[] { New("Muzzle0", turret, -1, -2, 0).transform, New("Muzzle1", turret, 1, -2, 0).transform };
		// guidePos is the same array object as bulletPos, not a copy, so both name the same two
		// muzzles.
		craft.guidePos = craft.bulletPos;
		// The shield and the magnet renderer start hidden.
		craft.shield = New("Shield", tank.transform);
		craft.shield.SetActive(false);
		craft.magnetAnima = anim;
		craft.magnetRender = new[] { New<MeshRenderer>("Magnet", tank.transform) };
		craft.magnetRender[0].enabled = false;
		return tank.transform;
	}

	/// <summary>
	/// Enemies carry a solid box of 3, unlike the tanks' trigger box. Types 1 to 4 fire NPCBullet
	/// slot type-1, so type 3 fires slot 2, Bullet3; type 5 falls back to slot 0. The turret fires
	/// for 1 second, then pauses for 2.
	/// </summary>
	static GameObject Enemy(int type)
	{
		GameObject enemy = New("Enemy" + type, prefabs);
		enemy.tag = "Enemy";
		Box(enemy, 3, false);
		Flash(enemy, 1);
		NPC npc = enemy.AddComponent<NPC>();
		npc.type = type;
		// Type 4 is the tutorial's tough enemy: it comes close enough for GuideClick.
		npc.reach = type == 4 ? 2.5f : 15;
		npc.goldPrefab = gold;
		Transform turret = New("Turret", enemy.transform, 0, 0.5f, 0).transform;
		BulletFlower flower = enemy.AddComponent<BulletFlower>();
		flower.parameter = new[] { new Parameter { bulletPrefab = type < 5 ? type - 1 : 0, bulletPos = new[] { New("Muzzle", turret, 0, 0, 2).transform },
			fireTime = 1, intervalTime = 2, gunCarriage = turret } };
		return enemy;
	}

	/// <summary>
	/// The boss is a single object rather than a pooled one. It has a box of 6, a four-colour
	/// flash, two left and two right bullet points, one guide point on each side, and a muzzle on
	/// the first bullet point of each side. bloodBar and effect must exist before this runs.
	/// </summary>
	static GameObject BossPrefab()
	{
		GameObject boss = New("Boss", prefabs);
		boss.tag = "Enemy";
		Box(boss, 6, false);
		Flash(boss, 4);
		Boss script = boss.AddComponent<Boss>();
		script.mAnima = boss.AddComponent<Animation>();
		script.explosions = effect.transform;
		script.bloodBarPrefab = bloodBar;
		script.bulletPosL = Points(boss.transform, "BulletL", -2, -1.5f);
		script.bulletPosR = Points(boss.transform, "BulletR", 2, 1.5f);
		script.guidePosL = Points(boss.transform, "GuideL", -3);
		script.guidePosR = Points(boss.transform, "GuideR", 3);
		script.muzzle = new[] { Muzzle(script.bulletPosL[0], 1), Muzzle(script.bulletPosR[0], 1) };
		return boss;
	}

	/// <summary>
	/// The button sends ButtonMessage back to the guide object itself, where GuideShop sits.
	/// </summary>
	static GameObject Guide(string button)
	{
		GameObject guide = New("Guide" + button, prefabs);
		guide.AddComponent<GuideShop>();
		Button(guide, button, "ButtonMessage");
		return guide;
	}

	/// <summary>
	/// Runs at the end of Boot, after effect and the atlas exist. Within it, the tips, joystick
	/// pieces and beam come before the tanks, and the blood bar comes before the boss, since those
	/// builders read them.
	/// </summary>
	static void GamePrefabs()
	{
		gold = Tip("gold");
		bossTip = Tip("boss");
		warnTip = Tip("warn");
		bloodBar = New<UISprite>("BloodBar", prefabs).gameObject;
		joystick = New<Joystick>("Joystick", prefabs).gameObject;
		joystick.AddComponent<GUITexture>();
		joystickBg = New<GUITexture>("JoystickBG", prefabs).gameObject;
		beam = New<Line>("Beam", prefabs);
		beam.gameObject.AddComponent<MeshFilter>();
		beam.gameObject.AddComponent<MeshRenderer>().material = new Material();
		tanks = new[] { Tank(0), Tank(1), Tank(2) };
		bossPrefab = BossPrefab();

		GameObject shell = Shot("Shell", true, 0, Bullet.MoveWay.line, 60, 1, 1);
		GameObject bomb = Shot("Bomb", true, 0, Bullet.MoveWay.line, 0, 10, 3);
		GameObject blast = Shot("Blast", true, 0, Bullet.MoveWay.line, 0, 0.5f, 20);
		GameObject guided = Shot("Guided", true, 0, Bullet.MoveWay.lookAtEnemy, 30, 3, 1);
		GameObject missile = New<SkillBullet>("SkillMissile", prefabs).gameObject;
		GameObject scorch = New<TexAnima>("Scorch", prefabs).gameObject;
		scorch.AddComponent<MeshRenderer>().material = new Material();
		GameObject fragment = New<Fragment>("Fragment", prefabs).gameObject;
		// Callers address pools and buffers by position, so order matters. NPCManager takes
		// enemies from pool 0 slot i, and NPC takes death effects from pool 4. The empty pool
		// keeps Effect at index 4 and BossShot at 5. In the Player pool, slots 0 to 8 are shells,
		// followed by bomb, missile, guided and blast at 9 to 12. The Effect pool holds the
		// fragment twice because NPC picks slot 1 or 2 at random.
		pools = new[] {
			Pool("NPC", Enemy(1), 2, Enemy(2), 2, Enemy(3), 2, Enemy(4), 2, Enemy(5), 2),
			Pool("Player", shell, 20, shell, 0, shell, 40, shell, 0, shell, 0, shell, 0, shell, 0, shell, 0, shell, 0, bomb, 12, missile, 5, guided, 10, blast, 5),
			Pool("NPCBullet", Shot("Bullet1", false, 1, Bullet.MoveWay.line, 20, 3, 1), 8, Shot("Bullet2", false, 2, Bullet.MoveWay.line, 20, 3, 1), 8,
				Shot("Bullet3", false, 3, Bullet.MoveWay.line, 20, 3, 1), 8, Shot("Bullet4", false, 4, Bullet.MoveWay.lookAtPlayer, 15, 3, 1), 8),
			Pool("Unused"),
			Pool("Effect", scorch, 3, fragment, 3, fragment, 3),
			Pool("BossShot", Shot("BossBullet", false, 5, Bullet.MoveWay.line, 30, 2, 1), 10,
				Shot("BossMissile1", false, 5, Bullet.MoveWay.lookAtPlayer, 20, 4, 1), 4, Shot("BossMissile2", false, 5, Bullet.MoveWay.lookAtPlayer, 20, 4, 1), 4),
		};
		// Indexed by NPCManager.guideState. Slots 0, 1, 2, 5, 7 and 9 hold guides and the rest
		// stay null, so on those other steps NPCManager opens nothing. Its length check skips
		// steps of 10 or more.
		guides = new GameObject[10];
		guides[0] = New<GuideClick>("GuideClick", prefabs).gameObject;
		// The hand is a child of the click guide.
		guides[0].GetComponent<GuideClick>().obj = New("Hand", guides[0].transform);
		guides[1] = Guide("Shop");
		guides[2] = Guide("Bomb");
		guides[5] = Guide("Skill");
		guides[7] = Guide("CoinMagnet");
		guides[9] = Guide("God");
	}

	// Scene 1: camera, ground, pools, the player's manager and the level's director.
	public static void Game()
	{
		// Matches the tanks' initOffsetToPlayer of 40 up and 30 back, pitched down 50 degrees
		// toward the ground.
		GameObject cam = New("Main Camera", null, 0, 40, -30);
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(50, 0, 0);
		Camera camera = cam.AddComponent<Camera>();
		CameraShake shake = cam.AddComponent<CameraShake>();
		shake.thisCamera = camera;
		// Shake starts disabled; PlayerManager receives it through player.shake.
		shake.enabled = false;

		GameObject ground = New("Ground", null);
		ground.AddComponent<MeshRenderer>().material = new Material();
		MySprite groundSprite = ground.AddComponent<MySprite>();
		groundSprite.atlas = atlas;
		groundSprite.spriteName = "ground";

		// A new ObjectBuffer is made each time scene 1 loads, but it always gets the same pools
		// array built once in Boot.
		New<ObjectBuffer>("ObjectBuffer", null).buffer = pools;

		PlayerManager player = New<PlayerManager>("PlayerManager", null);
		player.shake = shake;
		player.playerPrefab = tanks;
		player.playerExplo = effect;

		NPCManager npc = New<NPCManager>("NPCManager", null);
		npc.spawnPos = new Transform[5];
		// Spawn i receives pool 0 slot i, which is enemy type i+1. Spawn0 at (-20, 0.5, 30) holds
		// type 1, and Spawn4 at (35, 0.5, 15) holds type 5.
		float[] xs = { -20, 20, 0, -35, 35 }, zs = { 30, 30, 45, 15, 15 };
		for (int i = 0; i < 5; i++) npc.spawnPos[i] = New("Spawn" + i, npc.transform, xs[i], 0.5f, zs[i]).transform;
		// Used only on boss levels, whose level number is a multiple of 5.
		npc.bossPos = New("BossSpawn", npc.transform, 0, 0.5f, 60).transform;
		npc.bossPrefab = bossPrefab;
		npc.bossTip = bossTip;
		npc.warnTip = warnTip;
		npc.guidePrefab = guides;
	}
}
