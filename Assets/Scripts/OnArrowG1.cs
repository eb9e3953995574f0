/*
 * Drains Red's shared health on each physics step that a Red-tagged collider stays inside this
 * trigger. Unless Red is blocking, it also spawns a one-second damage effect at Red's last
 * recorded position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnArrowG1 : MonoBehaviour {
    GameObject DamageParticle;

    // Use this for initialization
    void Start()
    {
        DamageParticle = Resources.Load("Damage") as GameObject;
    }

    void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "Red")
        {
            if (!PlayerRedClean.CooldownBlockR)
            {
                GameObject Damage = Instantiate(DamageParticle) as GameObject;
                Destroy(Damage, 1f);
                Damage.transform.position = PlayerRedClean.posR - new Vector3(0, 0, -4);
                // Unblocked, each step costs 0.048 / 2.3 ≈ 0.0209. Blocked, it costs 0.048 / 100 =
                // 0.00048.
                PlayerRedClean.Red_Health -= PlayerRedClean.Red_Attack_Damage / 2.3f;

            }

            if (PlayerRedClean.CooldownBlockR)
            {
                PlayerRedClean.Red_Health -= PlayerRedClean.Red_Attack_Damage / 100;
            }
        }
    }
}
