/*
 * Keeps the player tank's lifecycle and shared stats (HP, gold, score, active tank) in static
 * fields so other scripts can read and change them without a reference. Update steps a small state
 * machine: birth spawns and wires up the tank, dead plays effects and opens the resurrection menu
 * three seconds later, and Resurrection revives the tank. Each branch ends in wait, so it runs
 * once each time another script sets the state.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {

    public enum PlayerState
    {
        wait,
        birth,
        dead,
        Resurrection
    }

    public CameraShake shake;
    public Transform[] playerPrefab;
    public GameObject playerExplo;

    /// <summary>
    /// Assigned only in Update's birth branch, and ApplyNPCDamage, dead and Resurrection all
    /// dereference it, so birth must have run first.
    /// </summary>
    static public Transform playerTransform;
    static public Weapons WeaponsScript;
    static public PC03 PC03Script;

    static public PlayerState playerState;
    static public PlayerManager playerManagerScript;

    static public PlayerAttribute[] playerAttribute = new PlayerAttribute[3];

    static public int playerGoldNum;
    static public int playerScoreNum;
    /// <summary>
    /// Indexes playerPrefab; index 2 is driven through PC03, every other index through Weapons.
    /// </summary>
    static public int currentTank = 0;

    static public float playerHP;
    static public float playerMaxHP;
    Vector3 birthPos = new Vector3(0f, 0.5f, 0f);
    static public Transform playerTarget;
    static public bool tankInvincible;


    public static GameObject gridTrans;

    void Awake()
    {
        playerManagerScript = this;
        if (gridTrans == null)
        {
            gridTrans = GameObject.FindWithTag("GridParentTag");
        }
        // Statics outlive a scene load, so HP and the UI power-up values are reset here.
        playerHP = playerMaxHP = 100f;
        UIManager.shieldProp = 0f;
        UIManager.firePowerProp = 0f;
        UIManager.magnetProp = 0f;
        UIManager.speedProp = 0f;
        UIManager.StopMove = 1f;
    }

    void Start()
    {
        playerState = PlayerState.birth;
    }

    static public void AddScore(int num)
    {
        playerScoreNum += num;
    }

    static public void AddGold(int num)
    {
        playerGoldNum += num;
    }

    static public bool LessenGold(int num)
    {
        // Deducts only when affordable: with 50 gold, a cost of 80 returns false and leaves 50,
        // while a cost of 50 leaves 0 and returns true.
        if (playerGoldNum >= num)
        {
            playerGoldNum -= num;
        }
        else
        {
            return false;
        }
        return true;
    }

    static public void AddHP(float hp)
    {
        playerHP += hp;
        // Clamps at the maximum: 90 HP plus 25 gives 100.
        if (playerHP >= playerMaxHP)
        {
            playerHP = playerMaxHP;
        }
    }

    static public void ApplyNPCDamage(float damage)
    {
        if (UIManager.shieldProp <= 0f && playerTransform.gameObject.activeSelf && !tankInvincible && !UIManager.currentLevelInvincible)
        {
            playerHP -= damage;
            // In wave 1 HP never drops below 20, so the player cannot die there: 30 minus 15 gives
            // 20 rather than 15.
            if (NPCManager.currentWaveNum == 1 && playerHP < 20f)
            {
                playerHP = 20f;
            }



            if (currentTank != 2)
            {
                WeaponsScript._flash.Flash();
            }
            else
            {
                PC03Script._flash.Flash();
            }

            // Only marks the death; Update plays the death sequence on its next frame.
            if (playerHP <= 0f)
            {
                playerHP = 0f;
                playerState = PlayerState.dead;
            }
        }
    }


    void Update()
    {
        // GameOver is included so the dead branch, which sets GameOver itself, does not block the
        // Resurrection branch.
        if (UIManager.gameState == UIManager.GameState.run || UIManager.gameState == UIManager.GameState.GameOver)
        {
            switch (playerState)
            {
                case PlayerState.birth:
                    playerTransform = (Transform)Instantiate(playerPrefab[currentTank], birthPos, Quaternion.identity);

                    if (currentTank != 2)
                    {
                        WeaponsScript = playerTransform.GetComponent<Weapons>();
                    }
                    else
                    {
                        PC03Script = playerTransform.GetComponent<PC03>();
                    }


                    playerHP = playerMaxHP = 100f;

                    playerState = PlayerState.wait;
                    break;

                case PlayerState.dead:
                    // Switching to wait first stops the explosion and game-over from repeating on
                    // later frames.
                    playerState = PlayerState.wait;
                    Instantiate(playerExplo, playerTransform.position, playerTransform.rotation);
                    ObjectBuffer.InstantiateObject(4, 0, playerTransform.position, Quaternion.Euler(-90, 0, 0));
                    playerTransform.gameObject.SetActive(false);
                    UIManager.gameState = UIManager.GameState.GameOver;
                    // Invoke calls the method by name, so renaming GameOver breaks this silently.
                    Invoke("GameOver", 3.0f);
                    break;

                case PlayerState.Resurrection:
                    playerTransform.gameObject.SetActive(true);
                    playerHP = playerMaxHP = 100f;
                    // A pending skill request is cleared before the skill fires, so it runs only
                    // once per revival.
                    if(UIManager.useSkill)
                    {
                        UIManager.useSkill = false;
                        // Tank index 2 uses PC03 instead of Weapons, as in ApplyNPCDamage.
                        if (currentTank != 2)
                        {
                            WeaponsScript.Skill();
                        }
                        else
                        {
                            PC03Script.Skill();
                        }
                    }
                    playerState = PlayerState.wait;
                    break;
            }
        }
    }

    void GameOver()
    {
        UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Resurrection);
    }
}
