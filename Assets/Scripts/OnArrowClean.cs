/*
 * For every physics step that a Green-tagged collider stays inside this trigger, Green takes
 * either a full hit with a damage effect or, while Green's block flag is set, a much smaller hit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnArrowClean : MonoBehaviour
{
    GameObject DamageParticle;

    // Use this for initialization
    void Start()
    {
        DamageParticle = Resources.Load("Damage") as GameObject;
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Green")
        {
            if (!PlayerGreenClean.CooldownBlockG)
            {
                Damage();
            }

            if (PlayerGreenClean.CooldownBlockG)
            {
                PlayerGreenClean.Green_Health -= PlayerRedClean.Red_Attack_Damage / 100;
            }

        }

    }

    void Damage()
    {
        
        GameObject Damage = Instantiate(DamageParticle) as GameObject;
        Destroy(Damage, 1f);
        // Subtracting (0, 0, -4) adds 4 on z, so a Green position of (1, 0, 0) places the effect
        // at (1, 0, 4).
        Damage.transform.position = PlayerGreenClean.pos - new Vector3(0, 0, -4);
        // Each step costs 0.048 / 2.3 ≈ 0.0209 health, about 44 times the blocked rate of 0.00048.
        PlayerGreenClean.Green_Health -= PlayerGreenClean.Green_Attack_Damage / 2.3f;


    }
}
