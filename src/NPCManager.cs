using UnityEngine;

/// <summary>
/// Runs a level of the game scene: spawns the enemies and the boss, picks the player's target,
/// opens the tutorial's guides on the first game and the win screen when all are gone.
/// </summary>
public class NPCManager : MonoBehaviour {

	static public int currentWaveNum = 1;//当前关卡
	static public int WaveTime;//本关用时（秒）
	static public bool destroyNPCBullet;
	static public bool isBossLevel;//boss关
	/// <summary>
	/// 0-5 the tutorial's steps, the last one "tutorial done".
	/// </summary>
	static public int[] guide = new int[7];
	static public int guideState;
	static public NPC[] SceneNpc = new NPC[25];
	static public GameObject BossObj;

	public Transform[] spawnPos;//敌人出生点，按序取对象池0的敌人
	public Transform bossPos;
	public GameObject bossPrefab;
	public GameObject bossTip;
	public GameObject warnTip;
	public GameObject[] guidePrefab;//按guideState打开的引导

	private float time;
	private int openGuide = -1;
	private bool win;
	private GameObject _bossTip;

	void Start () {
		UIManager.gameState = UIManager.GameState.run;
		WaveTime = 0;
		destroyNPCBullet = false;
		UIManager.currentLevelInvincible = false;
		UIManager.selectPlayerTarget = false;
		PlayerManager.playerTarget = null;
		PlayerManager.playerScoreNum = 0;
		isBossLevel = currentWaveNum % 5 == 0;

		SceneNpc = new NPC[25];
		for(int i = 0; i < spawnPos.Length; i++)
		{
			SceneNpc[i + 1] = ObjectBuffer.InstantiateObject(0, i, spawnPos[i].position, spawnPos[i].rotation).GetComponent<NPC>();
		}
		BossObj = null;
		if(isBossLevel)
		{
			BossObj = (GameObject)Instantiate(bossPrefab, bossPos.position, bossPos.rotation);
			_bossTip = ShowTip(bossTip);
			ShowTip(warnTip);
		}
	}

	GameObject ShowTip(GameObject prefab)
	{
		GameObject tip = (GameObject)Instantiate(prefab);
		tip.transform.parent = UIManager.SpecialEffect.transform;
		tip.transform.localScale = Vector3.one;
		return tip;
	}

	void OnDestroy () {
		if(_bossTip != null)
			Destroy(_bossTip);
	}

	void Update () {
		if(UIManager.gameState != UIManager.GameState.run)
			return;
		time += Time.deltaTime;
		WaveTime = (int)time;
		if(PlayerManager.playerTransform == null)
			return;

		// A target the player selected stays until it is gone.
		if(!UIManager.selectPlayerTarget || PlayerManager.playerTarget == null || !PlayerManager.playerTarget.gameObject.activeSelf)
		{
			UIManager.selectPlayerTarget = false;
			PlayerManager.playerTarget = NearestTarget();
		}

		if(currentWaveNum == 1 && guide[guide.Length - 1] == 0 && guideState != openGuide && guideState < guidePrefab.Length)
		{
			openGuide = guideState;
			if(guidePrefab[guideState] != null)
			{
				Transform obj = ((GameObject)Instantiate(guidePrefab[guideState])).transform;
				obj.parent = UIManager.UIManagerScript.transform;
				obj.localScale = Vector3.one;
			}
		}

		if(!win && NearestTarget(true) == null)
		{
			win = true;
			float hp = PlayerManager.playerHP / PlayerManager.playerMaxHP;
			int star = hp >= 0.7f ? 3 : (hp >= 0.4f ? 2 : 1);
			if(UIManager.oneLevelStarNum[currentWaveNum - 1] < star)
				UIManager.oneLevelStarNum[currentWaveNum - 1] = star;
			if(currentWaveNum == 1)
				guide[guide.Length - 1] = 1;
			UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Win);
		}
	}

	/// <summary>
	/// The nearest living enemy in screen, or the boss; with anywhere, any living one.
	/// </summary>
	Transform NearestTarget(bool anywhere = false)
	{
		Transform target = null;
		float best = float.MaxValue;
		for(int i = 1; i < SceneNpc.Length; i++)
		{
			if(SceneNpc[i] != null && SceneNpc[i].gameObject.activeSelf && (SceneNpc[i].inScreen || anywhere))
			{
				float d = Vector3.Distance(SceneNpc[i].transform.position, PlayerManager.playerTransform.position);
				if(d < best)
				{
					best = d;
					target = SceneNpc[i].transform;
				}
			}
		}
		if(target == null && BossObj != null && BossObj.activeSelf)
			target = BossObj.transform;
		return target;
	}
}
