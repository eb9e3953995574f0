/*
 * Mirrors red's static cooldown flags onto six red control buttons. Start shows all of them, and
 * every frame Update hides each button whose flag on PlayerRedClean or ProjectileRedClean is true,
 * showing it again once the flag clears.
 */
using UnityEngine;

public class ButtonDisableRB : MonoBehaviour {

    public GameObject AttackR;
    public GameObject BlockR;
    public GameObject LeftR;
    public GameObject JumpR;
    public GameObject RightR;
    public GameObject ProjectileR;
    // Use this for initialization
    void Start () {
        AttackR.SetActive(true);
        BlockR.SetActive(true);
        RightR.SetActive(true);
        LeftR.SetActive(true);
        JumpR.SetActive(true);
        ProjectileR.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
        if (PlayerRedClean.CooldownAttackR)
        {
            AttackR.SetActive(false);
        }
        else
        {
            AttackR.SetActive(true);
        }

        if (PlayerRedClean.CooldownBlockR)
        {
            BlockR.SetActive(false);
        }
        else
        {
            BlockR.SetActive(true);
        }

        // PlayerRedClean clears both walk flags in one shared coroutine, so after a walk in either
        // direction the Left and Right buttons reappear in the same frame.
        if (PlayerRedClean.CooldownWalkLR)
        {
            LeftR.SetActive(false);
        }
        else
        {
            LeftR.SetActive(true);
        }

        if (PlayerRedClean.CooldownWalkRR)
        {
            RightR.SetActive(false);
        }
        else
        {
            RightR.SetActive(true);
        }

        if (ProjectileRedClean.CooldownProject)
        {
            ProjectileR.SetActive(false);
        }
        else
        {
            ProjectileR.SetActive(true);
        }


        if (PlayerRedClean.CooldownJumpR)
        {
            JumpR.SetActive(false);
        }
        else
        {
            JumpR.SetActive(true);
        }
    }
}
