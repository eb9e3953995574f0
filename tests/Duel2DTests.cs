/*
 * Tests the 2D fighters Player1Controller and Player2Controller and the CanvasController that ends
 * their match. Duel loads a map and builds each fighter by hand, with an animator, a 2D body and
 * collider, and GroundTag and ProjectileTag children. Setup then fills the same public fields on
 * both controllers through dynamic. Health and stamina are static fields on each controller type,
 * read through the Health and Stamina helpers.
 */
using UnityEngine;
using Xunit;

public class Duel2DTests
{
    /// <summary>
    /// Replaced by every Duel call.
    /// </summary>
    static Player1Controller p1;
    static Player2Controller p2;

    static void Duel(string map = "Map1")
    {
        Host.Load(map);
        // Player1 starts at x 0 and Player2 at x 1, each with its body at y 0.5.
        p1 = Fighter("Player1", 0).AddComponent<Player1Controller>();
        p2 = Fighter("Player2", 1).AddComponent<Player2Controller>();
        // The fields are set before the frame below, so they are in place when the controllers
        // first run.
        Setup(p1);
        Setup(p2);
        Engine.Frame();
    }

    static GameObject Fighter(string name, float x)
    {
        var fighter = Host.Object(name, name);
        fighter.transform.position = new Vector3(x, 0.5f, 0);
        fighter.AddComponent<Animator>();
        fighter.AddComponent<Rigidbody2D>();
        fighter.AddComponent<Collider2D>();
        Host.Object("GroundTag").transform.SetParent(fighter.transform);
        // The ground tag sits half a unit below the body at y 0, and the projectile tag half a
        // unit above it at y 1.
        Find(name + "/GroundTag").position = new Vector3(x, 0, 0);
        Host.Object("ProjectileTag").transform.SetParent(fighter.transform);
        Find(name + "/ProjectileTag").position = new Vector3(x, 1, 0);
        return fighter;
    }

    // The two controllers have the same fields, as the scene file sets them.
    static void Setup(dynamic player)
    {
        player.healthText = Host.Text(player.name + "Health");
        player.staminaText = Host.Text(player.name + "Stamina");
        // The tests count on these costs: an attack takes stamina from 100 to 90, a jump to 95 and
        // a spear throw to 92.
        player.attackStamina = 10;
        player.jumpStamina = 5;
        player.blockStamina = 0.5f;
        player.shootStamina = 8;
        player.jumpVelocity = 8;
        player.coefficientdamage = 10;
        player.damageParticles = Host.Prefab("Particles/Damage");
        player.Spear = Host.Prefab("Spears/Spear");
        // The spear prefab gets a Rigidbody2D because the shoot test reads the clone's velocity
        // from it.
        player.Spear.AddComponent<Rigidbody2D>();
    }

    static Transform Find(string name) => GameObject.Find(name)?.transform;

