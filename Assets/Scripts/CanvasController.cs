/*
 * Ends a round by checking both players' shared health values each frame. On the first one at or
 * below zero it fires the matching win trigger on this object's animator and removes both player
 * controller components. After 2.5 seconds it returns to LevelSelect, and Once keeps this from
 * repeating.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CanvasController : MonoBehaviour {

	private Animator anim;
	private bool Once;

	public GameObject Player1;
	public GameObject Player2;
	public Text Player1Healthtext;
	public Text Player2Healthtext;

	// Use this for initialization
	void Start () {

		anim = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update () {

		if (Player1Controller.health <= 0) {
			Player1Healthtext.text = "Health: 0";
			if (!Once) {

			anim.SetTrigger ("Player2Wins");
			Once = true;
			StartCoroutine ("LoadLevel");
			Destroy (Player1.GetComponent<Player1Controller> ());
			Destroy (Player2.GetComponent<Player2Controller> ());

			}
		}

		// Checked after Player 1's branch, so if both healths reach zero in the same frame Once is
		// already set and Player 2 is declared the winner.
		if (Player2Controller.health <= 0 && !Once) {
			Player2Healthtext.text = "Health: 0";
			anim.SetTrigger ("Player1Wins");
			Once = true;
			StartCoroutine ("LoadLevel");
			Destroy (Player1.GetComponent<Player1Controller>());
			Destroy (Player2.GetComponent<Player2Controller>());

		}
	}


	IEnumerator LoadLevel () {
		
		yield return new WaitForSeconds (2.5f);

		// Only Map1, Map2 and Map3 lead back to LevelSelect; from any other scene the coroutine
		// ends without loading.
		if (Application.loadedLevelName == "Map2") {

			Application.LoadLevel ("LevelSelect");

		}


		if (Application.loadedLevelName == "Map1") {

			Application.LoadLevel ("LevelSelect");

		}
		
		if (Application.loadedLevelName == "Map3") {
			
			Application.LoadLevel ("LevelSelect");
			
		}

	}

}
