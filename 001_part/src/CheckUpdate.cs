using UnityEngine;
using System.Collections;

[System.Serializable]
public class CheckUpdate : MonoBehaviour
{

	string latestVersionString = "randomText";
	public float thisVersionFloat;


	public string dropBoxLatestVersionTXT = "https://files.example/version.txt?raw=1";

	public GameObject UpdateButton;
	public GameObject UpdateText;

	public GameObject LoadingUp;
	public GameObject PlayerGreen;


	public IEnumerator Start()
	{
		thisVersionFloat = 5.01f;

		UpdateButton.SetActive (false);
		UpdateText.SetActive (false);

		WWW www = new WWW (dropBoxLatestVersionTXT);

		yield return www;
		latestVersionString = www.text;

		float latestVersionFloat = 3.1415927f;
		latestVersionFloat = float.Parse (latestVersionString, System.Globalization.CultureInfo.InvariantCulture);

		if (latestVersionFloat == thisVersionFloat) {
			Debug.Log ("You have the latest version of the game");
			Application.LoadLevel ("Map1");
		}
		print (latestVersionFloat);
		print (thisVersionFloat);
		if (latestVersionFloat > thisVersionFloat) {
			Debug.Log ("You have outdated version of the game");
			UpdateButton.SetActive (true);
			UpdateText.SetActive (true);
			LoadingUp.SetActive (false);
			PlayerGreen.SetActive (false);
			StartCoroutine ("Wait");
		}
	}


	public void Clicked()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.app");
	}

	public IEnumerator Wait()
	{
		yield return new WaitForSeconds (3);
		Application.LoadLevel ("Map1Clean");
	}
	
	public IEnumerator Wait2()
	{
		yield return new WaitForSeconds (7.0f);
		Application.LoadLevel ("Map1Clean");
	}

}
