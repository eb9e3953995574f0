/*
 * Runs one arrow shower per scene start: after a random wait it fires the Shake trigger on the
 * animator, pauses 0.7 seconds, then spawns arrow copies at the drop point's height at short
 * random intervals, each removed after two seconds.
 */
using UnityEngine;
using System.Collections;

public class ArrowDrop : MonoBehaviour {

	public GameObject arrow;
	public GameObject arrowDrop;
	public float whenarrowDrop;
	public Animator anim;

	// Use this for initialization
	void Start () {
		
		// Integer overload, so the delay is a whole number of seconds from 5 to 24.
		whenarrowDrop = Random.Range (5,25);
		StartCoroutine ("Droping");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator Droping () {

		yield return new WaitForSeconds (whenarrowDrop);
		anim.SetTrigger ("Shake");

		yield return new WaitForSeconds (0.7f);

		for (int i = 0 ; i < Random.Range (15,25); i++) {
		
			yield return new WaitForSeconds (Random.RandomRange (0.05f,0.2f));
			// A ±3.5 range is scaled by a 0–1 value, so arrows cluster near the drop point's x;
			// e.g. 2.0 × 0.5 lands 1 unit right.
			GameObject InsArrow = Instantiate (arrow, new Vector3(arrowDrop.transform.position.x + Random.Range(-3.5f,3.5f)* Random.value, arrowDrop.transform.position.y,0),
		                          transform.rotation) as GameObject;

			Destroy (InsArrow,2);	
		}

		yield return new WaitForSeconds (0.5f);
	
	}
	
}
