/*
 * Two public methods, each loading a different starting map by scene name.
 */
using UnityEngine;

public class OpeningScene : MonoBehaviour
{
    public void Original()
    {
        Application.LoadLevel("Map1Clean");
    }
    public void Evolution()
    {
        Application.LoadLevel("Map1Bot");
    }
}
