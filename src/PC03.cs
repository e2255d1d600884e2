/*
 * Drives the current player tank each frame while the game state is run: it picks the walk or fly
 * animation from movement, turns the weapon mount toward the current target, and fires. Firing
 * runs as two coroutine cycles, a spread volley and a guide shot. Each is gated by a bool flag
 * that is cleared when a cycle starts and set again when it ends. Shield and magnet visuals follow
 * UIManager counters every frame. Skill and PutBomb are public triggers that spawn pooled objects
 * around the tank or the screen centre. Outside the run state, only the looping fire audio is
 * paused.
 */
using UnityEngine;
using System.Collections;

public class PC03 : MonoBehaviour {
	public TankMovementMotor movement;

	public Transform weapons; //weapon
	
	public AudioClip bulletClip;

	private Transform _thisTransform;
	public MaterialFlash _flash;
	public Animation aniam;
	
	private bool fly = false;
	void Start () {

        _thisTransform = this.transform;
		_flash = _thisTransform.GetComponent<MaterialFlash>();
        // Higher layers take precedence in the legacy Animation system, so shoot (3) overrides fly
        // (2), which overrides walk (1); at full weight in Blend mode, shoot replaces the lower
        // layers while it plays.
        aniam["walk"].layer = 1;
		aniam["fly"].layer = 2;
		aniam["shoot"].layer =3;
		aniam["shoot"].weight = 1.0f;
		aniam["shoot"].blendMode = AnimationBlendMode.Blend;
		// Runs one frame of behaviour immediately so animation and aim are set on the first frame.
		Update();
	}
	
	/// <summary>
	/// Gate for the volley coroutine: true means Shoot may start a new Shoot1 cycle.
	/// </summary>
	bool startShoot = true;
    public MuzzleFlashAnimate[] muzzle;
    public Transform[] bulletPos;
    public Transform[] guidePos;
	/// <summary>
	/// Re-arms both firing cycles; coroutines stop when the object is deactivated, so a flag
	/// cleared mid-cycle would otherwise never be set again.
	/// </summary>
	void OnEnable(){
		startShoot = true;
		shootGuide = true;
	}
	
	void Update () {
		if(UIManager.gameState == UIManager.GameState.run){
			PlayAnima();
			AutoOrientation();
			Shoot();
			Shield();
			GoldAdsorb();
		}else{
			// Paused audio is not playing, so Shoot calls Play again once the game is running.
			if(audio.isPlaying){
				audio.Pause();
			}
		}
	}
	
	private void PlayAnima(){
		// Move speed levels up to 11 use the walk clip; higher levels switch to the fly clip.
		if(PlayerManager.playerAttribute[PlayerManager.currentTank].moveSpeedLevel <= 11){
			if(movement.facingDirection != Vector3.zero){
				if(!aniam.IsPlaying("walk")){
					// Additive lets the shoot clip layer on top of walking instead of replacing
					// it; standing still returns it to Blend.
					aniam["shoot"].blendMode = AnimationBlendMode.Additive;
					aniam.Play("walk");
				}
			}else{
				aniam["shoot"].blendMode = AnimationBlendMode.Blend;
			}
			
		}else{
			if(movement.facingDirection != Vector3.zero){
				// fly records whether the forward fly clip has been started, so the clip is played
				// once per change of state rather than every frame.
				if(!fly){
					fly = true;
					aniam["fly"].speed = 1;
					aniam.Play("fly");
				}
			}else{
				if(fly){
                    aniam["shoot"].blendMode = AnimationBlendMode.Blend;
					fly = false;
					// Speed -1 plays the fly clip backwards when movement stops.
					aniam["fly"].speed = -1;
					aniam.Play("fly");
				}
			}
		}
	}
	
	private void AutoOrientation(){
		if(PlayerManager.playerTarget != null){
			// Only the yaw of this look rotation is used; pitch is fixed at 270 and roll at 0 in
			// the target rotation below.
			Quaternion turretRotate =
				Quaternion.LookRotation(PlayerManager.playerTarget.position - weapons.position);
			// While a speed prop is active, the turret turns at the rate stored at index 10
			// regardless of level; otherwise turretSpeedLevel indexes turretSpeed, so it must stay
			// within the array's bounds.
			if(UIManager.speedProp > 0){
				weapons.rotation = Quaternion.Slerp(weapons.rotation,
				                                                 Quaternion.Euler(270,turretRotate.eulerAngles.y,0),
				                                                 Time.deltaTime * PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeed[10]);
			}else{
				weapons.rotation = Quaternion.Slerp(weapons.rotation, 
				                                                 Quaternion.Euler(270,turretRotate.eulerAngles.y,0),
				                                                 Time.deltaTime * PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeed[PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeedLevel]);
			}
        }
	}
	
