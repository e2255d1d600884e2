/*
 * Moves a projectile each frame by straight flight, by turning toward the player or by turning
 * toward a heading locked once on the player's target. It self-destructs after its lifetime or
 * outside a fixed play area. On a trigger hit, player bullets send ApplyPlayDamage to enemies, and
 * enemy bullets compute damage from per-wave tables minus armor and pass it to
 * PlayerManager.ApplyNPCDamage. Enemy bullets also vanish whenever NPCManager.destroyNPCBullet is
 * set.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	
	/// <summary>
	/// Picks the side: true reacts only to "Enemy" tags, false only to "PC".
	/// </summary>
	public bool isPlayer;
	public AudioClip hitTheEnemy;
	
	public GameObject selfDestruction;//子弹自毁
	public GameObject spark;//火花
	
	public enum MoveWay {line,lookAtPlayer,lookAtEnemy};//直线，看着player，看着敌人
	
	/// <summary>
	/// Selects the damage table for enemy bullets, 1 to 5; any other value leaves the damage from
	/// the previous hit, clamped to at least 1.
	/// </summary>
	public int type;
	private Transform _thisTransform;
	/// <summary>
	/// Absolute Time.time deadline, reset in OnEnable from destroyTime.
	/// </summary>
	private float _destroyTime;//自毁时间
	
	public MoveWay way;
	public float speed=20;
	public float destroyTime=0.5f;
	
	private float _currentDamage;
	
	void Start () {
		_thisTransform=transform;	
	}
	
	/// <summary>
	/// Runs on every enable, so a reused bullet gets a new lifetime and a new target lock.
	/// </summary>
	void OnEnable () {
		getTarget=false;
		_destroyTime=Time.time+destroyTime;
	}
	/// <summary>
	/// lookAtEnemy reads the target direction only once, on the first frame a target exists, and
	/// never tracks it after that.
	/// </summary>
	bool getTarget=false;
	Quaternion rotate;
	public GameObject iceObj;
	/// <summary>
	/// Held across hits, so this bullet makes at most one ice object while that object exists.
	/// </summary>
	GameObject ice;
	void Update () {
		
		// There is no return here, so the rest of Update still runs this frame after the bullet
		// goes back to the buffer.
		if(isPlayer==false && NPCManager.destroyNPCBullet)
        {
            if (selfDestruction != null)
            {
                Instantiate(selfDestruction, _thisTransform.position, _thisTransform.rotation);
            }
            ObjectBuffer.DestroyBufferObject(gameObject);
        }
		// Bullets keep moving both while running and at GameOver; every other state freezes them.
		if(UIManager.gameState!=UIManager.GameState.run)
			if(UIManager.gameState!=UIManager.GameState.GameOver)
				return;
		
		switch(way){
			case MoveWay.line:
				_thisTransform.Translate(Vector3.forward*speed*Time.deltaTime);
			break;
			
			// Turns in yaw only, at rate 2 toward the player; with no player it keeps flying
			// straight.
			case MoveWay.lookAtPlayer:
				if(PlayerManager.playerTransform!=null){
					Quaternion rot=Quaternion.LookRotation(PlayerManager.playerTransform.position-_thisTransform.position);//获取player方向，飞机朝被该方向移动
	                _thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0, rot.eulerAngles.y, 0), Time.deltaTime * 2);
				}
				_thisTransform.Translate(Vector3.forward*speed*Time.deltaTime);
			break;
			
			case MoveWay.lookAtEnemy:
				if(PlayerManager.playerTarget!=null && !getTarget){
					getTarget=true;
					rotate=Quaternion.LookRotation(PlayerManager.playerTarget.position-_thisTransform.position);//获取player方向，飞机朝被该方向移动
				}
				_thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0, rotate.eulerAngles.y, 0), Time.deltaTime * 2);
				_thisTransform.Translate(Vector3.forward*speed*Time.deltaTime);
			break;		
		}
		
		//超出自毁时间，或移动到边界位置 子弹自毁
		Vector3 bullet=_thisTransform.position;
		// Play area is x from -130 to 130 and z from -100 to 90; past it, or past the lifetime,
		// the bullet leaves a self-destruct effect.
		if(Time.time>_destroyTime || bullet.x>130 || bullet.x<-130 || bullet.z>90 || bullet.z<-100){
			if(selfDestruction!=null){
				Instantiate(selfDestruction,_thisTransform.position,_thisTransform.rotation);
			}
			ObjectBuffer.DestroyBufferObject(gameObject);
		}
		
	}
	

	void OnTriggerEnter(Collider other){
		if(isPlayer){
			// Damage comes from weaponsPercentage index 10 while the fire-power prop is active,
			// otherwise from the tank's weapon level; while the boss is invincible nothing is
			// sent, but the bullet is still removed.
			if(other.tag=="Enemy"){
				UIManager.PlayMusic(hitTheEnemy);
				if(spark!=null){
					Instantiate(spark,_thisTransform.position,_thisTransform.rotation);
				}
				
				//与敌人碰撞
				if(UIManager.firePowerProp>0)//帮助道具伤害
					_currentDamage=PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsPercentage[10];
				else
					_currentDamage=PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel];
				// Damage is sent by message so targets without ApplyPlayDamage are ignored.
				if(UIManager.bossInvincible==false)
					other.gameObject.SendMessage("ApplyPlayDamage",_currentDamage,SendMessageOptions.DontRequireReceiver);
				
				ObjectBuffer.DestroyBufferObject(gameObject);
			}
		}else{
			if(other.tag=="PC"){
				//子弹碰撞到player
				ObjectBuffer.DestroyBufferObject(gameObject);							
				
				if(spark!=null){
					Instantiate(spark,_thisTransform.position,_thisTransform.rotation);
				}
				
				// Damage is the wave table value minus armor; boss levels double it, and waves up
				// to 10 then take 0.7. Wave 4 with 50 and armor 20 gives (100 - 20) * 0.7 = 56 on
				// a boss level, or 30 otherwise. Types 1 to 4 index wave-1, type 5 wave/5.
				switch(type){
					case 1:
					if (NPCManager.isBossLevel)
					{
						_currentDamage=NPCAttribute.NpcDamage01[NPCManager.currentWaveNum-1]*2-PlayerManager.playerAttribute[PlayerManager.currentTank].armorPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel];
						if (NPCManager.currentWaveNum <= 10)
							_currentDamage *= 0.7f;
					}
					else {
						_currentDamage=NPCAttribute.NpcDamage01[NPCManager.currentWaveNum-1]-PlayerManager.playerAttribute[PlayerManager.currentTank].armorPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel];
					}
						
					break;
					
					case 2:
					if (NPCManager.isBossLevel)
					{
						_currentDamage=NPCAttribute.NpcDamage02[NPCManager.currentWaveNum-1]*2-PlayerManager.playerAttribute[PlayerManager.currentTank].armorPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel];
						if (NPCManager.currentWaveNum <= 10)
							_currentDamage *= 0.7f;
					}
					else {
						_currentDamage=NPCAttribute.NpcDamage02[NPCManager.currentWaveNum-1]-PlayerManager.playerAttribute[PlayerManager.currentTank].armorPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel];
					}                        
					break;
					
					case 3:
                    if (NPCManager.isBossLevel)
					{
						_currentDamage = NPCAttribute.NpcDamage03[NPCManager.currentWaveNum - 1] * 2 - PlayerManager.playerAttribute[PlayerManager.currentTank].armorPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel];
						if (NPCManager.currentWaveNum <= 10)
							_currentDamage *= 0.7f;
					}
					else {
						_currentDamage = NPCAttribute.NpcDamage03[NPCManager.currentWaveNum - 1] - PlayerManager.playerAttribute[PlayerManager.currentTank].armorPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel];
					}
					// A 20% chance per hit freezes movement through StopMove and spawns the ice
					// object.
					if (ice == null && Random.value < 0.2f) {
						UIManager.StopMove = 0;
						ice = Instantiate(iceObj) as GameObject;
					}
						
					break;
					
					case 4:
					if (NPCManager.isBossLevel)
					{
						_currentDamage=NPCAttribute.NpcDamage04[NPCManager.currentWaveNum-1]*2-PlayerManager.playerAttribute[PlayerManager.currentTank].armorPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel];
						if (NPCManager.currentWaveNum <= 10)
							_currentDamage *= 0.7f;
					}
					else {
						_currentDamage=NPCAttribute.NpcDamage04[NPCManager.currentWaveNum-1]-PlayerManager.playerAttribute[PlayerManager.currentTank].armorPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel];
					}
						
					break;
					
					case 5:
					if (NPCManager.isBossLevel)
					{
						_currentDamage=NPCAttribute.BossDamage01[NPCManager.currentWaveNum/5]*2-PlayerManager.playerAttribute[PlayerManager.currentTank].armorPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel];
						if (NPCManager.currentWaveNum <= 10)
							_currentDamage *= 0.7f;
					}
					else {
						_currentDamage=NPCAttribute.BossDamage01[NPCManager.currentWaveNum/5]-PlayerManager.playerAttribute[PlayerManager.currentTank].armorPercentage[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel];
					}
						
					break;
					
					default:
					break;
				}
				// Armor that matches or exceeds the damage still lets 1 point through.
				if(_currentDamage<=0)
					_currentDamage=1;
				PlayerManager.ApplyNPCDamage(_currentDamage);
				
			}
		}
	}
}
