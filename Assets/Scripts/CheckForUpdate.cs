/*
 * Downloads a version number as text, compares it with the hard-coded build version, and either
 * loads the Map1Clean scene at once or shows the update UI and loads that scene 20 seconds later.
 * Start runs as a coroutine that pauses until the download completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class CheckForUpdate : MonoBehaviour
{
	private string latestVersionString = "randomText";    
	public float thisVersionFloat;
	public string dropBoxLatestVersionTXT = "https://files.example/version.txt";

	public GameObject UpdateButton;
    public GameObject UpdateText;
    public GameObject LoadingUp; 
    public GameObject PlayerGreen;
    public GameObject Explosion; 

	public IEnumerator Start()
	{
		// Example: remote text 5.1 exceeds 5.06, so the update branch runs.
		this.thisVersionFloat = 5.06f;

		this.UpdateButton.SetActive(false);
        this.UpdateText.SetActive(false);


        var www = new WWW(this.dropBoxLatestVersionTXT);
        yield return www;
        this.latestVersionString = www.text;
        float latestVersionFloat;
        // Invariant culture reads a dot as the decimal point on any locale; a failed parse leaves
        // 0, which counts as up to date.
        float.TryParse(this.latestVersionString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out latestVersionFloat);

        if (latestVersionFloat <= this.thisVersionFloat)
        {
            Debug.Log("You have the latest version of the game");
            Application.LoadLevel("Map1Clean");

        }
         print(latestVersionFloat);
         print(this.thisVersionFloat);

        if (latestVersionFloat > this.thisVersionFloat)
        {
            Debug.Log("You have outdated version of the game");
            this.UpdateButton.SetActive(true);
            this.UpdateText.SetActive(true);
            this.Explosion.SetActive(true);
            this.LoadingUp.SetActive(false);
            this.PlayerGreen.SetActive(false);
            // The scene loads after the delay whether or not Clicked was pressed.
            StartCoroutine("Wait");
        }

    }

    public void Clicked()
    {

        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
     }

    public IEnumerator Wait()
    {
        yield return new WaitForSeconds(20);
        Application.LoadLevel("Map1Clean");
    }
    /// <summary>
    /// Same as Wait, but with a seven-second delay.
    /// </summary>
    public IEnumerator Wait2()
    {
        yield return new WaitForSeconds(7);
        Application.LoadLevel("Map1Clean");
    }

}
