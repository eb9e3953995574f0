/*
 * Lets a projectile hurt Player 1. It tracks overlap with an object tagged Player1, and unless
 * Player 1 is blocking when Update first sees the contact, it starts one damage burst per entry.
 * Exiting clears once for the next hit.
 */
using UnityEngine;
using System.Collections;

public class ProjectilePlayer2 : MonoBehaviour {

	bool CollisionPlayer1;
	public GameObject damageParticles;
	public float ProjectileattackDamage;
	bool once;


	// Update is called once per frame
	void Update () {

		if (CollisionPlayer1 && !once) { 
			once = true;

			if (!Player1Controller.publicBlock) {
				
				StartCoroutine("HealthReducePlayer1"); }
			
		}

	}
	


	void OnTriggerEnter2D(Collider2D coll)
{
	if (coll.gameObject.tag == "Player1")
	{
		
		CollisionPlayer1 = true;
		
	}	
}

void OnTriggerExit2D(Collider2D coll)
{
	if (coll.gameObject.tag == "Player1")
	{

		
			CollisionPlayer1 = false;
			once = false;
		
	}		
}

	IEnumerator HealthReducePlayer1() {  
		
	
		

		// Particles spawn above Player 1's last published position and follow the object named
		// Player1.
		GameObject damageParticlesClone = (GameObject)Instantiate(damageParticles, new Vector3(Player1Controller.pos.x, Player1Controller.pos.y + 0.5f, 0), damageParticles.transform.rotation);
		
		damageParticlesClone.transform.parent = GameObject.Find("Player1").transform;
		
		
		// Up to ten ticks while overlapping, each rerolled; with 20 damage a full burst removes
		// between 22 and 32 health.
		for (int i = 0; i < 10; i++) {
			
			if (CollisionPlayer1) {
				
				yield return new WaitForSeconds(0.001f);
				Player1Controller.health -= ProjectileattackDamage * Random.Range (1.1f, 1.6f) / 10;
				Destroy( damageParticlesClone,2);
			}	
		}
		
		
	}
}
