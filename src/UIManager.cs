/*
 * Holds the game's shared state in statics, opens menu panels, plays music and tips, and saves
 * progress to PlayerPrefs. Awake registers this instance in UIManagerScript, keeps it across scene
 * loads and loads the saved data before Start opens the main menu, so static helpers that go
 * through UIManagerScript need Awake to have run. SaveData and LoadData use the same keys, and
 * most loads fall back to the field's current value, so a first run keeps the initializers. The
 * prop timers run down in Update only while gameState is run.
 */
using UnityEngine;

/// <summary>
/// UI root of the boot scene: opens the menus, plays the music, shows tips and keeps the saved
/// progress in its statics.
/// </summary>
public class UIManager : MonoBehaviour {

	public enum GameState { run, Pause, GameOver };
	public enum MenuName { Day, setting, Help, MainMenu, SelectLevel, Loading, Game, Pause, Shop, Win, GameOver,
		Reward, NoOpen, Resurrection, KeyTip, KeyUpgrade, Pay, DayProps };

	static public UIManager UIManagerScript;
	static public GameState gameState = GameState.run;
	static public GameObject SpecialEffect;//特效父节点
	static public GameObject[] Joystick = new GameObject[2];

	static public float SoundVolume = 1;
	static public string currentLang = "Chinese";
	static public int gameQuality = 0;
	static public int gameModeVal = 0;//0普通 1困难
	static public int openLevel = 11;
	static public int UnlockAllLevels = 0;
	static public int PreState;
	static public bool isClickButton;

	static public int[] tank = {1, 0, 0};
	static public int[] oneLevelStarNum = new int[50];
	static public int[] getReward = new int[50];
	static public int preDay;
	static public int dayLogIndex;
	static public int[] firstDayLogIn = new int[2];

	static public int GodNum, SkillNum, BombNum, CoinMagnetNum, DoubleGoldNum;
	//道具剩余时间，1为满
	static public float shieldProp, firePowerProp, magnetProp, speedProp;
	static public float StopMove = 1;
	static public bool currentLevelInvincible, bossInvincible, selectPlayerTarget, useSkill;

	/// <summary>
	/// Indexed by MenuName cast to int; its 18 slots match the enum's 18 names, so a new menu name
	/// needs a new slot here.
	/// </summary>
	public UIMenu[] currentMenu = new UIMenu[18];
	public Camera uiCamera;
	public AudioClip[] backSound;
	public GameObject tipPrefab;
	public GameObject effectParent;

	void Awake () {
		UIManagerScript = this;
		SpecialEffect = effectParent;
		// Keeps this root, its menus and the instance behind UIManagerScript alive across scene
		// loads.
		DontDestroyOnLoad(gameObject);
		LoadData();
	}

	void Start () {
		UpdateMenu((int)MenuName.MainMenu);
	}

	void Update () {
		if(gameState != GameState.run)
			return;
		// Each prop lasts ten seconds from full.
		shieldProp = Mathf.Max(0, shieldProp - Time.deltaTime * 0.1f);
		firePowerProp = Mathf.Max(0, firePowerProp - Time.deltaTime * 0.1f);
		magnetProp = Mathf.Max(0, magnetProp - Time.deltaTime * 0.1f);
		speedProp = Mathf.Max(0, speedProp - Time.deltaTime * 0.1f);
	}

	/// <summary>
	/// Each call instantiates a fresh copy of the panel and keeps only the newest in menu; Shop's
	/// Return checks that field for null before reopening a menu.
	/// </summary>
	public void UpdateMenu(int i)
	{
		currentMenu[i].menu = (Transform)Instantiate(currentMenu[i].MenuPanel);
		currentMenu[i].menu.parent = transform;
		currentMenu[i].menu.localPosition = Vector3.zero;
		currentMenu[i].menu.localScale = Vector3.one;
	}

	public void PlayBackSound(int i, bool loop)
	{
		audio.clip = backSound[i];
		audio.loop = loop;
		audio.volume = SoundVolume;
		audio.Play();
	}

	public void SoundChange()
	{
		audio.volume = SoundVolume;
	}

	static public void PlayMusic(AudioClip clip)
	{
		// Static, but it goes through UIManagerScript, so it needs Awake to have run first.
		UIManagerScript.audio.PlayOneShot(clip, SoundVolume);
	}

	/// <summary>
	/// The tip is a "warn" SpecialEffect, so it removes itself after two seconds.
	/// </summary>
	public void RewardTip(string text)
	{
		GameObject tip = (GameObject)Instantiate(tipPrefab);
		tip.transform.parent = SpecialEffect.transform;
		tip.transform.localScale = Vector3.one;
		tip.GetComponentInChildren<UILabel>().text = text;
	}

