/*
 * Runs the red fighter in the same way as the green one, with each script reading the other's
 * static health, block flag and position to apply melee damage. Each public action method checks
 * freeze, its cooldown flag and stamina; a private method then plays the animation, sets velocity,
 * spends stamina and starts a coroutine by name to clear the flag. Update clamps health and
 * stamina, regenerates stamina, records posR and writes the labels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerRedClean : MonoBehaviour
{
    Animator anim;
    Rigidbody rigid;
    public GameObject PotionRed;
    /// <summary>
    /// While this is true, every action entry method is refused. It is set on either player's
    /// knockout and for 1.5 s after a potion.
    /// </summary>
    public bool freeze;
    public float speed;
    public Text RedHealthText;
    public Text RedManaText;

    GameObject DamageParticle;
    GameObject HealingParticle;

    /// <summary>
    /// Red always starts facing right. Walks set one flag true and the other false, and
    /// ProjectileRedClean fires toward the side that is true.
    /// </summary>
    public static bool rightR;
    public static bool leftR;

    /// <summary>
    /// The damage scripts treat a true CooldownBlockR as blocking, and ButtonDisableRB hides
    /// buttons while these flags are set.
    /// </summary>
    public static bool CooldownAttackR;
    public static bool CooldownBlockR;

    public static bool CooldownWalkRR;
    public static bool CooldownWalkLR;
    public static bool CooldownJumpR;

    public static float Red_Health;
    public static float Red_Mana;

    public static float Red_Attack_Damage;

    public static Vector3 posR;

    // Use this for initialization
    void Start()
    {
        HealingParticle = Resources.Load("Healing") as GameObject;
        DamageParticle = Resources.Load("Damage") as GameObject;
        rightR = true;
        leftR = false;
        freeze = false;
        // Only the attack cooldown is reset here; the static block, walk and jump flags keep their
        // earlier values.
        CooldownAttackR = false;
        Red_Mana = 100;
        Red_Health = 100;
        Red_Attack_Damage = 0.048f;

        anim = GetComponent<Animator>();
        rigid = GetComponent<Rigidbody>();
    }

    void Update()
    {
        HealthChecks();
        // Stamina grows by 0.008 per frame, about 0.48 per second at 60 frames per second.
        Red_Mana += 0.008f;
        posR = this.transform.position;
        RedHealthText.text = "Health: " + Red_Health.ToString("0.0");
        RedManaText.text = "Stamina: " + Red_Mana.ToString("0.0");
    }

    void HealthChecks()
    {
        // Green's knockout freezes Red too. Clearing the jump cooldown brings the jump button
        // back.
        if(PlayerGreenClean.Green_Health <= 0)
        {
            freeze = true;

            CooldownJumpR = false;
        }

        if (Red_Health <= 0)
        {
            Red_Health = 0;
            freeze = true;
            CooldownJumpR = false;

        }

        // Health is capped at 100, so a potion at 85 health gives only 15.
        if (Red_Health >= 100f)
        {
            Red_Health = 100;
        }

        if(Red_Mana <= 0)
        {
            Red_Mana = 0;
        }

        if(Red_Mana >= 100)
        {
            Red_Mana = 100;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving an OutOfBound trigger sets health to 0, which the next HealthChecks treats as a
        // knockout.
        if (other.gameObject.tag == "OutOfBound")
        {
            Red_Health = 0;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "PotionRed")
        {
            GotPotion();
            // The values can exceed 100 until the next Update clamps them.
            Red_Health += 30;
            Red_Mana += 30;
        }
    }

    void GotPotion()
    {
        GameObject Healing = Instantiate(Resources.Load("Healing")) as GameObject;
        Healing.transform.position = this.transform.position + new Vector3(0, 0, -4);
        Destroy(Healing, 0.2f);
        // A potion locks Red's actions for 1.5 s, and the PotionRed object is destroyed.
        freeze = true;
        StartCoroutine("UnFreeze");
        Destroy(PotionRed);
    }

    void OnTriggerStay(Collider other)
    {
        // Hits apply on every physics step of contact, only while CooldownAttackR is true, which
        // lasts at most 0.8 s after an attack.
        if (other.gameObject.tag == "Green" && CooldownAttackR)
        {
            if (!PlayerGreenClean.CooldownBlockG)
            {
                Damage();
            }

            if (PlayerGreenClean.CooldownBlockG)
            {
                // Blocked, each step costs 0.048 / 10 = 0.0048.
                PlayerGreenClean.Green_Health -= Red_Attack_Damage / 10;
            }

        }

    }

    void Damage()
    {
        GameObject Damage = Instantiate(DamageParticle) as GameObject;
        Damage.transform.position = PlayerGreenClean.pos - new Vector3(0, 0, -4);
        Destroy(Damage, 1f);
        // Unblocked, each step costs the full 0.048.
        PlayerGreenClean.Green_Health -= Red_Attack_Damage;


    }


    /////////// Attack

    public void AttackRed()
    {
        // At least 6 stamina is required, and exactly 6 is spent.
        if (!freeze && !CooldownAttackR && (Red_Mana >= 6))
        {
            Attack();
        }
    }

    void Attack()
    {
        CooldownAttackR = true;
        anim.SetTrigger("Attack");
        StartCoroutine("WaitAttack");
        Red_Mana -= 6;
    }

    /////////////////// Block

    public void BlockRed()
    {
        if (!freeze && (Red_Mana >= 3) && !CooldownBlockR)
        {
            Block();
        }
    }

    void Block()
    {
        // This flag is cleared after 1.5 s, or earlier by the timer of an attack already running.
        CooldownBlockR = true;
        anim.SetTrigger("Shielding");
        StartCoroutine("WaitBlock");
        Red_Mana -= 3;
    }

    //////////// Jump

    public void JumpRed()
    {
        if (!freeze && !CooldownJumpR && (Red_Mana >= 3))
        {
            Jump();
        }
    }

    void Jump()
    {
        if (leftR)
        {
            this.transform.localScale = new Vector3(-2.2f, 2.2f, 2);
        }

        if (rightR)
        {
            this.transform.localScale = new Vector3(2.2f, 2.2f, 2);
        }

        // This replaces all horizontal motion with 7 units per second upward.
        rigid.velocity = new Vector3(0, 7, 0);
        anim.SetTrigger("Jump");
        CooldownJumpR = true;
        StartCoroutine("WaitJump");
        Red_Mana -= 3;
    }

    ////////////// WalkLeft

    public void WalkLeftRed()
    {
        if (!freeze && !CooldownWalkLR)
        {
            WalkLeft();
        }
    }

    void WalkLeft()
    {
        leftR = true;
        rightR = false;
        this.transform.localScale = new Vector3(-2.2f, 2.2f, 2);
        // The Vector2 becomes a Vector3 with z = 0, and y = 0 cancels vertical speed from a jump.
        rigid.velocity = new Vector2(-speed, 0);
        CooldownWalkLR = true;
        anim.SetTrigger("Walking");
        // Both directions start the same WaitWalk, so both walk flags clear together after 0.45 s.
        // Walking left sets only the left flag, leaving a right walk available at once.
        StartCoroutine("WaitWalk");
    }

    //////////// WalkRight

    public void WalkRightRed()
    {
        if (!freeze && !CooldownWalkRR)
        {
            WalkRight();
        }
    }

    void WalkRight()
    {
        leftR = false;
        rightR = true;
        this.transform.localScale = new Vector3(2.2f, 2.2f, 2);
        rigid.velocity = new Vector2(speed, 0);
        CooldownWalkRR = true;
        anim.SetTrigger("Walking");
        StartCoroutine("WaitWalk");
    }



    



    /// <summary>
    /// Each of WaitBlock and WaitAttack clears both flags, so the first timer to finish ends both
    /// cooldowns.
    /// </summary>
    IEnumerator WaitBlock()
    {
        yield return new WaitForSeconds(1.5f);
        CooldownAttackR = false;
        CooldownBlockR = false;
    }
    IEnumerator WaitAttack()
    {
        yield return new WaitForSeconds(0.8f);
        CooldownAttackR = false;
        CooldownBlockR = false;
    }
    IEnumerator WaitWalk()
    {
        yield return new WaitForSeconds(0.45f);

        CooldownWalkRR = false;
        CooldownWalkLR = false;

    }
    IEnumerator WaitJump()
    {
        yield return new WaitForSeconds(1.5f);
        CooldownJumpR = false;
    }
    /// <summary>
    /// Ends a potion freeze; a knockout sets freeze again on the next frame.
    /// </summary>
    IEnumerator UnFreeze()
    {
        yield return new WaitForSeconds(1.5f);
        freeze = false;
    }
    
}