	bool shootGuide;
	private void Shoot () {
		// With no target there is no firing, and the loop sound stops.
		if(PlayerManager.playerTarget == null){
			audio.Stop();
			return;
		}
		if(!audio.isPlaying){
			// The fire loop plays at half the global sound volume; volume is updated only when
			// playback restarts.
			audio.volume = UIManager.SoundVolume * 0.5f;
			audio.Play();
		}

        if(startShoot){
			startShoot = false;
			StartCoroutine(Shoot1());
		}

        if (shootGuide)
        {
            shootGuide = false;
            StartCoroutine(Guide());
        }
	}

    /// <summary>
    /// One volley cycle: enable the muzzle flashes, fire five bursts 0.2 s apart, hide the flashes,
    /// wait 0.2 s, then re-arm. Each burst spawns three bullets per bulletPos, at its yaw and 10
    /// degrees to either side, so with two positions a cycle fires 30 bullets and lasts about 1.2
    /// s.
    /// </summary>
    IEnumerator Shoot1()
    {
        yield return new WaitForSeconds(0);
		for(int i = 0; i < muzzle.Length; i++){
			muzzle[i].fireRender.enabled = true;
		}
		for(int i = 0; i < 5; i++){
			// The shoot clip is not started while flying.
			if(!aniam.IsPlaying("shoot") && !fly){
				aniam.Play("shoot");
			}
			for(int y = 0; y < bulletPos.Length; y++){
				ObjectBuffer.InstantiateObject(1, 2, bulletPos[y].position, Quaternion.Euler(0,bulletPos[y].rotation.eulerAngles.y,0));
				ObjectBuffer.InstantiateObject(1, 2, bulletPos[y].position, Quaternion.Euler(0,bulletPos[y].rotation.eulerAngles.y-10,0));
				ObjectBuffer.InstantiateObject(1, 2, bulletPos[y].position, Quaternion.Euler(0,bulletPos[y].rotation.eulerAngles.y+10,0));
			}
			yield return new WaitForSeconds(0.2f);

		}
		for(int i = 0; i < muzzle.Length; i++){
			muzzle[i].fireRender.enabled = false;
		}
		yield return new WaitForSeconds(0.2f);
		startShoot = true;

	}
	
		/// <summary>
		/// Fires one object per guidePos, 0.2 s apart, then waits 0.2 s before re-arming; with
		/// three positions a cycle takes about 0.8 s.
		/// </summary>
		IEnumerator Guide()
	{
		yield return new WaitForSeconds(0);

		for(int i = 0; i < guidePos.Length; i++){
			ObjectBuffer.InstantiateObject(1, 11, guidePos[i].position, Quaternion.Euler(0,guidePos[i].rotation.eulerAngles.y,0));
			yield return new WaitForSeconds(0.2f);

		}
		yield return new WaitForSeconds(0.2f);
		shootGuide = true;

	}
	
