/*
 * Drives the second fighter. Each physics step it rerolls its attack damage, drains stamina while
 * blocking, updates the health and stamina labels, tests for ground, applies horizontal movement,
 * clamps health and stamina to 0–100 and publishes its position. Jump, Attack and Shoot spend
 * stamina, StartMoving and StartBlocking set shared input state, and melee hits lower
 * Player1Controller.health through a delayed coroutine. The static fields are read by
 * ProjectilePlayer1 and CanvasController.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player2Controller : MonoBehaviour {

	public Text healthText;
	public Text staminaText;
	/// <summary>
	/// Static, so one value is shared with every reader of Player2Controller.health and survives
	/// scene loads until Start sets it back to 100.
	/// </summary>
	public static float health = 0;
	public static float stamina;
	/// <summary>
	/// Rerolled each physics step as coefficientdamage × 1.1–1.6, e.g. 10 gives 11 to 16; the
	/// reroll pauses while Player1Controller.block is true.
	/// </summary>
	public static float attackDamage;
	public float coefficientdamage;
	
	public float attackStamina;
	public float restoredStamina;
	public float jumpStamina;
	public float blockStamina;
	public float shootStamina;
 

	public float speed;
	public float jumpVelocity;

	public LayerMask playerMask;

	//Transforms
	private Transform myTrans;
	private Transform tagGround;
	private Transform tagProjectile;
	//Transforms
	
	private Rigidbody2D myBody;

	public	bool isGrounded;
	public bool shootCooldown;
	public bool attackCooldown;
	public static bool turnedLeft;
	public static bool turnedRight;
	private bool dead;
	public static bool block;
	public static bool publicBlock;

	private bool OncollisionwithPlayer;
	
	private Animator animator;
	public static Vector3 pos;

	public GameObject damageParticles;
	public GameObject Spear;
	public static float hInput;
	// Use this for initialization
	void Start () {

		// Static input survives a scene reload, so it is cleared for a new round.
		hInput = 0;

		animator = GetComponent<Animator>();
		health = 100;
		stamina = 100;
		myBody = GetComponent<Rigidbody2D>();
		myTrans = transform;
		
		// Finds with tag on kids
		tagGround = GameObject.Find(name + "/GroundTag").transform;
		tagProjectile = GameObject.Find(name + "/ProjectileTag").transform;
		
		turnedLeft = true;
		turnedRight = false;

	}
	
	// Update is called once per frame
	void FixedUpdate () {

		if (!Player1Controller.block) {
			
			attackDamage = coefficientdamage * Random.Range (1.1f, 1.6f);
			
		}

		if (stamina < 0) {

			stamina = 0;	

		}

		// Blocking slows movement to 3 and drains blockStamina per step; e.g. at 2 stamina with a
		// cost of 1 the block holds at 1, then drops to 0 and is released.
		if (publicBlock) {
		
			speed = 3;
			if (stamina > 0.5f){stamina -= blockStamina;}
			if (stamina < 0.5f) {

				publicBlock = false;
				animator.SetBool("Block",false);

			}
		}

		if (!publicBlock) {
			
			speed = 5;
			
		}
	

		healthText.text = "Health: " + health.ToString ("0.0");
		staminaText.text = "Stamina: " + stamina.ToString ("0.0");
		isGrounded = Physics2D.Linecast(myTrans.position, tagGround.position, playerMask);



		Move (Input.GetAxisRaw("Horizontal"));
		Move (hInput);

		//Properties

		if (health <= 0) {

			dead = true;
			health = 0;

		}

		if (stamina < 100) {

			stamina += restoredStamina;

		}
			if (stamina > 100) {

			stamina = 100;

		}			
			if (health > 100) {

			

			health = 100;

		}
			

			pos = transform.position;
		//Properties


	}

	//Move function
	private void Move(float horizontalInput)
	{
		Vector2 v = myBody.velocity;
		v.x = horizontalInput * speed;
		myBody.velocity = v;

		if (attackCooldown) {
			animator.SetBool("Walk", false);
			return;
		}

		if (publicBlock) {
		
			animator.SetBool("Walk", false);
			
		}

		// Only full-strength input turns the fighter; flipping the x scale mirrors the sprite and
		// the turned flags aim the spear.
		if (horizontalInput == -1)
		{
		
			turnedLeft = true;
			turnedRight = false;
			transform.localScale = new Vector3 (-1.7f, 1.7f, 2);

		}
		
		if (horizontalInput == 1)
		{
			
			turnedRight = true;
			turnedLeft = false;
			transform.localScale = new Vector3 (1.7f, 1.7f, 2);
			
		}

		if (!publicBlock) {


			animator.SetBool ("Walk", true);
		}

		if (horizontalInput == 0){

			animator.SetBool("Walk", false);

		}
	}

	public void Jump ()
	{
		if (isGrounded && stamina > jumpStamina) {

			myBody.velocity += jumpVelocity * Vector2.up;

			stamina -= jumpStamina;

		}
	}

	public void StartMoving(float horizontalInput) {

		hInput = horizontalInput;

	}

	/// <summary>
	/// publicBlock is set even when Block refuses for low stamina; FixedUpdate then drops it once
	/// stamina is below 0.5.
	/// </summary>
	public void StartBlocking(bool block) {

		publicBlock = block;
		Block(block);
	}

	void OnTriggerStay2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player1")
		{
			
			OncollisionwithPlayer = true;

		}

		// Each potion adds 20 to both stats once, since it is destroyed; FixedUpdate clamps any
		// excess back to 100.
		if (coll.gameObject.tag == "PotionGreen") {
			
			health += 20;
			stamina += 20;

			Destroy(coll.gameObject);
			
		}


	}
	
	void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player1")
		{
			
			OncollisionwithPlayer = false;
			
			
		}

		if (coll.gameObject.tag == "OutOfBound") {
		
				
				health = 0;
			
		}
	}
	
	public void Attack()
	{
		if (publicBlock) {
			
			return;
			
		}

		if (attackCooldown) {

			return;

		}

						if (stamina > attackStamina) {

		attackCooldown = true;
		animator.SetTrigger("Attack");

		stamina -= attackStamina;
		StartCoroutine("AttackCooldown");

		// Damage only starts when the fighters overlap and Player 1 is not blocking at the moment
		// of the attack.
		if (OncollisionwithPlayer) {

			if (!Player1Controller.publicBlock) {

				StartCoroutine ("HealthReduce"); }

			}
			}
	}

	public void Shoot () {

		if (shootCooldown) {

			return;

		}

		if (publicBlock) {

			return;

		}

		if (stamina > shootStamina) {

		shootCooldown = true;
		animator.SetTrigger("ShootT1");
		StartCoroutine("DelayForShootAnimation");
		StartCoroutine("ShootCoolDown");
						}

	}

	private void Block(bool block) {
		


		if (block) {

			if (stamina < 1) { 
				
				animator.SetBool("Block", false);

				return;

			}

			if (stamina > blockStamina) {
		
			animator.SetBool("Block", true);

			// Divides Player 1's current damage once per call; e.g. 15 becomes 0.3.
			Player1Controller.attackDamage /= 50;

			}
		}

		if (!block) {

			animator.SetBool("Block", false);

		}
		}

	IEnumerator HealthReduce() {

		yield return new WaitForSeconds (0.3f);


		GameObject damageParticlesClone = (GameObject)Instantiate(damageParticles, new Vector3(Player1Controller.pos.x, Player1Controller.pos.y + 0.5f, 0), damageParticles.transform.rotation);
		
		Destroy(damageParticlesClone,2);
		
		damageParticlesClone.transform.parent = GameObject.Find("Player1").transform;
	

		// Ten ticks of attackDamage/10, each only while still overlapping; a 14-damage hit deals
		// 1.4 per tick. attackDamage is read on every tick, so the reroll can change it between
		// ticks.
		for (int i = 0; i < 10; i++) {

		if (OncollisionwithPlayer) {
			
				yield return new WaitForSeconds(0.001f);
				Player1Controller.health -= attackDamage / 10;
				 }	
		}


		}

	IEnumerator DelayForShootAnimation() {
		
		yield return new WaitForSeconds(0.25f);
		
		GameObject InsSpear = Instantiate(Spear, tagProjectile.transform.position,
		                                  Spear.transform.rotation) as GameObject;
		
		Rigidbody2D SpearRb = InsSpear.GetComponent<Rigidbody2D>();
		
		if (turnedRight) {
			
			SpearRb.velocity = new Vector2(1, 0) * 20;
			InsSpear.transform.localScale = new Vector3(1.5f, 1.5f, 0);
			
		}
		
		if (turnedLeft) {
			
			SpearRb.velocity = new Vector2(-1, 0) * 20;
			InsSpear.transform.localScale = new Vector3(1.5f, -1.5f, 0);
			
		}
		
		Destroy(InsSpear, 1.5f);	
		
		// Stamina is charged only when the spear spawns, 0.25 seconds after the checks in Shoot.
		stamina -= shootStamina;
		
	}

	IEnumerator AttackCooldown () {

		yield return new WaitForSeconds (0.8f);

		attackCooldown = false;



	}

		IEnumerator ShootCoolDown () {
		
		yield return new WaitForSeconds (0.8f);
		
		shootCooldown = false;
		
		
		
	}



}
