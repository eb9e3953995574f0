/*
 * Gates entry to the level select on a remote version check. Start downloads a text file holding a
 * version number and parses it, then Update compares it with ThisVersionFloat. An equal or older
 * remote version moves on after one second, while a newer one shows the update button and text,
 * whose Clicked handler opens the store page. A download error also moves on, and a five-second
 * fallback loads LevelSelect regardless of the outcome.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public partial class CheckUpdate : MonoBehaviour {

	
	string latestVersionString;
	float latestVersionFloat;
	bool finished = false;
	public float ThisVersionFloat;
	public GameObject UpdateButton;
	public GameObject UpdateText;
	public GameObject LoadingUp;
	public GameObject PlayerRed;

	private string dropBoxLatestVersionTXT = "https://updates.example/version.txt";



	IEnumerator Start () {

		// Started before the download so the scene still changes after five seconds if the request
		// hangs or the text fails to parse.
		StartCoroutine ("LoadMapDelay");
		
		UpdateButton.SetActive (false);
		UpdateText.SetActive (false);
		
		WWW www = new WWW(dropBoxLatestVersionTXT);
		yield return www;
		if(www.error == null) {
			latestVersionString = www.text;
			print(latestVersionString);
			// Invariant culture makes the dot the decimal separator on any device locale;
			// non-numeric text throws here, ending the coroutine with finished still false.
			latestVersionFloat = float.Parse(latestVersionString, CultureInfo.InvariantCulture);
			print(latestVersionFloat);
			finished = true;

		}
		else { StartCoroutine ("LoadMap"); }


		}
	
	// Update is called once per frame
	void Update () {
		if(!finished) return;
		if (ThisVersionFloat == latestVersionFloat) { StartCoroutine("LoadMap");}
		print(latestVersionFloat); 
		print(ThisVersionFloat);
		// E.g. this build at 1.0 against a remote 1.1 shows the update prompt and hides the
		// loading visuals.
		if (ThisVersionFloat < latestVersionFloat) {
			
		UpdateButton.SetActive(true);
		UpdateText.SetActive(true);
		PlayerRed.SetActive(false);
		
		LoadingUp.SetActive(false);
		StartCoroutine("LoadMapDelay");
		}

		if (ThisVersionFloat > latestVersionFloat) {StartCoroutine ("LoadMap");}
		
	}
	public void Clicked () {

		// Opens the store page, then leaves for LevelSelect at once.
		Application.OpenURL ("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
		Application.LoadLevel ("LevelSelect");
	
	}
	
	IEnumerator LoadMap () {

		yield return new WaitForSeconds (1);

		Application.LoadLevel ("LevelSelect");


	}

	IEnumerator LoadMapDelay () {
		
		yield return new WaitForSeconds (5);
		
		Application.LoadLevel ("LevelSelect");
		
		
	}

}
