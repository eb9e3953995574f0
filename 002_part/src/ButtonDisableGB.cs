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
	    if(PlayerBluetooth.CooldownAttackGreen)
        {
            AttackG.SetActive(false);
        }
        else
        {
            AttackG.SetActive(true);
        }

        if (PlayerBluetooth.CooldownBlockGreen)
        {
            BlockG.SetActive(false);
        }
        else
        {
            BlockG.SetActive(true);
        }

        if (PlayerBluetooth.CooldownWalkLGreen)
        {
            LeftG.SetActive(false);
        }
        else
        {
            LeftG.SetActive(true);
        }

        if (PlayerBluetooth.CooldownWalkRGreen)
        {
            RightG.SetActive(false);
        }
        else
        {
            RightG.SetActive(true);
        }

        if (PlayerBluetooth.CooldownProjectGreen)
        {
            ProjectileG.SetActive(false);
        }
        else
        {
            ProjectileG.SetActive(true);
        }
        
        if(PlayerBluetooth.CooldownJumpGreen)
        {
            JumpG.SetActive(false);
        }
        else
        {
            JumpG.SetActive(true);
        }


	}
}
