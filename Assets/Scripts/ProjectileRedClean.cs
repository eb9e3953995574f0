/*
 * Fires red's projectile. Project checks the static cooldown, Red's facing flags and stamina, then
 * spawns a RedProjectile clone 0.4 units ahead and 1.4 up, gives it 18.5 units per second
 * sideways, spends 5 stamina and starts a 4 s coroutine that clears CooldownProject, which
 * ButtonDisableRB reads.
 */
using UnityEngine;
using System.Collections;

public class ProjectileRedClean : MonoBehaviour {
    GameObject prefab;
    Animator anim;

    public static bool CooldownProject;

    // Use this for initialization
    void Start () {
       anim = GetComponent<Animator>();
       CooldownProject = false;
        prefab = Resources.Load("RedProjectile") as GameObject;
	}

    public void Project()
    {
        // ProjectRight sets the cooldown before the second check, so one call fires at most once.
        // The check needs 4 stamina while the shot costs 5, so at 4.2 stamina Red drops to -0.8
        // until HealthChecks clamps it to 0.
        if(CooldownProject == false && PlayerRedClean.rightR && PlayerRedClean.Red_Mana >= 4)
        {
            ProjectRight();
        }

        if (CooldownProject == false && PlayerRedClean.leftR && PlayerRedClean.Red_Mana >= 4)
        {
            ProjectLeft();
        }
    }

    void ProjectRight()
    {
        CooldownProject = true;
        GameObject clone = Instantiate(prefab) as GameObject;
        Rigidbody Projectilerigid = clone.GetComponent<Rigidbody>();
        // The clone lives for 1.5 s, covering about 27.75 units at 18.5 units per second.
        Destroy(clone, 1.5f);
        clone.transform.localScale = new Vector3(2, 2, 1);
        clone.transform.position = this.transform.position + new Vector3(.4f, 1.4f, 0);
        Projectilerigid.velocity = new Vector3(18.5f, 0, 0);
        PlayerRedClean.Red_Mana -= 5;
        anim.SetTrigger("Project");
        StartCoroutine("Wait");
    }

    void ProjectLeft()
    {
        CooldownProject = true;
        GameObject clone = Instantiate(prefab) as GameObject;
        Rigidbody Projectilerigid = clone.GetComponent<Rigidbody>();
        Destroy(clone, 1.5f);
        // A negative x scale mirrors the clone to face left.
        clone.transform.localScale = new Vector3(-2, 2, 1);
        clone.transform.position = this.transform.position + new Vector3(-.4f, 1.4f, 0);
        Projectilerigid.velocity = new Vector3(-18.5f, 0, 0);
        PlayerRedClean.Red_Mana -= 5;
        anim.SetTrigger("Project");
        StartCoroutine("Wait");
    }

    /// <summary>
    /// The 4 s cooldown is longer than the 1.5 s clone lifetime, so this script never has two of
    /// its projectiles alive at once.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(4f);
        CooldownProject = false;
    }

}
