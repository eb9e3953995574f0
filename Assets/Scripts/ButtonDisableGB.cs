/*
 * Shows or hides six green control buttons so each is visible only while its matching static
 * cooldown flag on PlayerGreenClean or ProjectileGreenClean is false. Start makes all six visible.
 * Update then re-reads the flags every frame, so a button disappears in the frame its action
 * starts a cooldown and returns in the frame the owning coroutine clears it.
 */
using UnityEngine;

public class ButtonDisableGB : MonoBehaviour {

    public GameObject AttackG;
    public GameObject BlockG;
    public GameObject LeftG;
    public GameObject JumpG;
    public GameObject RightG;
    public GameObject ProjectileG;

	// Use this for initialization
	void Start () {
        AttackG.SetActive(true);
        BlockG.SetActive(true);
        RightG.SetActive(true);
        LeftG.SetActive(true);
        JumpG.SetActive(true);
        ProjectileG.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	    // Each block maps one flag to one button. Stamina is not checked, so a button can be
	    // visible while its action is still refused for lack of stamina.
	    if(PlayerGreenClean.CooldownAttackG)
        {
            AttackG.SetActive(false);
        }
        else
        {
            AttackG.SetActive(true);
        }

        if (PlayerGreenClean.CooldownBlockG)
        {
            BlockG.SetActive(false);
        }
        else
        {
            BlockG.SetActive(true);
        }

        if (PlayerGreenClean.CooldownWalkLG)
        {
            LeftG.SetActive(false);
        }
        else
        {
            LeftG.SetActive(true);
        }

        if (PlayerGreenClean.CooldownWalkRG)
        {
            RightG.SetActive(false);
        }
        else
        {
            RightG.SetActive(true);
        }

        if (ProjectileGreenClean.CooldownProjectG)
        {
            ProjectileG.SetActive(false);
        }
        else
        {
            ProjectileG.SetActive(true);
        }
        
        if(PlayerGreenClean.CooldownJumpG)
        {
            JumpG.SetActive(false);
        }
        else
        {
            JumpG.SetActive(true);
        }


	}
}