	public void QuitGame()
	{
		// Quits only when SDK.QuiteGame returns true.
		if(SDK.QuiteGame())
			Application.Quit();
	}

	static void SaveArray(string key, int[] values)
	{
		// Writes one key per element: the key followed by the index, so the fifty stars go to
		// Star0 through Star49.
		for(int i = 0; i < values.Length; i++)
			PlayerPrefs.SetInt(key + i, values[i]);
	}

	static void LoadArray(string key, int[] values)
	{
		// A key that was never saved leaves the element unchanged, so the array's initial values
		// act as defaults.
		for(int i = 0; i < values.Length; i++)
			values[i] = PlayerPrefs.GetInt(key + i, values[i]);
	}

	static public void SaveData()
	{
		PlayerPrefs.SetInt("Gold", PlayerManager.playerGoldNum);
		PlayerPrefs.SetInt("GodNum", GodNum);
		PlayerPrefs.SetInt("SkillNum", SkillNum);
		PlayerPrefs.SetInt("BombNum", BombNum);
		PlayerPrefs.SetInt("CoinMagnetNum", CoinMagnetNum);
		PlayerPrefs.SetInt("DoubleGoldNum", DoubleGoldNum);
		SaveArray("Tank", tank);
		for(int i = 0; i < PlayerManager.playerAttribute.Length; i++)
		{
			PlayerAttribute att = PlayerManager.playerAttribute[i];
			// Five levels per tank, in the order the Shop shows them; for example, tank 1's move
			// speed level is saved under Level1_2.
			SaveArray("Level" + i + "_", new int[]{att.weaponsLevel, att.ArmorLevel, att.moveSpeedLevel, att.attackSpeedLevel, att.turretSpeedLevel});
		}
		SaveArray("Star", oneLevelStarNum);
		SaveArray("Reward", getReward);
		SaveArray("FirstDayLogIn", firstDayLogIn);
		SaveArray("Guide", NPCManager.guide);
		PlayerPrefs.SetInt("PreDay", preDay);
		PlayerPrefs.SetInt("DayLogIndex", dayLogIndex);
		PlayerPrefs.SetFloat("Sound", SoundVolume);
		PlayerPrefs.SetInt("Quality", gameQuality);
		PlayerPrefs.SetString("Lang", currentLang);
		PlayerPrefs.SetInt("UnlockAllLevels", UnlockAllLevels);
		// Setting calls SaveData after every change, so each toggle is written out here.
		PlayerPrefs.Save();
	}

	static public void LoadData()
	{
		PlayerManager.playerGoldNum = PlayerPrefs.GetInt("Gold", PlayerManager.playerGoldNum);
		GodNum = PlayerPrefs.GetInt("GodNum", GodNum);
		SkillNum = PlayerPrefs.GetInt("SkillNum", SkillNum);
		BombNum = PlayerPrefs.GetInt("BombNum", BombNum);
		CoinMagnetNum = PlayerPrefs.GetInt("CoinMagnetNum", CoinMagnetNum);
		DoubleGoldNum = PlayerPrefs.GetInt("DoubleGoldNum", DoubleGoldNum);
		LoadArray("Tank", tank);
		// playerAttribute must already be sized, because its length sets how many tanks are
		// loaded.
		for(int i = 0; i < PlayerManager.playerAttribute.Length; i++)
		{
			// Unlike the other fields, a missing level loads as 0. Each tank also gets a new
			// PlayerAttribute, so its other fields come from that constructor and not from the
			// previous object.
			int[] levels = new int[5];
			LoadArray("Level" + i + "_", levels);
			PlayerAttribute att = PlayerManager.playerAttribute[i] = new PlayerAttribute();
			att.weaponsLevel = levels[0]; att.ArmorLevel = levels[1]; att.moveSpeedLevel = levels[2];
			att.attackSpeedLevel = levels[3]; att.turretSpeedLevel = levels[4];
		}
		LoadArray("Star", oneLevelStarNum);
		LoadArray("Reward", getReward);
		LoadArray("FirstDayLogIn", firstDayLogIn);
		LoadArray("Guide", NPCManager.guide);
		preDay = PlayerPrefs.GetInt("PreDay", preDay);
		dayLogIndex = PlayerPrefs.GetInt("DayLogIndex", dayLogIndex);
		SoundVolume = PlayerPrefs.GetFloat("Sound", SoundVolume);
		gameQuality = PlayerPrefs.GetInt("Quality", gameQuality);
		currentLang = PlayerPrefs.GetString("Lang", currentLang);
		UnlockAllLevels = PlayerPrefs.GetInt("UnlockAllLevels", UnlockAllLevels);
	}
}
