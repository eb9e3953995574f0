/*
 * Each frame checks both players' static health values. When either drops to zero or below, it
 * fires a death trigger on this object's Animator and, three seconds later, loads the other clean
 * map.
 */
using UnityEngine;
using System.Collections;

public class EndOfTheMatchClean : MonoBehaviour
{
    private Animator anim;
    private bool CallOnce;

    void Start()
    {
        CallOnce = true;
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if (PlayerRedClean.Red_Health <= 0f && CallOnce == true)
        {
            anim.SetTrigger("DieG");
            // Cleared here so that a frame where both healths are zero fires only one trigger and
            // one reload.
            CallOnce = false;
            StartCoroutine("Wait");
        }
        if (PlayerGreenClean.Green_Health <= 0f && CallOnce == true)
        {
            anim.SetTrigger("DieR");
            CallOnce = false;
            StartCoroutine("Wait");
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3);
        if(Application.loadedLevelName == "Map1Clean")
        {
            Application.LoadLevel("Map2Clean");
        }
        if (Application.loadedLevelName == "Map2Clean")
        {
            Application.LoadLevel("Map1Clean");
        }
    }
}
