/*
 * Two coroutines pause for a fixed number of seconds, then load the Map1Clean scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class CheckUpdate : MonoBehaviour
{

	public float thisVersionFloat;

	public GameObject PlayerGreen;

	/// <summary>
	/// Runs only through StartCoroutine; calling it directly just builds the iterator.
	/// </summary>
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