    /// <summary>
    /// Moving left must set x velocity to -5, turn the sprite and set Walk. A jump on the ground
    /// must set y velocity to 8 and spend 5 stamina. A jump in the air must spend nothing.
    /// </summary>
    [Fact]
    public void MovingButtonsTurnAndJumpOnlyOnTheGroundWithStamina()
    {
        Duel();
        p1.gameObject.SendMessage("StartMoving", -1f);
        Engine.Frame();
        Assert.Equal(-5, p1.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(p1.transform.localScale.x < 0 && Player1Controller.turnedLeft && !Player1Controller.turnedRight);
        Assert.True(p1.GetComponent<Animator>().GetBool("Walk"));

        p1.gameObject.SendMessage("Jump");
        Assert.Equal(8, p1.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(95, Player1Controller.stamina);

        Player1Controller.stamina = 4;
        p1.gameObject.SendMessage("Jump");
        // Raising the body to y 3 and its ground tag to y 2.5 puts the fighter in the air. Stamina
        // staying at 100 after the next jump shows the jump was refused.
        p1.transform.position = new Vector3(0, 3, 0);
        Find("Player1/GroundTag").position = new Vector3(0, 2.5f, 0);
        Engine.Frame();
        Player1Controller.stamina = 100;
        p1.gameObject.SendMessage("Jump");
        Assert.Equal(8, p1.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(100, Player1Controller.stamina);
    }

    /// <summary>
    /// Reads the static field of whichever controller type the player is; any other type reads
    /// Player2Controller.
    /// </summary>
    static float Health(MonoBehaviour player) => player is Player1Controller ? Player1Controller.health : Player2Controller.health;
    static float Stamina(MonoBehaviour player) => player is Player1Controller ? Player1Controller.stamina : Player2Controller.stamina;

    /// <summary>
    /// An attack on a touching foe must cost 10 stamina. Its damage of 11 to 16 must land between
    /// 0.2 s and 0.6 s. A second attack during the cooldown must cost nothing, and a foe that
    /// blocks must take no damage.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AttackHurtsTheTouchingFoeOnceACooldownUnlessItBlocks(bool player1Attacks)
    {
        Duel();
        var (attacker, foe) = player1Attacks ? ((MonoBehaviour)p1, (MonoBehaviour)p2) : (p2, p1);
        // Contact is reported first, so the attack that follows has a foe to reach.
        attacker.gameObject.SendMessage("OnTriggerStay2D", foe.GetComponent<Collider2D>());
        attacker.gameObject.SendMessage("Attack");
        Assert.Equal(90, Stamina(attacker));
        Assert.Equal(new[] { "Attack" }, attacker.GetComponent<Animator>().triggers);
        Engine.Run(0.2);
        Assert.Equal(100, Health(foe));
        Engine.Run(0.4);
        Assert.InRange(Health(foe), 100 - 16.01f, 100 - 10.99f);

        // At 0.6 s the cooldown still runs, so stamina stays at 90.
        attacker.gameObject.SendMessage("Attack");
        Assert.Equal(90, Stamina(attacker));
        Engine.Run(0.3);
        foe.gameObject.SendMessage("StartBlocking", true);
        Engine.Frame();
        // Blocking must slow the foe to speed 3 and start draining its stamina.
        Assert.Equal(3, ((dynamic)foe).speed);
        Assert.True(Stamina(foe) < 100 && foe.GetComponent<Animator>().GetBool("Block"));
        var health = Health(foe);
        attacker.gameObject.SendMessage("Attack");
        Assert.Equal(80, Stamina(attacker));
        Engine.Run(0.6);
        Assert.Equal(health, Health(foe));
        foe.gameObject.SendMessage("StartBlocking", false);
    }

    /// <summary>
    /// Each player's spear must appear between 0.2 s and 0.3 s at the thrower's x. It must fly at
    /// 20 for Player1 and -20 for Player2, and be gone 1.5 s later. Player1 ends at 100 - 8 = 92
    /// stamina.
    /// </summary>
    [Fact]
    public void ShootThrowsASpearTheWayThePlayerFaces()
    {
        Duel();
        foreach (dynamic player in new MonoBehaviour[] { p1, p2 })
        {
            player.gameObject.SendMessage("Shoot");
            Engine.Run(0.2);
            Assert.Null(GameObject.Find("Spear(Clone)"));
            Engine.Run(0.1);
            var spear = GameObject.Find("Spear(Clone)");
            Assert.Equal(player is Player1Controller ? 20 : -20, spear.GetComponent<Rigidbody2D>().velocity.x);
            Assert.Equal(player.transform.position.x, spear.transform.position.x);
            Engine.Run(1.5);
            Assert.Null(GameObject.Find("Spear(Clone)"));
        }
        Assert.Equal(92, Player1Controller.stamina);
    }

    /// <summary>
    /// A PotionRed collider must lift health and stamina from 50 to 70 and remove the potion. The
    /// texts must show both values with one decimal. Leaving the bounds must then show "Health:
    /// 0.0".
    /// </summary>
    [Fact]
    public void PotionHealsLeavingTheBoundsKillsAndTheTextsShowIt()
    {
        Duel();
        Player1Controller.health = 50;
        Player1Controller.stamina = 50;
        var potion = Host.Object("Potion", "PotionRed").AddComponent<Collider2D>();
        p1.gameObject.SendMessage("OnTriggerStay2D", potion);
        Engine.Frame();
        Assert.Equal(70, Player1Controller.health);
        Assert.Null(GameObject.Find("Potion"));
        Assert.Equal("Health: 70.0", p1.healthText.text);
        Assert.Equal("Stamina: 70.0", p1.staminaText.text);

        p1.gameObject.SendMessage("OnTriggerExit2D", Host.Object("Bounds", "OutOfBound").AddComponent<Collider2D>());
        Engine.Frame();
        Assert.Equal("Health: 0.0", p1.healthText.text);
    }

    /// <summary>
    /// Each spear script must hurt the other player by 11 to 16 within 0.5 s. A blocking player
    /// must take no damage.
    /// </summary>
    [Fact]
    public void SpearHurtsTheOtherPlayerUnlessItBlocks()
    {
        Duel();
        foreach (var (victim, spearClass) in new[] { ((MonoBehaviour)p2, typeof(ProjectilePlayer1)), (p1, typeof(ProjectilePlayer2)) })
        {
            foreach (var blocking in new[] { false, true })
            {
                victim.gameObject.SendMessage("StartBlocking", blocking);
                var spear = Host.Object("Spear");
                // The spear script is picked at run time, so the generic AddComponent is called
                // through reflection. The result is kept as dynamic so its fields can be set by
                // name.
                dynamic hit = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(spearClass).Invoke(spear, null);
                hit.damageParticles = Host.Prefab("Particles/Damage");
                hit.ProjectileattackDamage = 10f;
                var before = Health(victim);
                spear.SendMessage("OnTriggerEnter2D", victim.GetComponent<Collider2D>());
                Engine.Run(0.5);
                if (blocking) Assert.Equal(before, Health(victim));
                else Assert.InRange(Health(victim), before - 16.01f, before - 10.99f);
                victim.gameObject.SendMessage("StartBlocking", false);
            }
        }
    }

    /// <summary>
    /// After one fighter's health drops to 0, the canvas must fire the other player's win trigger
    /// and show "Health: 0" with no decimal. It must also remove both controllers. The map must
    /// stay until 2.4 s, and LevelSelect must load by 2.6 s.
    /// </summary>
    [Theory]
    [InlineData("Map1", true)]
    [InlineData("Map3", false)]
    public void MatchEndsWhenAPlayerFallsAndGoesBackToLevelSelect(string map, bool player1Falls)
    {
        Duel(map);
        var canvas = Host.Object("Canvas");
        var anim = canvas.AddComponent<Animator>();
        var controller = canvas.AddComponent<CanvasController>();
        controller.Player1 = p1.gameObject;
        controller.Player2 = p2.gameObject;
        controller.Player1Healthtext = p1.healthText;
        controller.Player2Healthtext = p2.healthText;
        Engine.Frame();
        if (player1Falls) Player1Controller.health = 0;
        else Player2Controller.health = 0;
        Engine.Frame();
        Assert.Equal(new[] { player1Falls ? "Player2Wins" : "Player1Wins" }, anim.triggers);
        Assert.Equal("Health: 0", (player1Falls ? p1.healthText : p2.healthText).text);
        Assert.Null(controller.Player1.GetComponent<Player1Controller>());
        Assert.Null(controller.Player2.GetComponent<Player2Controller>());
        Engine.Run(2.4);
        Assert.Equal(map, Application.loadedLevelName);
        Engine.Run(0.2);
        Assert.Equal("LevelSelect", Application.loadedLevelName);
    }
}