	/// <summary>
	/// Spawns the skill object 50 units above the tank when the tank is within 50 pixels of the
	/// screen centre on both axes. Otherwise it spawns above the world point 56 units in front of
	/// the camera at the screen centre. Example: on a 1920x1080 screen the box spans x 910 to 1010
	/// and y 490 to 590.
	/// </summary>
	public void Skill(){
		Vector3 screenPos = Camera.main.WorldToScreenPoint(_thisTransform.position);
		if(screenPos.x > Screen.width/2-50 && screenPos.x < Screen.width/2+50){
			if(screenPos.y > Screen.height/2-50 && screenPos.y < Screen.height/2+50){
				ObjectBuffer.InstantiateObject(1, 10, _thisTransform.position + new Vector3(0,50,10), Quaternion.identity);
			}else{
				Vector3 posMonster = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, 56));
				ObjectBuffer.InstantiateObject(1, 10, posMonster + new Vector3(0,50,0), Quaternion.identity);
			}

		}else{
			Vector3 posMonster = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, 56));
			ObjectBuffer.InstantiateObject(1, 10, posMonster + new Vector3(0,50,0), Quaternion.identity);
		}

        // NPC bullets are flagged for destruction from 1 s to 2 s after the skill is cast.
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
    /// Longer skill sequence with three rings around the starting position: 8 objects at radius 15
    /// in 45 degree steps, 12 at radius 30 in 30 degree steps, and 18 at radius 40 in 20 degree
    /// steps. One spawns every 0.15 s, about 5.7 s in all. It then targets each in-screen NPC in
    /// slots 1 to 24 and the active boss, keeping destroyNPCBullet true throughout.
    /// </summary>
    IEnumerator SendSkill()
    {
        NPCManager.destroyNPCBullet = true;
        // The position is captured once, so the rings stay centred where the sequence began even
        // if the tank moves.
        Vector3 pos = _thisTransform.position;
        yield return new WaitForSeconds(0);
        for(int i = 8; i > 0; i--){
            Vector3 posMonster = new Vector3(Mathf.Cos((Mathf.PI / 4) * i) * 15, 50, Mathf.Sin((Mathf.PI / 4) * i) * 15) + pos;
            ObjectBuffer.InstantiateObject(1, 10, posMonster, Quaternion.identity);
            yield return new WaitForSeconds(0.15f);
        }
        for(int i = 12; i > 0; i--){
            Vector3 posMonster = new Vector3(Mathf.Cos((Mathf.PI / 6) * i) * 30, 50, Mathf.Sin((Mathf.PI / 6) * i) * 30) + pos;
            ObjectBuffer.InstantiateObject(1, 10, posMonster, Quaternion.identity);
            yield return new WaitForSeconds(0.15f);
        }
        for(int i = 18; i > 0; i--){
            Vector3 posMonster = new Vector3(Mathf.Cos((Mathf.PI / 9) * i) * 40, 50, Mathf.Sin((Mathf.PI / 9) * i) * 40) + pos;
            ObjectBuffer.InstantiateObject(1, 10, posMonster, Quaternion.identity);
            yield return new WaitForSeconds(0.15f);
        }
        for(int i = 1; i < 25; i++){
            if(NPCManager.SceneNpc[i] != null){
                if(NPCManager.SceneNpc[i].inScreen){
                    GameObject obj= ObjectBuffer.InstantiateObject(1, 10, NPCManager.SceneNpc[i].transform.position + new Vector3(0,50,0), Quaternion.identity);
                    obj.GetComponent<SkillBullet>().target = NPCManager.SceneNpc[i].transform;
                    yield return new WaitForSeconds(0.2f);
                }
            }
        }
        if(NPCManager.BossObj != null && NPCManager.BossObj.activeSelf){
            GameObject obj = ObjectBuffer.InstantiateObject(1, 10, NPCManager.BossObj.transform.position + new Vector3(0,50,0), Quaternion.identity);
                obj.GetComponent<SkillBullet>().target = NPCManager.BossObj.transform;
                
        }
        NPCManager.destroyNPCBullet = false;

    }
    /// <summary>
    /// Places 12 objects on a circle of radius 20 around the tank, one every 30 degrees, at the
    /// tank's height.
    /// </summary>
    public void PutBomb()
    {
        Vector3 pos = _thisTransform.position;
        for(int i = 0; i < 12; i++){
            Vector3 offset = new Vector3(Mathf.Cos((Mathf.PI / 6) * i) * 20, 0, Mathf.Sin((Mathf.PI / 6) * i) * 20);
            ObjectBuffer.InstantiateObject(1, 9, offset + pos, Quaternion.identity);
        }
    }
    public GameObject shield;
	private void Shield(){
		// The shield shows while a shield prop is counting or the level grants invincibility;
		// SetActive is called only when the state changes.
		if(UIManager.shieldProp > 0 || UIManager.currentLevelInvincible)
			{
				if(!shield.activeSelf){
			    	shield.SetActive(true);
				}
			}else{
				if(shield.activeSelf){
			    	shield.SetActive(false);
				}
			}
	}

    public Animation magnetAnima;
    public MeshRenderer[] magnetRender;
    /// <summary>
    /// Uses the first renderer's enabled state as the on/off flag, so magnetRender needs at least
    /// one entry, and all renderers are switched together.
    /// </summary>
    private void GoldAdsorb(){
		if(UIManager.magnetProp > 0){
			if(!magnetRender[0].enabled){
                magnetAnima.Play("idle");
				for(int i = 0; i < magnetRender.Length; i++){
					magnetRender[i].enabled = true;
				}
			}
		}else{
			if(magnetRender[0].enabled){
                magnetAnima.Stop("idle");
				for(int i = 0; i < magnetRender.Length; i++){
					magnetRender[i].enabled = false;
				}
			}
		}
	}
}
