/*
 * Runs one player character: each physics tick it drains or restores stamina, clamps health and
 * stamina to 0–100, refreshes two UI labels, checks for ground with a line cast and applies
 * horizontal movement. Attack, Shoot, Jump and StartBlocking are public entry points that spend
 * stamina. Melee damage and spear spawning happen later in coroutines. Cooldown flags reject
 * repeat actions until timer coroutines clear them. Many fields are static, so they are shared
 * through the class name; this class reads Player2Controller's static block, publicBlock and pos
 * fields and lowers its static health.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Player1Controller : MonoBehaviour
{

    // ----- Variables ----- //


    public Text healthText;
    public Text staminaText;
    /// <summary>
    /// Static, so there is one value for every instance; Start sets it to 100.
    /// </summary>
    public static float health = 0;
    public static float stamina;
    public static float attackDamage;

    public float attackStamina;
    public float restoredStamina;
    public float jumpStamina;
    public float blockStamina;
    public float shootStamina;

    public float speed;
    public float jumpVelocity;
    public float coefficientdamage;
    public LayerMask playerMask;

    private Animator animator;
    private Transform myTrans;
    private Transform tagGround;
    private Transform tagProjectile;

    private Rigidbody2D myBody;
    public bool isGrounded;
    public bool shootCooldown;
    public bool attackCooldown;
    
    public static bool turnedLeft;
    public static  bool turnedRight;
    public static bool block;
    public static bool publicBlock;

    private bool OncollisionwithPlayer;
    private bool dead;

    public GameObject damageParticles;
    public GameObject Spear;
    public static Vector3 pos;
    public static float hInput;

    // ----- Start ----- //

    void Start()
    {
        hInput = 0;
        animator = GetComponent<Animator>();
        health = 100;
        stamina = 100;

        myBody = GetComponent<Rigidbody2D>();
        myTrans = transform;
        tagGround = GameObject.Find(name + "/GroundTag").transform;
        tagProjectile = GameObject.Find(name + "/ProjectileTag").transform;

        turnedRight = true;
        turnedLeft = false;
    }

    // ----- Update ----- //

    void FixedUpdate()
    {
        print(block);
        if(Player2Controller.block == false)
        {
            // Rerolled each tick only while the opponent is not blocking, so a hit uses the last
            // roll made before they blocked; with coefficientdamage 10 it falls between 11 and 16.
            attackDamage = coefficientdamage * Random.Range(1.1f, 1.6f);
        }
        
        if (turnedLeft == true && turnedRight == true)
        {
            turnedRight = true;
        }
        if (stamina < 0)
        {
            stamina = 0;
        }
        // While blocking, speed drops to 3 and blockStamina drains every tick; once stamina falls
        // below 0.5 the block and its animation are released.
        if (publicBlock == true)
        {
            speed = 3;
            if (stamina > 0.5f)
            {
                stamina -= blockStamina;
            }
            if (stamina < 0.5f)
            {
                publicBlock = false;
                animator.SetBool("Block", false);
            }
        }
        if (publicBlock == false)
        {
            speed = 5;
        }


        healthText.text = "Health: " + health.ToString("0.0");
        staminaText.text = "Stamina: " + stamina.ToString("0.0");

        // Counts as grounded only when a collider on a playerMask layer lies between the body and
        // its GroundTag child.
        isGrounded = Physics2D.Linecast(myTrans.position, tagGround.position, playerMask);

        Move(Input.GetAxisRaw("Horizontal"));
        Move(hInput);

        if (health <= 0)
        {
            dead = true;
            health = 0;
        }
        // Regeneration can overshoot, and the next check clamps it: 99.5 plus 1 gives 100.5, which
        // becomes 100.
        if (stamina < 100)
        {
            stamina += restoredStamina;
        }
        if (stamina > 100)
        {
            stamina = 100;
        }
        if (health > 100)
        {
            health = 100;
        }
        pos = transform.position;
    }


    private void Move(float horizontalInput)
    {

        Vector2 velocity = myBody.velocity;
        // Only the x component is replaced, so vertical speed from jumps and gravity carries over.
        velocity.x = horizontalInput * speed ;
        myBody.velocity = velocity;

        // Velocity is already applied at this point, so the player still slides during an attack
        // but keeps its facing and shows no walk animation.
        if (attackCooldown == true)
        {
            animator.SetBool("Walk", false);
            return;
        }
        if (publicBlock == true)
        {
            animator.SetBool("Walk", false);
        }
        // Facing changes only for exactly -1 or 1, flipping the sprite through a negative x scale;
        // a value such as 0.5 from StartMoving moves the body without turning it.
        if (horizontalInput == -1)
        {

            turnedLeft = true;
            turnedRight = false;
            transform.localScale = new Vector3(-1.7f, 1.7f, 2f);
        }
        
        if (horizontalInput == 1)
        {
            turnedRight = true;
            turnedLeft = false;
            transform.localScale = new Vector3(1.7f, 1.7f, 2f);
        }

        if (publicBlock == false)
        {
            animator.SetBool("Walk", true);
        }
        // This runs after Walk was set to true, so a zero input still ends with the walk animation
        // off.
        if (horizontalInput == 0)
        {
            animator.SetBool("Walk", false);
        }
    }

    public void Jump()
    {

        // The stamina check is strict, so stamina exactly equal to jumpStamina cannot pay for a
        // jump; the jump adds to the current velocity.
        if (isGrounded && stamina > jumpStamina)
        {
            myBody.velocity = myBody.velocity + jumpVelocity * Vector2.up;
            stamina -= jumpStamina;
        }

    }
    public void StartMoving(float horizontalInput)
    {
        hInput = horizontalInput;
    }

    /// <summary>
    /// Sets the flag that FixedUpdate drains stamina for, then passes the value to Block for the
    /// animation.
    /// </summary>
    public void StartBlocking(bool block)
    
        {
            publicBlock = block;
            Block(block);
        }


    /// <summary>
    /// Fires every tick during overlap, but the potion is destroyed on first contact, so it grants
    /// +20 once; any excess over 100 is clamped on the next FixedUpdate.
    /// </summary>
    void OnTriggerStay2D (Collider2D coll){
        if (coll.gameObject.tag == "Player2"){
            OncollisionwithPlayer = true;
        }
        if (coll.gameObject.tag == "PotionRed"){
            health += 20;
            stamina += 20;
            Destroy(coll.gameObject);
        }
    
    }
    void OnTriggerExit2D (Collider2D coll){
        if (coll.gameObject.tag == "Player2"){
            OncollisionwithPlayer = false;
        }
        // Leaving the bounds zeroes health, which FixedUpdate then marks as dead.
        if (coll.gameObject.tag == "OutOfBound")
        {
            health = 0;
        }
    }

    // ----- Attack ----- //

    public void Attack()
    {
        if (publicBlock == true)
        {
            return;
        }
            
        if (attackCooldown)
        {
            return;
        }


        if (stamina > attackStamina)
        {
            animator.SetTrigger("Attack");
            stamina -= attackStamina;
            

            attackCooldown = true;
            StartCoroutine("AttackCooldown");
            // Contact and the opponent's block are checked only at the moment of the attack, while
            // stamina is spent regardless.
            if (OncollisionwithPlayer == true && Player2Controller.publicBlock == false)
            {              
                StartCoroutine("HealthReduce");
            }


        }
    }

    public void Shoot()
    {
        
        if (publicBlock == true)
        {
            return;
        }
        if (shootCooldown == true)
        {
            return;
        }

        // Stamina is checked here but deducted only 0.25 s later, when DelayForShootAnimation
        // spawns the spear.
        if (stamina > shootStamina)
        {

            shootCooldown = true;

            animator.SetTrigger("ShootT");
            StartCoroutine("DelayForShootAnimation");

            StartCoroutine("ShootCoolDown");
        }
    }

    public void Block(bool block)
    {

        if (block == true)
        {
            if (stamina < 1)
            {
                animator.SetBool("Block", false);
                return;
            }

            if (stamina > blockStamina)
            {
                animator.SetBool("Block", true);
            }
        }
        if (block == false)
        {
            animator.SetBool("Block", false);


        }
    }

    IEnumerator HealthReduce()
    {
        yield return new WaitForSeconds(0.3f);
        // Particles spawn 0.5 above the opponent's last stored position, last 2 s, and are
        // parented to the Player2 object so they follow it.
        GameObject damageParticlesClone = (GameObject)Instantiate(damageParticles, new Vector3(Player2Controller.pos.x, Player2Controller.pos.y + 0.5f, 0), damageParticles.transform.rotation);
        Destroy(damageParticlesClone, 2);
        
          

        damageParticlesClone.transform.parent = GameObject.Find("Player2").transform;

       




        // Damage comes in ten steps of attackDamage/10, so 14 damage is 1.4 per step; once contact
        // ends, the remaining steps pass without waiting or dealing damage.
        for (int i = 0; i < 10; i++)
        {
            if (OncollisionwithPlayer == true)
                
            {
            
            yield return new WaitForSeconds(0.01f);
            Player2Controller.health -= attackDamage / 10;
            
            }
        }
    }

    IEnumerator AttackCooldown()
    {
        yield return new WaitForSeconds(0.8f);
        attackCooldown = false;
    }

    IEnumerator DelayForShootAnimation()
    {
        
        yield return new WaitForSeconds(0.25f);
        GameObject InsSpear = Instantiate(Spear, tagProjectile.transform.position, Spear.transform.rotation) as GameObject;
        Rigidbody2D SpearRb = InsSpear.GetComponent<Rigidbody2D>();
        if (turnedRight == true)
        {
            // The spear flies at 20 units per second for its 1.5 s lifetime, about 30 units;
            // facing left also mirrors it through a negative y scale.
            SpearRb.velocity = new Vector2(1, 0) * 20;
            InsSpear.transform.localScale = new Vector3(1.5f, 1.5f, 0);
        }
        if (turnedLeft == true)
        {
            SpearRb.velocity = new Vector2(-1, 0) * 20;
            InsSpear.transform.localScale = new Vector3(1.5f, -1.5f, 0);
        }

        Destroy(InsSpear, 1.5f);
        stamina -= shootStamina;

    }

    IEnumerator ShootCoolDown()
    {
        yield return new WaitForSeconds(0.8f);
        shootCooldown = false;

    }
}
