/*
 * Tests the clean duel scenes. They press each fighter's buttons and check the mana cost, the
 * animator trigger, the velocity and the cooldown. They also cover contact damage, potions, the
 * bounds, projectiles, arrow rain, match end and the hiding of buttons. Most tests begin with
 * Duel, which runs the clock on, loads a map and builds a CleanDuelScene into the static scene
 * field. The helpers Fighter, Mana, Health and Anim read that scene and the static fields of
 * PlayerRedClean and PlayerGreenClean. This state lives in static fields, so each Duel call
 * replaces what the last test left behind.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CleanDuelTests
{
    /// <summary>
    /// Replaced on every Duel call, so the helpers always refer to the fighters and buttons of the
    /// most recently loaded map.
    /// </summary>
    static CleanDuelScene scene;

    static void Duel(string map = "Map1Clean")
    {
        // As the 3 s wait at a match's end does, the last scene's cooldowns run out before the next loads.
        Engine.Run(4.1);
        Host.Load(map);
        scene = new CleanDuelScene();
        // One frame passes before any test sends a button, so the new scene's objects have run
        // once.
        Engine.Frame();
    }

    /// <summary>
    /// Any side other than "Red" counts as Green, here and in Mana, Health and Anim.
    /// </summary>
    static GameObject Fighter(string side) => side == "Red" ? scene.Red : scene.Green;
    static float Mana(string side) => side == "Red" ? PlayerRedClean.Red_Mana : PlayerGreenClean.Green_Mana;
    static float Health(string side) => side == "Red" ? PlayerRedClean.Red_Health : PlayerGreenClean.Green_Health;
    static Animator Anim(string side) => Fighter(side).GetComponent<Animator>();

    /// <summary>
    /// One press must spend the given mana, fire the given trigger once and set the velocity. Walks
    /// must also turn the sprite. The same press must then be refused just before the cooldown ends
    /// and accepted just after it.
    /// </summary>
    [Theory]
    [InlineData("Red", "AttackRed", 6, "Attack", 0.8, 0, 0)]
    [InlineData("Red", "BlockRed", 3, "Shielding", 1.5, 0, 0)]
    [InlineData("Red", "JumpRed", 3, "Jump", 1.5, 0, 7)]
    [InlineData("Red", "WalkLeftRed", 0, "Walking", 0.45, -5, 0)]
    [InlineData("Red", "WalkRightRed", 0, "Walking", 0.45, 5, 0)]
    [InlineData("Green", "AttackGreen", 6, "Attack1", 0.8, 0, 0)]
    [InlineData("Green", "BlockGreen", 3, "Shielding1", 1.5, 0, 0)]
    [InlineData("Green", "JumpGreen", 3, "Jump1", 1.5, 0, 7)]
    [InlineData("Green", "WalkLeftGreen", 0, "Walking1", 0.45, -5, 0)]
    [InlineData("Green", "WalkRightGreen", 0, "Walking1", 0.45, 5, 0)]
    public void ButtonCostsManaAnimatesAndWaitsItsCooldown(string side, string button, float cost, string trigger, double cooldown, float vx, float vy)
    {
        Duel();
        var mana = Mana(side);
        Fighter(side).SendMessage(button);
        // Compared to 3 decimal places, since mana is a float that may be reduced by fractional
        // amounts.
        Assert.Equal(mana - cost, Mana(side), 3);
        Assert.Equal(new[] { trigger }, Anim(side).triggers);
        var velocity = Fighter(side).GetComponent<Rigidbody>().velocity;
        Assert.Equal((vx, vy), (velocity.x, velocity.y));
        // Walking left must leave a negative x scale and walking right a positive one.
        if (vx != 0) Assert.Equal(vx < 0, Fighter(side).transform.localScale.x < 0);

        // For an attack with a 0.8 s cooldown, the second press comes at 0.75 s and must add no
        // trigger. The third comes at 0.85 s and must add a second trigger.
        Engine.Run(cooldown - 0.05);
        Fighter(side).SendMessage(button);
        Assert.Single(Anim(side).triggers);
        Engine.Run(0.1);
        Fighter(side).SendMessage(button);
        Assert.Equal(2, Anim(side).triggers.Count);
    }

    /// <summary>
    /// Contact alone does no damage. After an attack, contact costs the foe 0.048 health. Once the
    /// foe blocks, the same contact costs 0.0048, a tenth as much.
    /// </summary>
    [Theory]
    [InlineData("Red", "AttackRed", "BlockGreen", "Green")]
    [InlineData("Green", "AttackGreen", "BlockRed", "Red")]
    public void AttackHurtsTheTouchingFoeATenthWhenItBlocks(string side, string attack, string block, string foe)
    {
        Duel();
        scene.Touch();
        Assert.Equal(100, Health(foe));
        Fighter(side).SendMessage(attack);
        scene.Touch();
        Assert.Equal(100 - 0.048f, Health(foe), 4);
        Fighter(foe).SendMessage(block);
        scene.Touch();
        Assert.Equal(100 - 0.048f - 0.0048f, Health(foe), 4);
    }

    /// <summary>
    /// Writes both health and mana of one side in a single tuple assignment.
    /// </summary>
    static void Set(string side, float health, float mana)
    {
        if (side == "Red") (PlayerRedClean.Red_Health, PlayerRedClean.Red_Mana) = (health, mana);
        else (PlayerGreenClean.Green_Health, PlayerGreenClean.Green_Mana) = (health, mana);
    }

    [Theory]
    [InlineData("Red", "AttackRed", "BlockRed", "JumpRed", "WalkLeftRed")]
    [InlineData("Green", "AttackGreen", "BlockGreen", "JumpGreen", "WalkLeftGreen")]
    public void ButtonsAreRefusedShortOfManaOrWhileAPotionFreezes(string side, string attack, string block, string jump, string walk)
    {
        Duel();
        Set(side, 100, 2);
        // With mana 2, every one of these is short: attack costs 6 and block and jump cost 3, so
        // no trigger may fire.
        foreach (var button in new[] { attack, block, jump }) Fighter(side).SendMessage(button);
        Assert.Empty(Anim(side).triggers);

        Set(side, 50, 50);
        var potion = Host.Object("Potion" + side, "Potion" + side);
        if (side == "Red") scene.RedPlayer.PotionRed = potion;
        else scene.GreenPlayer.PotionGreen = potion;
        Fighter(side).SendMessage("OnTriggerEnter", potion.AddComponent<Collider>());
        // Health and mana each rise by 30, from 50 to 80, as soon as the trigger message arrives,
        // before any frame runs.
        Assert.Equal((80, 80), (Health(side), Mana(side)));
        // The potion's removal and the Healing effect are checked only after a frame.
        Engine.Frame();
        Assert.Null(GameObject.Find("Potion" + side));
        Assert.NotNull(GameObject.Find("Healing(Clone)"));
        // Walking is still refused at 1.4 s and accepted at 1.5 s, so the freeze ends between the
        // two.
        Engine.Run(1.4);
        Fighter(side).SendMessage(walk);
        Assert.Empty(Anim(side).triggers);
        Engine.Run(0.1);
        Fighter(side).SendMessage(walk);
        Assert.Single(Anim(side).triggers);
    }

    [Theory]
    [InlineData("Red")]
    [InlineData("Green")]
    public void LeavingTheBoundsKillsAndTheTextsShowHealthAndStamina(string side)
    {
        Duel();
        // The exit is from a collider tagged OutOfBound, and the texts are read one frame later.
        Fighter(side).SendMessage("OnTriggerExit", Host.Object("Bounds", "OutOfBound").AddComponent<Collider>());
        Engine.Frame();
        var texts = side == "Red"
            ? (scene.RedPlayer.RedHealthText.text, scene.RedPlayer.RedManaText.text)
            : (scene.GreenPlayer.GreenHealthText.text, scene.GreenPlayer.GreenManaText.text);
        // Health shows as 0.0 and stamina shows the current mana, each with one decimal.
        Assert.Equal(("Health: 0.0", "Stamina: " + Mana(side).ToString("0.0")), texts);
    }

    /// <summary>
    /// Sends Project and returns the velocity of the side's projectile clone. It returns the zero
    /// vector when no such clone is found.
    /// </summary>
    static Vector3 Fire(string side)
    {
        Fighter(side).SendMessage("Project");
        return GameObject.Find(side + "Projectile(Clone)")?.GetComponent<Rigidbody>().velocity ?? default;
    }

    /// <summary>
    /// Red's shot flies at +18.5 on x, costs 5 mana and fires the Project trigger. Green's flies at
    /// -18.5. The cooldown lasts 4 s even though the projectile is gone after 2 s.
    /// </summary>
    [Fact]
    public void ProjectileFliesTheWayThePlayerFacesAndWaitsFourSeconds()
    {
        Duel();
        var mana = Mana("Red");
        Assert.Equal(18.5f, Fire("Red").x);
        Assert.Equal(mana - 5, Mana("Red"), 3);
        Assert.Equal(new[] { "Project" }, Anim("Red").triggers);
        Assert.Equal(-18.5f, Fire("Green").x);
        // At 2 s the projectile is gone, yet Project still adds no trigger. At 4.1 s a new shot
        // flies again.
        Engine.Run(2);
        Assert.Null(GameObject.Find("RedProjectile(Clone)"));
        scene.Red.SendMessage("Project");
        Assert.Single(Anim("Red").triggers);
        Engine.Run(2.1);
        Assert.Equal(18.5f, Fire("Red").x);

        // In Map1Bot Green faces right; in the next duel it faces left again.
        Duel("Map1Bot");
        // The rightG and leftG flags show which way Green faces. The next Map1Clean duel must flip
        // it back to shooting left.
        Assert.True(PlayerGreenClean.rightG && !PlayerGreenClean.leftG);
        Assert.Equal(18.5f, Fire("Green").x);
        Duel();
        Assert.Equal(-18.5f, Fire("Green").x);
    }

    /// <summary>
    /// Test marker put on the arrow prefab. Each started arrow records itself in the static list
    /// and counts its frames, so frames times Engine.FrameTime gives its lifetime.
    /// </summary>
    class Arrow : MonoBehaviour
    {
        public static readonly List<Arrow> dropped = new List<Arrow>();
        public int frames;
        void Start() => dropped.Add(this);
        void Update() => frames++;
    }

    /// <summary>
    /// Builds an ArrowDrop by hand. There is no Shake trigger by 4.9 s, there is one by 24.9 s, and
    /// by 35 s it has dropped 15 to 25 arrows that each last about 2 s.
    /// </summary>
    [Fact]
    public void ArrowRainShakesThenDropsFifteenToTwentyFiveArrowsThatVanish()
    {
        Host.Load("Map1Clean");
        var arrow = Host.Prefab("Arrows/Arrow");
        arrow.AddComponent<Arrow>();
        var drop = Host.Object("ArrowDrop").AddComponent<ArrowDrop>();
        drop.anim = drop.gameObject.AddComponent<Animator>();
        drop.arrow = arrow;
        drop.arrowDrop = Host.Object("DropPoint");
        // The list is static and keeps arrows from any earlier run, so it is emptied before the
        // clock starts.
        Arrow.dropped.Clear();
        Engine.Run(4.9);
        Assert.Empty(drop.anim.triggers);
        Engine.Run(24.9 - 4.9);
        Assert.Equal(new[] { "Shake" }, drop.anim.triggers);
        Engine.Run(35 - 24.9);
        Assert.InRange(Arrow.dropped.Count, 15, 25);
        // Each arrow must vanish after 2 s, within 0.03 s below or 0.01 s above.
        Assert.All(Arrow.dropped, a => Assert.InRange(a.frames * Engine.FrameTime, 1.97, 2.01));
    }

    /// <summary>
    /// Each of four arrow scripts must hurt a fighter that does not block more than ten times as
    /// much as one that blocks. The blocked hit must still do some damage, and a Damage clone must
    /// appear.
    /// </summary>
    [Fact]
    public void ArrowHurtsTheFighterItTouchesMuchLessWhileItBlocks()
    {
        void Hits<T>(string side, string block) where T : MonoBehaviour, new()
        {
            // Every call starts a fresh duel, so one arrow script's hits never carry over to the
            // next.
            Duel();
            var arrow = Host.Object("Arrow");
            arrow.AddComponent<T>();
            // The arrow gets a frame to run before it is made to touch the fighter.
            Engine.Frame();
            var health = Health(side);
            arrow.SendMessage("OnTriggerStay", Fighter(side).GetComponent<Collider>());
            var hit = health - Health(side);
            Fighter(side).SendMessage(block);
            health = Health(side);
            arrow.SendMessage("OnTriggerStay", Fighter(side).GetComponent<Collider>());
            var blocked = health - Health(side);
            Assert.True(blocked > 0 && hit > 10 * blocked, typeof(T).Name);
            Assert.NotNull(GameObject.Find("Damage(Clone)"));
        }
        Hits<OnArrowClean>("Green", "BlockGreen");
        Hits<OnArrow1>("Green", "BlockGreen");
        Hits<OnArrowGClean>("Red", "BlockRed");
        Hits<OnArrowG1>("Red", "BlockRed");
    }

    /// <summary>
    /// When a fighter's health is set to 0, the Canvas fires the given trigger: DieG when Red falls
    /// and DieR when Green falls. The same map stays at 2.9 s and the other map loads by 3.1 s.
    /// </summary>
    [Theory]
    [InlineData("Map1Clean", "Red", "DieG", "Map2Clean")]
    [InlineData("Map2Clean", "Green", "DieR", "Map1Clean")]
    public void MatchEndsWhenAFighterFallsAndTheOtherMapFollows(string map, string fallen, string trigger, string next)
    {
        Duel(map);
        if (fallen == "Red") PlayerRedClean.Red_Health = 0;
        else PlayerGreenClean.Green_Health = 0;
        Engine.Frame();
        Assert.Equal(new[] { trigger }, GameObject.Find("Canvas").GetComponent<Animator>().triggers);
        Engine.Run(2.9);
        Assert.Equal(map, Application.loadedLevelName);
        Engine.Run(0.2);
        Assert.Equal(next, Application.loadedLevelName);
    }

    [Theory]
    [InlineData("Red", "AttackRed", "BlockRed", "JumpRed", "WalkLeftRed", "WalkRightRed")]
    [InlineData("Green", "AttackGreen", "BlockGreen", "JumpGreen", "WalkLeftGreen", "WalkRightGreen")]
    public void EachButtonIsHiddenWhileItsCooldownRuns(string side, params string[] buttons)
    {
        Duel();
        foreach (var button in buttons.Append("Project")) Fighter(side).SendMessage(button);
        // Lists the inactive buttons in scene.Buttons order. Each name has its last character
        // dropped, so a button named X plus one character reports as X.
        string Hidden() => string.Join(" ", scene.Buttons.Where(b => !b.activeSelf).Select(b => b.name.Substring(0, b.name.Length - 1)));
        Engine.Frame();
        // Right after the presses, all six buttons are hidden. Left and Right return by 0.5 s,
        // Attack and Block by 0.9 s, Jump by 1.6 s and Projectile by 4.1 s.
        Assert.Equal("Attack Block Left Jump Right Projectile", Hidden());
        Engine.Run(0.5);
        Assert.Equal("Attack Block Jump Projectile", Hidden());
        Engine.Run(0.4);
        Assert.Equal("Jump Projectile", Hidden());
        Engine.Run(0.7);
        Assert.Equal("Projectile", Hidden());
        Engine.Run(2.5);
        Assert.Equal("", Hidden());
    }
}
