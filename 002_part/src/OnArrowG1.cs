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
            if (!PlayerBluetooth.Red_Block)
            {
                GameObject Damage = Instantiate(DamageParticle) as GameObject;
                Destroy(Damage, 1f);
                Damage.transform.position = PlayerBluetooth.posRed - new Vector3(0, 0, -4);
                PlayerBluetooth.Red_Health -= PlayerBluetooth.Red_Attack_Damage / 2.3f;

            }

            if (PlayerBluetooth.Red_Block)
            {
                PlayerBluetooth.Red_Health -= PlayerBluetooth.Red_Attack_Damage / 100;
            }
        }
    }
}
