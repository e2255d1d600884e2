using UnityEngine;
using System.Collections;

/// <summary>
/// Turret of tanks 0 and 1: aims at the player's target and fires every attackSpeed seconds,
/// bullets from pool 1 or, where the tank has a beam, a Line that hurts the target when it arrives.
/// </summary>
public class Weapons : MonoBehaviour {
	public Transform weapons;//炮塔
	public Transform[] bulletPos;
	public int bulletPrefab;//对象池1的子弹编号
	public Line beam;//激光预设，有则不发子弹
	[HideInInspector]
	public MaterialFlash _flash;

	private Transform _thisTransform;
	private float fireTime;

	void Awake () {
		_thisTransform = transform;
		_flash = GetComponent<MaterialFlash>();
	}

	void Update () {
		if(UIManager.gameState != UIManager.GameState.run || PlayerManager.playerTarget == null)
			return;
		PlayerAttribute att = PlayerManager.playerAttribute[PlayerManager.currentTank];
		Quaternion turretRotate = Quaternion.LookRotation(PlayerManager.playerTarget.position - weapons.position);
		float turnSpeed = UIManager.speedProp > 0 ? att.turretSpeed[10] : att.turretSpeed[att.turretSpeedLevel];
		weapons.rotation = Quaternion.Slerp(weapons.rotation, Quaternion.Euler(0, turretRotate.eulerAngles.y, 0), Time.deltaTime * turnSpeed);

		if(Time.time < fireTime)
			return;
		fireTime = Time.time + att.attackSpeed[att.attackSpeedLevel];
		for(int i = 0; i < bulletPos.Length; i++)
		{
			if(beam != null)
			{
				Line line = (Line)Instantiate(beam);
				line.point = new Transform[]{bulletPos[i], PlayerManager.playerTarget};
				StartCoroutine(BeamHit(line, PlayerManager.playerTarget));
			}
			else
			{
				ObjectBuffer.InstantiateObject(1, bulletPrefab, bulletPos[i].position, Quaternion.Euler(0, bulletPos[i].rotation.eulerAngles.y, 0));
			}
		}
	}

	/// <summary>
	/// The beam hurts once, when it reaches the target, as much as a player bullet would.
	/// </summary>
	IEnumerator BeamHit(Line line, Transform target)
	{
		while(line != null && !line.moveOver)
			yield return null;
		if(line == null || !target.gameObject.activeSelf || UIManager.bossInvincible)
			yield break;
		PlayerAttribute att = PlayerManager.playerAttribute[PlayerManager.currentTank];
		float damage = UIManager.firePowerProp > 0 ? att.weaponsPercentage[10] : att.weaponsPercentage[att.weaponsLevel];
		target.gameObject.SendMessage("ApplyPlayDamage", damage, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Missile strike as PC03's: NPC bullets are destroyed from 1 s to 2 s after it.
	/// </summary>
	public void Skill()
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint(_thisTransform.position);
		if(screenPos.x > Screen.width/2-50 && screenPos.x < Screen.width/2+50 && screenPos.y > Screen.height/2-50 && screenPos.y < Screen.height/2+50)
		{
			ObjectBuffer.InstantiateObject(1, 10, _thisTransform.position + new Vector3(0,50,10), Quaternion.identity);
		}
		else
		{
			Vector3 posMonster = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, 56));
			ObjectBuffer.InstantiateObject(1, 10, posMonster + new Vector3(0,50,0), Quaternion.identity);
		}
		Invoke("DestroySkill", 2);
		Invoke("StartSkill", 1);
	}

	private void StartSkill()
	{
		NPCManager.destroyNPCBullet = true;
	}

	private void DestroySkill()
	{
		NPCManager.destroyNPCBullet = false;
	}

	/// <summary>
	/// Twelve bombs on a ring of radius 20, as PC03's.
	/// </summary>
	public void PutBomb()
	{
		Vector3 pos = _thisTransform.position;
		for(int i = 0; i < 12; i++)
		{
			Vector3 offset = new Vector3(Mathf.Cos((Mathf.PI / 6) * i) * 20, 0, Mathf.Sin((Mathf.PI / 6) * i) * 20);
			ObjectBuffer.InstantiateObject(1, 9, offset + pos, Quaternion.identity);
		}
	}
}
