/*
 * Runs a boss enemy: on each enable it takes its health from a per-wave table, and a half-second
 * poll measures the distance to the player to set the state among Fly, Move and Shoot. Update
 * reads that state each frame to turn the boss toward the player, move it, play animations and
 * fire from mount-point arrays under per-weapon cooldowns. Damage arrives through ApplyPlayDamage,
 * which Bullet reaches by SendMessage; at zero health the boss goes back to ObjectBuffer, spawns
 * explosions and adds score. A health bar is created lazily and repositioned over the boss every
 * running frame.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    public Transform[] bulletPosL; //左边子弹发射位置

    public Transform[] bulletPosR; //右边子弹发射位置

    public Transform[] guidePosL;//左边导弹

    public Transform[] guidePosR;//右边导弹
    /// <summary>
    /// Set in OnEnable from BossBlood01 at index currentWaveNum/5, so waves 5 to 9 share index 1;
    /// game mode 1 scales it by 1.5, and any other mode value leaves the previous value in place.
    /// </summary>
    float maxHealth;//初始生命值
    public Transform explosions;//爆炸

    enum BossState { Fly, Move, Shoot, Dead };//飞机状态，飞行，移动，射击，死亡   

    public Animation mAnima;//动画
    public MuzzleFlashAnimate[] muzzle;//特效
    /// <summary>
    /// Cycles through the bullet mounts; it wraps on the length of bulletPosL, so bulletPosR needs
    /// at least as many entries.
    /// </summary>
    private int bulletIndex = 0;//子弹发射到第几个地点
    /// <summary>
    /// Shared by Shoot2 and Shoot3, so the two missile kinds advance one common mount counter.
    /// </summary>
    private int guideIndex = 0;//导弹发射到第几个地点
    private float moveSpeed;//移动速度

    private float _currentHealth = 0;//当前生命值

    private Transform _thisTransform;
    private MaterialFlash _flash;
    public GameObject bloodBarPrefab;//血条预设
    private Transform _bloodBar;//实例化的血条
    private UISprite bloodSprite;//血条上的血条

    /// <summary>
    /// Latch so that one raised destroyNPCBullet flag deals its 2000 damage once, not once per
    /// frame; it clears when the flag drops.
    /// </summary>
    private bool stopApplyDamage = false;

    private BossState bossState;//飞机状态

    /// <summary>
    ///0子弹时间 1发射导弹 2后发射导弹
    /// </summary>
    private float[] fireTime = new float[3];
    /// <summary>
    /// Starts far beyond every range threshold, so Fly gets no missiles until the first distance
    /// poll.
    /// </summary>
    [HideInInspector]
    public float Distance = 1000;//飞机和player的距离
    /// <summary>
    /// Index 0 stops the fly animation from restarting within one Fly stretch; index 1 stops the
    /// attack animation from restarting once the player is beyond 30 units.
    /// </summary>
    private bool[] _once = new bool[3];
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Runs on every enable, so a reused boss gets full health and a new random flash colour, 0 to
    /// 3 because the integer Random.Range excludes its upper bound.
    /// </summary>
    void OnEnable()
    {
        //初始生命值
        if (UIManager.gameModeVal == 1)
            maxHealth = NPCAttribute.BossBlood01[NPCManager.currentWaveNum / 5] * 1.5f;
        else if (UIManager.gameModeVal == 0)
            maxHealth = NPCAttribute.BossBlood01[NPCManager.currentWaveNum / 5];

        if (_thisTransform == null)
        {
            _thisTransform = transform;
        }
        if (_flash == null)
        {
            _flash = _thisTransform.GetComponent<MaterialFlash>();
        }
        _flash.ChangeColor(Random.Range(0, 4));
        _currentHealth = maxHealth;
        // First poll is immediate, then every 0.5 s; the state therefore changes at most twice a
        // second, while movement runs every frame.
        InvokeRepeating("DistanceAndPlayer", 0, 0.5f);

    }

    void OnDisable()
    {
        // Stopping the poll and dropping the bar here lets the next enable start with a fresh poll
        // and a newly created bar.
        CancelInvoke("DistanceAndPlayer");
        if (_bloodBar != null)
        {
            Destroy(_bloodBar.gameObject);
        }
    }
    void OnDestroy()
    {
        if (_bloodBar != null)
        {
            Destroy(_bloodBar.gameObject);
        }
    }
    /// <summary>
    /// Reached by SendMessage from player bullets; each call subtracts the damage and flashes the
    /// material, and at zero or below the boss goes back to the buffer and its death effects spawn.
    /// </summary>
    void ApplyPlayDamage(float damage)
    {
        _currentHealth -= damage;
        _flash.Flash();
        if (_currentHealth <= 0)
        {           
            //播放爆炸效果
            ObjectBuffer.DestroyBufferObject(gameObject); 
            // Only quality level 0 adds the buffered effects; the later Random.Range(1, 3) picks
            // variant 1 or 2.
            if (UIManager.gameQuality == 0)
                ObjectBuffer.InstantiateObject(4, 0, _thisTransform.position, Quaternion.Euler(-90, 0, 0));
            // The explosion spawns 5 units above the boss, with the prefab's own rotation.
            Instantiate(explosions, _thisTransform.position + new Vector3(0, 5, 0), explosions.rotation);     
            if(UIManager.gameQuality==0)
            ObjectBuffer.InstantiateObject(4, Random.Range(1, 3), _thisTransform.position, Quaternion.Euler(-90, 0, 0));
            PlayerManager.AddScore(100); 
        }
    }
    /// <summary>
    /// 显示血条
    /// </summary>
    void ShowBloodBar()
    {
        // The bar is built once and parented under the UI effects object; OnDisable and OnDestroy
        // remove it.
        if (_bloodBar == null)
        {
            _bloodBar = ((GameObject)Instantiate(bloodBarPrefab)).transform;
            _bloodBar.parent = UIManager.SpecialEffect.transform;
            _bloodBar.localScale = Vector3.one;
            bloodSprite = _bloodBar.GetComponent<UISprite>();
        }
        // World position goes through the main camera into screen space, then through the UI
        // camera back into UI world space, so the bar follows the boss on screen.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(_thisTransform.position);
        Vector3 NGUIPos = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(screenPos);
        _bloodBar.position = new Vector3(NGUIPos.x, NGUIPos.y, 1);
        // Raises the bar 50 UI units above the boss after z is fixed at 1.
        _bloodBar.localPosition += new Vector3(0, 50, 0);
        bloodSprite.height = 10;
        // Width scales with remaining health over 50 pixels, e.g. 600 of 1200 gives 25.
        bloodSprite.width = (int)((_currentHealth / maxHealth) * 50);
    }
    /// <summary>
    /// player进入范围发射子弹
    /// </summary>
    void DistanceAndPlayer()
    {
        if (PlayerManager.playerTransform!=null)
        {
            //获取与player的距离
            Distance = Vector3.Distance(_thisTransform.position, PlayerManager.playerTransform.position);
            if (Distance <= 30)//距离攻击范围
            {
                _once[1] = false;
                _once[0] = false;
                bossState = BossState.Shoot;//射击状态
            }
            else if (Distance <= 40)//靠近攻击范围
            {
                _once[1] = true;
                if (!mAnima.IsPlaying("attack"))//正在攻击返回
                {
                    _once[0] = false;
                    bossState = BossState.Move;//移动状态
                }
            }
            else//远离攻击范围
            {
                _once[1] = true;
                if (!mAnima.IsPlaying("attack"))//正在攻击返回
                    bossState = BossState.Fly;//飞行状态                
            }

        }

    }
    void Update()
    {
        // The death damage runs before the game-state check, so it applies even while the game is
        // paused or over.
        if (NPCManager.destroyNPCBullet && stopApplyDamage == false)
        {
			stopApplyDamage = true;
			ApplyPlayDamage(2000);		      
              
        }
        if (NPCManager.destroyNPCBullet==false)
            stopApplyDamage = false;

        // With no player or a stopped game, the bar is not updated and the boss neither moves nor
        // fires.
        if ((UIManager.gameState != UIManager.GameState.run) || (PlayerManager.playerTransform == null))
            return;
        ShowBloodBar();
        //状态机
        switch (bossState)
        {
            // Fly turns only in yaw at rate 10, moves 40 units/s and fires the third missile kind
            // within 100 units; Quaternion.Euler(0, y, 0) keeps the boss level.
            case BossState.Fly://飞行状态
                muzzle[0].fireRender.enabled = false;
                muzzle[1].fireRender.enabled = false;
                if (!mAnima.IsPlaying("fly") && _once[0] == false)
                {
                    _once[0] = true;
                    mAnima.Play("fly");
                }
                if (Distance <= 100)//距离攻击范围
                    Shoot3();//发射导弹
                //飞机一只和player保持直线，并朝player的位置移动
                Quaternion rot1 = Quaternion.LookRotation(PlayerManager.playerTransform.position - _thisTransform.position);//获取player方向，飞机朝被该方向移动
                _thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0, rot1.eulerAngles.y, 0), Time.deltaTime * 10);
                _thisTransform.Translate(Vector3.forward * Time.deltaTime * 40);
                break;
            // Move fires missiles with no distance check, turns more slowly at rate 4 and moves at
            // 10 units/s.
            case BossState.Move://移动状态
                muzzle[0].fireRender.enabled = false;
                muzzle[1].fireRender.enabled = false;
                if (!mAnima.IsPlaying("walk"))
                {

                    mAnima.Play("walk");// 播放行走动画
                }
                Shoot3();//发射导弹
                Quaternion rot2 = Quaternion.LookRotation(PlayerManager.playerTransform.position - _thisTransform.position);//获取player方向，飞机朝被该方向移动
                _thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0, rot2.eulerAngles.y, 0), Time.deltaTime * 4);
                _thisTransform.Translate(Vector3.forward * Time.deltaTime * 10);
                break;
            // Shoot does not translate: the first frame starts "attack", and the guns fire while
            // it plays, or on any frame where _once[1] is set.
            case BossState.Shoot://攻击状体
                if (!mAnima.IsPlaying("attack") && _once[1] == false)
                {
                    mAnima.Play("attack");//播放发射子弹的动画
                }
                else
                {
                    muzzle[0].fireRender.enabled = true;
                    muzzle[1].fireRender.enabled = true;
                    Shoot1();//发射子弹
                    Shoot2();//发射导弹
                }
                Quaternion rot3 = Quaternion.LookRotation(PlayerManager.playerTransform.position - _thisTransform.position);//获取player方向，飞机朝被该方向移动
                _thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0, rot3.eulerAngles.y, 0), Time.deltaTime * 10);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 发射子弹
    /// </summary>
    void Shoot1()
    {
        // Fires once every 0.2 s, one bullet from the left and one from the right mount at the
        // same index; fireTime starts at 0, so the first shot is immediate.
        if (Time.time >= fireTime[0])
        {
            fireTime[0] = Time.time + 0.2f;//下次发射子弹时间
            ObjectBuffer.InstantiateObject(5, 0, bulletPosL[bulletIndex].position, bulletPosL[bulletIndex].rotation);
            ObjectBuffer.InstantiateObject(5, 0, bulletPosR[bulletIndex].position, bulletPosR[bulletIndex].rotation);

            if (bulletIndex >= bulletPosL.Length - 1)
                bulletIndex = 0;
            else
                bulletIndex += 1;
        }

    }
    /// <summary>
    /// 发射导弹2
    /// </summary>
    void Shoot2()
    {
        // Uses its own 1.5 s cooldown but the shared guideIndex, so firing it also moves Shoot3 to
        // the next mount.
        if (Time.time >= fireTime[1])
        {
            fireTime[1] = Time.time + 1.5f;//下次发射导弹时间
            ObjectBuffer.InstantiateObject(5, 1, guidePosL[guideIndex].position, guidePosL[guideIndex].rotation);
            ObjectBuffer.InstantiateObject(5, 1, guidePosR[guideIndex].position, guidePosR[guideIndex].rotation);

            if (guideIndex >= guidePosL.Length - 1)
                guideIndex = 0;
            else
                guideIndex += 1;
        }
    }
    /// <summary>
    /// 发射导弹3
    /// </summary>
    void Shoot3()
    {
        // Same 1.5 s cadence as Shoot2, with a separate timer and buffer variant 2.
        if (Time.time >= fireTime[2])
        {
            fireTime[2] = Time.time + 1.5f;//下次发射导弹时间
            ObjectBuffer.InstantiateObject(5, 2, guidePosL[guideIndex].position, guidePosL[guideIndex].rotation);
            ObjectBuffer.InstantiateObject(5, 2, guidePosR[guideIndex].position, guidePosR[guideIndex].rotation);

            if (guideIndex >= guidePosL.Length - 1)
                guideIndex = 0;
            else
                guideIndex += 1;
        }
    }
}
