using UnityEngine;
using UnityEngine.SceneManagement;

public class OnArrow1 : MonoBehaviour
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
            if (!PlayerBluetooth.Green_Block)
            {
                GameObject Damage = Instantiate(DamageParticle) as GameObject;
                Destroy(Damage, 1f);
                Damage.transform.position = PlayerBluetooth.posGreen - new Vector3(0, 0, -4);
                PlayerBluetooth.Green_Health -= PlayerBluetooth.Green_Attack_Damage / 4;

            }

            if (PlayerBluetooth.Green_Block)
            {
                PlayerBluetooth.Green_Health -= PlayerBluetooth.Red_Attack_Damage / 100;
            }

        }

    }
}
