/*
 * Forces landscape-left screen orientation once, when this object's Start runs.
 */
using UnityEngine;

public class ScreenRotation : MonoBehaviour
{
    void Start()
        {
          Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
 
}
