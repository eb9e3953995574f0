/*
 * Seven seconds after Start, a coroutine loads the Map1Clean scene; Update is empty.
 */
using UnityEngine;
using System.Collections;

public class Wait : MonoBehaviour
{

    void Start()
    {
        StartCoroutine("Wait2");
    }

    void Update()
    {

    }

    IEnumerator Wait2()
    {
        yield return new WaitForSeconds(7);
        Application.LoadLevel("Map1Clean");
    }
}
