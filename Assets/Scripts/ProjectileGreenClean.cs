/*
 * Fires green's projectile. Project checks the static cooldown, Green's facing flags and stamina,
 * then spawns a GreenProjectile clone beside this object, sends it sideways, spends 5 stamina and
 * starts a 4 s coroutine that clears the cooldown. ButtonDisableGB reads CooldownProjectG to hide
 * the fire button in the meantime.
 */
using UnityEngine;
using System.Collections;

public class ProjectileGreenClean : MonoBehaviour
{
    GameObject prefab;
    Animator anim;

    public static bool CooldownProjectG;

    float damagetaken;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        CooldownProjectG = false;
        prefab = Resources.Load("GreenProjectile") as GameObject;
    }

    public void Project()
    {
        // The first branch sets CooldownProjectG, so the second check fails and at most one shot
        // fires per call. The check needs 4 stamina but the shot costs 5, so at 4.5 stamina Green
        // is left at -0.5 until PlayerGreenClean's next Update clamps it to 0.
        if (CooldownProjectG == false && PlayerGreenClean.rightG && PlayerGreenClean.Green_Mana >= 4)
        {
            ProjectRight();
        }

        if (CooldownProjectG == false && PlayerGreenClean.leftG && PlayerGreenClean.Green_Mana >= 4)
        {
            ProjectLeft();
        }
    }

    void ProjectRight()
    {
        CooldownProjectG = true;
        GameObject clone = Instantiate(prefab) as GameObject;
        Rigidbody Projectilerigid = clone.GetComponent<Rigidbody>();
        // The clone lives for 1.5 s, so at 18.5 units per second it travels about 27.75 units.
        Destroy(clone, 1.5f);
        clone.transform.localScale = new Vector3(2, 2, 1);
        clone.transform.position = this.transform.position + new Vector3(.4f, 1.4f, 0);
        Projectilerigid.velocity = new Vector3(18.5f, 0, 0);
        anim.SetTrigger("Project1");
        StartCoroutine("Wait");
        PlayerGreenClean.Green_Mana -= 5f;
    }

    void ProjectLeft()
    {
        CooldownProjectG = true;
        GameObject clone = Instantiate(prefab) as GameObject;
        Rigidbody Projectilerigid = clone.GetComponent<Rigidbody>();
        Destroy(clone, 1.5f);
        // A negative x scale mirrors the clone for leftward shots. It spawns 0.4 units ahead and
        // 1.4 units up.
        clone.transform.localScale = new Vector3(-2, 2, 1);
        clone.transform.position = this.transform.position + new Vector3(-.4f, 1.4f, 0);
        Projectilerigid.velocity = new Vector3(-18.5f, 0, 0);
        PlayerGreenClean.Green_Mana -= 5f;
        anim.SetTrigger("Project1");
        StartCoroutine("Wait");
    }

    /// <summary>
    /// The 4 s cooldown outlasts the 1.5 s clone lifetime, so this script never has two of its
    /// projectiles alive at once.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(4f);
        CooldownProjectG = false;
    }

}
