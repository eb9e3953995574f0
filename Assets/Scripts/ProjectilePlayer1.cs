/*
 * Lets a projectile hurt Player 2. Trigger events track whether it overlaps an object tagged
 * Player2, and Update starts one damage burst per entry unless Player 2 is blocking in that frame.
 * Leaving the trigger resets once so a later entry can hit again.
 */
using UnityEngine;
using System.Collections;

public class ProjectilePlayer1 : MonoBehaviour {

	bool CollisionPlayer2;
	public GameObject damageParticles;
	public float ProjectileattackDamage;
	bool once;

	
	// Update is called once per frame
	void Update () {

		if (CollisionPlayer2 && !once) { 
			once = true;

			if (!Player2Controller.publicBlock) {
				StartCoroutine("HealthReducePlayer2"); }
		}
		

	}


	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Player2")
		{
			
			CollisionPlayer2 = true;

		}	
	}
	
	void OnTriggerExit2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Player2")
		{
			
			CollisionPlayer2 = false;
			once = false;
			
		}		
	}

	IEnumerator HealthReducePlayer2() {  
				
	
		// Particles spawn above Player 2's last published position and follow the object named
		// Player2.
		GameObject damageParticlesClone = (GameObject)Instantiate(damageParticles, new Vector3(Player2Controller.pos.x, Player2Controller.pos.y + 0.5f, 0), damageParticles.transform.rotation);

		
		

		
		damageParticlesClone.transform.parent = GameObject.Find("Player2").transform;
		
		
		// Up to ten ticks while overlapping, each ProjectileattackDamage × 1.1–1.6 / 10; with 10
		// damage a full burst removes between 11 and 16 health.
		for (int i = 0; i < 10; i++) {
			
			if (CollisionPlayer2) {
				
				yield return new WaitForSeconds(0.001f);
				Player2Controller.health -= ProjectileattackDamage * Random.Range (1.1f, 1.6f) / 10;
				Destroy(damageParticlesClone,2);
			}	
		}
		
		
	}
}
