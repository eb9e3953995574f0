// Plays the engine's part for the Clean duel scene Map1Clean: builds the objects its scene file would hold,
// then presses on-screen buttons and lets time pass as standard input says, one line at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Application.LoadLevel("Map1Clean");
// The level switch takes effect at the end of a frame, and that step first removes every root
// object. Running this frame before the scene is built keeps the new objects alive and makes
// loadedLevelName read Map1Clean.
Engine.Frame();
var scene = new CleanDuelScene();
// This frame calls Start on each behaviour of the built scene and begins any coroutine it returns,
// all before any input is read. The prefabs held in Resources are not roots, so they are skipped.
Engine.Frame();

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A line with any other number of words gets this reply and is skipped, with no time passing.
    if (words.Length != 2) { Console.WriteLine("Say '<object> <method>' or 'wait <seconds>'."); continue; }
    // Pressing a button, or naming an object that is not found, still lets one frame pass.
    var frames = 1;
    // Seconds become whole frames of 0.02 s each, so wait 1.5 gives 75 frames. A zero or negative
    // time gives no frame. If the second word is not a number, wait is looked up as an object
    // name.
    if (words[0] == "wait" && double.TryParse(words[1], out var seconds))
        frames = (int)Math.Round(seconds / Engine.FrameTime);
    else if (GameObject.Find(words[0]) is GameObject target)
        target.SendMessage(words[1]);
    else
        Console.WriteLine("No object named " + words[0] + ".");
    // The loop stops early once a frame has loaded another level, because that frame has removed
    // the scene's objects.
    for (var i = 0; i < frames && Application.loadedLevelName == "Map1Clean"; i++)
    {
        // Contact is reported before each frame, so the fighters' trigger handlers run ahead of
        // FixedUpdate and Update every time.
        scene.Touch();
        Engine.Frame();
    }
    if (Application.loadedLevelName != "Map1Clean")
    {
        Console.WriteLine("Match over: next level " + Application.loadedLevelName);
        break;
    }
    // A button counts as hidden only when it was switched off itself. A button whose panel is off
    // still reads active here.
    Console.WriteLine($"Red {scene.RedPlayer.RedHealthText.text} {scene.RedPlayer.RedManaText.text} | "
        + $"Green {scene.GreenPlayer.GreenHealthText.text} {scene.GreenPlayer.GreenManaText.text} | hidden: "
        + string.Join(" ", scene.Buttons.Where(b => !b.activeSelf).Select(b => b.name)));
}

/// <summary>The objects of the Clean duel's scene file, with blank placeholder prefabs where the game loads them.</summary>
public class CleanDuelScene
{
    public readonly GameObject Red, Green;
    public readonly PlayerRedClean RedPlayer;
    public readonly PlayerGreenClean GreenPlayer;
    public readonly List<GameObject> Buttons = new List<GameObject>();

    public CleanDuelScene()
    {
        // Prefabs are registered first. Add takes each one out of the root list, so frames never
        // run or find them, and only clones made by Instantiate join the scene.
        Resources.Add("Damage", new GameObject("Damage"));
        Resources.Add("Healing", new GameObject("Healing"));
        foreach (var projectile in new[] { "RedProjectile", "GreenProjectile" })
        {
            var prefab = new GameObject(projectile);
            prefab.AddComponent<Rigidbody>();
            Resources.Add(projectile, prefab);
        }

        Red = Fighter("Red");
        RedPlayer = Red.AddComponent<PlayerRedClean>();
        RedPlayer.speed = 5;
        RedPlayer.RedHealthText = NewText("RedHealthText");
        RedPlayer.RedManaText = NewText("RedManaText");
        Red.AddComponent<ProjectileRedClean>();

        Green = Fighter("Green");
        Green.transform.position = new Vector3(1, 0, 0);
        GreenPlayer = Green.AddComponent<PlayerGreenClean>();
        GreenPlayer.speed = 5;
        GreenPlayer.GreenHealthText = NewText("GreenHealthText");
        GreenPlayer.GreenManaText = NewText("GreenManaText");
        Green.AddComponent<ProjectileGreenClean>();

        var canvas = new GameObject("Canvas");
        canvas.AddComponent<Animator>();
        canvas.AddComponent<EndOfTheMatchClean>();

        var redButtons = new GameObject("RedButtons").AddComponent<ButtonDisableRB>();
        redButtons.AttackR = Button(redButtons, "AttackR");
        redButtons.BlockR = Button(redButtons, "BlockR");
        redButtons.LeftR = Button(redButtons, "LeftR");
        redButtons.JumpR = Button(redButtons, "JumpR");
        redButtons.RightR = Button(redButtons, "RightR");
        redButtons.ProjectileR = Button(redButtons, "ProjectileR");
        var greenButtons = new GameObject("GreenButtons").AddComponent<ButtonDisableGB>();
        greenButtons.AttackG = Button(greenButtons, "AttackG");
        greenButtons.BlockG = Button(greenButtons, "BlockG");
        greenButtons.LeftG = Button(greenButtons, "LeftG");
        greenButtons.JumpG = Button(greenButtons, "JumpG");
        greenButtons.RightG = Button(greenButtons, "RightG");
        greenButtons.ProjectileG = Button(greenButtons, "ProjectileG");
    }

    /// <summary>The fighters stand side by side, touching: what the physics would tell each of them every frame.</summary>
    public void Touch()
    {
        Red.SendMessage("OnTriggerStay", Green.GetComponent<Collider>());
        Green.SendMessage("OnTriggerStay", Red.GetComponent<Collider>());
    }

    static GameObject Fighter(string name)
    {
        var fighter = new GameObject(name) { tag = name };
        fighter.AddComponent<Animator>();
        fighter.AddComponent<Rigidbody>();
        fighter.AddComponent<Collider>();
        return fighter;
    }

    static Text NewText(string name) => new GameObject(name).AddComponent<Text>();

    GameObject Button(Component panel, string name)
    {
        var button = new GameObject(name);
        // Parenting takes the button out of the root list. Find still reaches it through its
        // active panel, but switching the panel off hides all of its buttons from Find.
        button.transform.SetParent(panel.transform);
        Buttons.Add(button);
        return button;
    }
}
