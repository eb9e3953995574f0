/*
 * Drives the green fighter. Public entry methods such as AttackGreen check the freeze flag, a
 * per-action cooldown and stamina; a private method then sets the cooldown, triggers an animation,
 * moves the Rigidbody and spends stamina, and a coroutine started by name clears the cooldown
 * later. Health, stamina, damage, position and the cooldown flags are static, so PlayerRedClean,
 * the arrow scripts and the button and projectile scripts read and write them directly. Each frame
 * Update clamps health and stamina, regenerates stamina and refreshes the labels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerGreenClean : MonoBehaviour
{
    Animator anim;
    Rigidbody rigid;
    public GameObject PotionGreen;
    /// <summary>
    /// While this is true, every action entry method refuses to run. It is set by a knockout of
    /// either player and for 1.5 s after a potion.
    /// </summary>
    public bool freeze;
    public float speed;
    public Text GreenHealthText;
    public Text GreenManaText;

    GameObject DamageParticle;
    GameObject HealingParticle;

    /// <summary>
    /// Facing flags: Start and the walk methods keep exactly one of them true, and
    /// ProjectileGreenClean reads them to pick the firing side.
    /// </summary>
    public static bool rightG;
    public static bool leftG;

    /// <summary>
    /// The damage code treats a true CooldownBlockG as blocking; ButtonDisableGB hides buttons
    /// while these flags are true.
    /// </summary>
    public static bool CooldownAttackG;
    public static bool CooldownBlockG;

    public static bool CooldownWalkRG;
    public static bool CooldownWalkLG;
    public static bool CooldownJumpG;

    public static float Green_Health;
    public static float Green_Mana;

    public static float Green_Attack_Damage;

    /// <summary>
    /// This is copied from the transform each Update so other scripts can place effects at Green's
    /// position.
    /// </summary>
    public static Vector3 pos;

    // Use this for initialization
    void Start()
    {
        HealingParticle = Resources.Load("Healing") as GameObject;
        DamageParticle = Resources.Load("Damage") as GameObject;
        leftG = true;
        rightG = false;
        freeze = false;
        // Of the cooldown flags, only this one is reset. The static block, walk and jump flags
        // keep whatever values they held when this Start runs.
        CooldownAttackG = false;
        Green_Mana = 100;
        Green_Health = 100;
        Green_Attack_Damage = 0.048f;

        anim = GetComponent<Animator>();
        rigid = GetComponent<Rigidbody>();

        // In the scene named Map1Bot, Green starts facing right instead of left, which decides the
        // firing side and the jump facing until the first walk.
        if(Application.loadedLevelName == "Map1Bot")
        {
            leftG = false;
            rightG = true;
        }
    }

    void Update()
    {
        HealthChecks();
        // Stamina regenerates by 0.008 per rendered frame, so the rate follows the frame rate:
        // about 0.48 per second at 60 frames per second.
        Green_Mana += 0.008f;
        pos = this.transform.position;
        GreenHealthText.text = "Health: " + Green_Health.ToString("0.0");
        GreenManaText.text = "Stamina: " + Green_Mana.ToString("0.0");
    }

    void HealthChecks()
    {
        // A knockout of either player freezes Green. Clearing the jump cooldown makes the jump
        // button reappear.
        if(PlayerRedClean.Red_Health <= 0)
        {
            freeze = true;
            CooldownJumpG = false;
        }

        if (Green_Health <= 0)
        {
            Green_Health = 0;
            freeze = true;
            CooldownJumpG = false;
        }

        // Health is capped at 100, so a potion taken at 85 health effectively restores only 15.
        if (Green_Health >= 100f)
        {
            Green_Health = 100;
        }

        if(Green_Mana <= 0)
        {
            Green_Mana = 0;
        }

        if(Green_Mana >= 100)
        {
            Green_Mana = 100;
        }
    }

    /// <summary>
    /// Leaving a trigger tagged OutOfBound counts as a knockout: health drops to 0, and the next
    /// HealthChecks freezes Green.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "OutOfBound")
        {
            Green_Health = 0;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // The 30 health and stamina can push the values above 100 until the next Update clamps
        // them.
        if(other.gameObject.tag == "PotionGreen")
        {
            GotPotion();
            Green_Health += 30;
            Green_Mana += 30;
        }
    }

    void GotPotion()
    {
        GameObject Healing = Instantiate(Resources.Load("Healing")) as GameObject;
        // The healing effect sits 4 units toward negative z and is removed after 0.2 s.
        Healing.transform.position = this.transform.position + new Vector3(0,0,-4);
        Destroy(Healing, 0.2f);
        // A potion locks Green's actions for 1.5 s through UnFreeze, and the object referenced by
        // PotionGreen is destroyed.
        freeze = true;
        StartCoroutine("UnFreeze");
        Destroy(PotionGreen);
    }

    void OnTriggerStay(Collider other)
    {
        // Melee hits land only while CooldownAttackG is true, which lasts at most 0.8 s after an
        // attack starts. They apply on every physics step of contact, so at 50 steps per second a
        // full 0.8 s unblocked costs Red about 40 × 0.048 ≈ 1.9 health. Blocked, each step costs
        // 0.0048.
        if(other.gameObject.tag == "Red" && CooldownAttackG)
        {
            if (!PlayerRedClean.CooldownBlockR)
            {
                Damage();
            }

            if(PlayerRedClean.CooldownBlockR)
            {
                PlayerRedClean.Red_Health -= Green_Attack_Damage / 10;
            }

        }

    }

    void Damage()
    {
        GameObject Damage = Instantiate(DamageParticle) as GameObject;
        // Subtracting (0, 0, -4) places the effect 4 units along positive z from Red's last
        // recorded position.
        Damage.transform.position = PlayerRedClean.posR - new Vector3(0, 0, -4);
        Destroy(Damage, 1f);
        PlayerRedClean.Red_Health -= Green_Attack_Damage;


    }


    /////////// Attack

    public void AttackGreen()
    {
        // At least 6 stamina is needed, and the attack spends exactly 6.
        if(!freeze && !CooldownAttackG && (Green_Mana >= 6))
        {
            Attack();
        }
    }

    void Attack()
    {
        // The cooldown flag also serves as the hit window that OnTriggerStay checks.
        CooldownAttackG = true;
        anim.SetTrigger("Attack1");
        StartCoroutine("WaitAttack");
        Green_Mana -= 6;
    }

    ////////// Block

    public void BlockGreen()
    {
        if(!freeze && !CooldownBlockG && (Green_Mana >= 3))
        {
            Block();
        }
    }

    void Block()
    {
        // This flag stays true for 1.5 s, unless an attack timer already running clears it
        // earlier.
        CooldownBlockG = true;
        anim.SetTrigger("Shielding1");
        StartCoroutine("WaitBlock");
        Green_Mana -= 3;
    }


    //////////// Jump

    public void JumpGreen()
    {
        if (!freeze && !CooldownJumpG && (Green_Mana >= 3))
        {
            Jump();
        }
    }

    void Jump()
    {
        // Facing is reapplied from the flags, then the velocity assignment replaces any horizontal
        // motion with 7 units per second straight up.
        if (leftG)
        {
            this.transform.localScale = new Vector3(-2.2f, 2.2f, 2);
        }

        if (rightG)
        {
            this.transform.localScale = new Vector3(2.2f, 2.2f, 2);
        }

        rigid.velocity = new Vector3(0, 7, 0);
        anim.SetTrigger("Jump1");
        CooldownJumpG = true;
        StartCoroutine("WaitJump");
        Green_Mana -= 3;
    }

    ////////////// WalkLeft

    public void WalkLeftGreen()
    {
        if (!freeze && !CooldownWalkLG)
        {
            WalkLeft();
        }
    }

    void WalkLeft()
    {
        leftG = true;
        rightG = false;
        this.transform.localScale = new Vector3(-2.2f, 2.2f, 2);
        // The Vector2 converts to a Vector3 with z = 0, and setting y to 0 cancels any vertical
        // speed from a jump in progress.
        rigid.velocity = new Vector2(-speed, 0);
        CooldownWalkLG = true;
        anim.SetTrigger("Walking1");
        StartCoroutine("WaitWalkLeft");
    }

    //////////// WalkRight

    public void WalkRightGreen()
    {
        if (!freeze && !CooldownWalkRG)
        {
            WalkRight();
        }
    }

    void WalkRight()
    {
        leftG = false;
        rightG = true;
        this.transform.localScale = new Vector3(2.2f, 2.2f, 2);
        rigid.velocity = new Vector2(speed, 0);
        CooldownWalkRG = true;
        anim.SetTrigger("Walking1");
        StartCoroutine("WaitWalkRight");
    }








    /// <summary>
    /// WaitBlock and WaitAttack each clear both the attack and block flags, so whichever timer
    /// finishes first ends both.
    /// </summary>
    IEnumerator WaitBlock()
    {
        yield return new WaitForSeconds(1.5f);
        CooldownAttackG = false;
        CooldownBlockG = false;
    }
    IEnumerator WaitAttack()
    {
        yield return new WaitForSeconds(0.8f);
        CooldownAttackG = false;
        CooldownBlockG = false;
    }
    /// <summary>
    /// Left and right walks use separate 0.45 s timers, so a walk in one direction does not lock
    /// out the other.
    /// </summary>
    IEnumerator WaitWalkRight()
    {
        yield return new WaitForSeconds(0.45f);
        CooldownWalkRG = false;
    }
    IEnumerator WaitWalkLeft()
    {
        yield return new WaitForSeconds(0.45f);
        CooldownWalkLG = false;
    }
    IEnumerator WaitJump()
    {
        yield return new WaitForSeconds(1.5f);
        CooldownJumpG = false;
    }
    /// <summary>
    /// This ends a potion freeze after 1.5 s. During a knockout, HealthChecks sets freeze again on
    /// the next frame.
    /// </summary>
    IEnumerator UnFreeze()
    {
        yield return new WaitForSeconds(1.5f);
        freeze = false;
    }
    


}
