using UnityEngine;

public class Initialisation : MonoBehaviour {

	void Start () {

	
		// Locks the screen to landscape-left when this object starts.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
	}
	
	// Update is called once per frame
	void Update () {

	}
}
