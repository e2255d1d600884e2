using UnityEngine;

/// <summary>
/// Enemy of the game scene, pooled in pool 0: drives toward the player until within reach, fires
/// through its BulletFlower turret and dies to the player's fire.
/// </summary>
public class NPC : MonoBehaviour {
	public int type = 1;//1-5 对应 NpcBlood01..05
	public float reach = 15;//离player多近停下
	public float speed = 6;
	public int score = 10;
	public int gold = 10;
	public GameObject goldPrefab;//金币特效
	[HideInInspector]
	public bool inScreen;

	static float[][] blood = {NPCAttribute.NpcBlood01, NPCAttribute.NpcBlood02, NPCAttribute.NpcBlood03, NPCAttribute.NpcBlood04, NPCAttribute.NpcBlood05};
	private float _currentHealth;
	private Transform _thisTransform;
	private MaterialFlash _flash;

	void Awake () {
		_thisTransform = transform;
		_flash = GetComponent<MaterialFlash>();
	}

	void OnEnable () {
		// Hard mode gives enemies half again as much health, as it does the boss.
		_currentHealth = blood[type - 1][NPCManager.currentWaveNum - 1];
		if(UIManager.gameModeVal == 1)
			_currentHealth *= 1.5f;
	}

	void Update () {
		Vector3 screenPos = Camera.main.WorldToScreenPoint(_thisTransform.position);
		inScreen = screenPos.z > 0 && screenPos.x >= 0 && screenPos.x <= Screen.width && screenPos.y >= 0 && screenPos.y <= Screen.height;
		if(UIManager.gameState != UIManager.GameState.run || PlayerManager.playerTransform == null)
			return;
		Vector3 dir = PlayerManager.playerTransform.position - _thisTransform.position;
		dir.y = 0;
		if(dir.magnitude > reach)
		{
			_thisTransform.rotation = Quaternion.LookRotation(dir);
			_thisTransform.Translate(Vector3.forward * speed * Time.deltaTime);
		}
	}

	void ApplyPlayDamage(float damage)
	{
		_currentHealth -= damage;
		_flash.Flash();
		if(_currentHealth <= 0)
		{
			ObjectBuffer.DestroyBufferObject(gameObject);
			if(UIManager.gameQuality == 0)
			{
				ObjectBuffer.InstantiateObject(4, 0, _thisTransform.position, Quaternion.Euler(-90, 0, 0));
				ObjectBuffer.InstantiateObject(4, Random.Range(1, 3), _thisTransform.position, Quaternion.Euler(-90, 0, 0));
			}
			// Hard mode pays double gold.
			int goldNum = gold * (UIManager.gameModeVal + 1);
			PlayerManager.AddScore(score);
			PlayerManager.AddGold(goldNum);
			SpecialEffect effect = ((GameObject)Instantiate(goldPrefab)).GetComponent<SpecialEffect>();
			effect.transform.parent = UIManager.SpecialEffect.transform;
			effect.createPos = _thisTransform.position;
			effect.goldNum = goldNum;
			Destroy(effect.gameObject, 1);
		}
	}

	//点击选为目标
	void OnClick()
	{
		PlayerManager.playerTarget = _thisTransform;
		UIManager.selectPlayerTarget = true;
	}
}
