/*
 * Tests the menu scripts: the two update checkers, the splash wait, the opening menu, the screen
 * orientation scripts and the map and character selectors. Each test loads its level through
 * Host.Load and wires the script with plain objects in place of the scene's own. The update
 * checkers read their version text from a local server made by Host.Serve. A served value of null
 * gives them an address with nothing behind it. The checks read Application.loadedLevelName,
 * Application.openedURL and which objects are active.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static CheckForUpdate UpdateScene(string served)
    {
        Host.Load("CheckForUpdate");
        var check = Host.Object("Update").AddComponent<CheckForUpdate>();
        check.dropBoxLatestVersionTXT = Host.Serve(served);
        check.UpdateButton = Host.Object("UpdateButton");
        check.UpdateText = Host.Object("UpdateText");
        check.LoadingUp = Host.Object("LoadingUp");
        check.PlayerGreen = Host.Object("PlayerGreen");
        // Explosion starts hidden because the newer-version test expects it switched on.
        check.Explosion = Host.Hidden("Explosion");
        return check;
    }

    /// <summary>
    /// An equal version, an older one, a non-numeric text and an unreachable server must all lead
    /// to the same result. The update button is hidden after one frame and Map1Clean loads by the
    /// second.
    /// </summary>
    [Theory]
    [InlineData("5.06")]
    [InlineData("4.0")]
    [InlineData("randomText")]
    [InlineData(null)]
    public void CheckForUpdate_LatestOlderOrNoVersionLoadsTheDuel(string served)
    {
        var check = UpdateScene(served);
        Engine.Frame();
        Assert.False(check.UpdateButton.activeSelf);
        Engine.Frame();
        Assert.Equal("Map1Clean", Application.loadedLevelName);
    }

    [Fact]
    public void CheckForUpdate_NewerVersionAsksForTheUpdateThenLoadsTheDuel()
    {
        // With "5.10" served, the scene must stay put until at least 19.8 s. It shows the update
        // button, text and Explosion and hides the loading and PlayerGreen objects. Clicked must
        // open the store details page, and the duel must load within 0.3 s after.
        var check = UpdateScene("5.10");
        Engine.Run(19.8);
        Assert.Equal("CheckForUpdate", Application.loadedLevelName);
        Assert.True(check.UpdateButton.activeSelf && check.UpdateText.activeSelf && check.Explosion.activeSelf);
        Assert.False(check.LoadingUp.activeSelf || check.PlayerGreen.activeSelf);
        check.gameObject.SendMessage("Clicked");
        Assert.StartsWith("https://play.google.com/store/apps/details", Application.openedURL);
        Engine.Run(0.3);
        Assert.Equal("Map1Clean", Application.loadedLevelName);
    }

    static CheckUpdate MergedUpdateScene(string served)
    {
        Host.Load("CheckUpdate");
        var check = Host.Object("Update").AddComponent<CheckUpdate>();
        // The scene's own address is private to the script: the test points it at this machine.
        typeof(CheckUpdate).GetField("dropBoxLatestVersionTXT", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(check, Host.Serve(served));
        // Pinning the running version at 5.06 makes a served "5.06" count as latest and "6.0" as
        // newer.
        check.ThisVersionFloat = 5.06f;
        check.UpdateButton = Host.Object("UpdateButton");
        check.UpdateText = Host.Object("UpdateText");
        check.LoadingUp = Host.Object("LoadingUp");
        check.PlayerRed = Host.Object("PlayerRed");
        return check;
    }

    /// <summary>
    /// When the version text is unreachable or not newer, LevelSelect must load between 0.9 s and
    /// 1.2 s, with the update button hidden.
    /// </summary>
    [Theory]
    [InlineData(null)]
    [InlineData("5.06")]
    public void CheckUpdate_UnreachableOrLatestLoadsLevelSelectAfterASecond(string served)
    {
        var check = MergedUpdateScene(served);
        Engine.Run(0.9);
        Assert.Equal("CheckUpdate", Application.loadedLevelName);
        Engine.Run(0.3);
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Assert.False(check.UpdateButton.activeSelf);
    }

    [Fact]
    public void CheckUpdate_NewerVersionAsksForTheUpdateThenLoadsLevelSelect()
    {
        // Without a click, the update prompt holds until at least 4.8 s and LevelSelect loads by
        // 5.1 s. The second scene shows that clicking opens the store page and loads LevelSelect
        // within one frame.
        var check = MergedUpdateScene("6.0");
        Engine.Run(4.8);
        Assert.Equal("CheckUpdate", Application.loadedLevelName);
        Assert.True(check.UpdateButton.activeSelf && check.UpdateText.activeSelf);
        Assert.False(check.LoadingUp.activeSelf || check.PlayerRed.activeSelf);
        Engine.Run(0.3);
        Assert.Equal("LevelSelect", Application.loadedLevelName);

        check = MergedUpdateScene("6.0");
        Engine.Frame();
        check.gameObject.SendMessage("Clicked");
        Engine.Frame();
        Assert.StartsWith("https://play.google.com/store/apps/details", Application.openedURL);
        Assert.Equal("LevelSelect", Application.loadedLevelName);
    }

    [Fact]
    public void Splash_LoadsTheDuelAfterSevenSeconds()
    {
        Host.Load("Splash");
        // The Wait script must keep the splash level until at least 6.9 s and load Map1Clean by
        // 7.1 s.
        Host.Object("Splash").AddComponent<Wait>();
        Engine.Run(6.9);
        Assert.Equal("Splash", Application.loadedLevelName);
        Engine.Run(0.2);
        Assert.Equal("Map1Clean", Application.loadedLevelName);
    }

    /// <summary>
    /// The Original button must load Map1Clean and Evolution must load Map1Bot, within one frame.
    /// </summary>
    [Theory]
    [InlineData("Original", "Map1Clean")]
    [InlineData("Evolution", "Map1Bot")]
    public void OpeningMenu_LoadsTheChosenGame(string button, string level)
    {
        Host.Load("Opening");
        var menu = Host.Object("Menu");
        menu.AddComponent<OpeningScene>();
        menu.SendMessage(button);
        Engine.Frame();
        Assert.Equal(level, Application.loadedLevelName);
    }

    [Fact]
    public void Landscape_TurnsTheScreen()
    {
        // Each script gets its own freshly loaded level. The screen starts in Portrait, so the
        // switch to LandscapeLeft after one frame shows the script made it.
        void Turns<T>() where T : MonoBehaviour, new()
        {
            Host.Load("Opening");
            Screen.orientation = ScreenOrientation.Portrait;
            Host.Object("Screen").AddComponent<T>();
            Engine.Frame();
            Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        }
        Turns<Initialisation>();
        Turns<ScreenRotation>();
    }

    /// <summary>
    /// The three map prefabs must become list entries parented under MapList. Previous from index 0
    /// wraps to 2 and Next from 2 wraps to 0. After one more Next, LoadMap at index 1 loads Map2.
    /// </summary>
    [Fact]
    public void MapSelect_ShowsOneMapAtATimeAndLoadsIt()
    {
        Host.Load("LevelSelect");
        var mapList = Host.Object("MapList");
        var select = Host.Object("MapSelect").AddComponent<MapSelect>();
        select.MapList = new List<GameObject>();
        select.Maps = new[] { Host.Prefab("Maps/Map1"), Host.Prefab("Maps/Map2"), Host.Prefab("Maps/Map3") };
        // The lock markers start hidden, so the check sees the selector switch on only the current
        // one.
        select.UnlockedOrNot = new[] { Host.Hidden("Unlocked1"), Host.Hidden("Unlocked2"), Host.Hidden("Locked3") };
        Engine.Frame();
        Assert.Equal(new[] { "Map1", "Map2", "Map3" }, select.MapList.Select(m => m.name));
        Assert.All(select.MapList, m => Assert.Same(mapList.transform, m.transform.parent));

        void Shown(int index)
        {
            Assert.Equal(index, select.index);
            // Exactly the map at the current index is active; for index 2 the pattern is false,
            // false, true.
            Assert.Equal(Enumerable.Range(0, 3).Select(i => i == index), select.MapList.Select(m => m.activeSelf));
            Assert.Equal(Enumerable.Range(0, 3).Select(i => i == index), select.UnlockedOrNot.Select(m => m.activeSelf));
        }
        Shown(0);
        select.gameObject.SendMessage("Previous");
        Shown(2);
        select.gameObject.SendMessage("Next");
        Shown(0);
        select.gameObject.SendMessage("Next");
        Shown(1);
        select.gameObject.SendMessage("LoadMap");
        Engine.Frame();
        Assert.Equal("Map2", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("Map2")]
    [InlineData("Map3")]
    public void MapSelect_MapButtonsLoadTheirMap(string map)
    {
        Host.Load("LevelSelect");
        var select = Host.Object("MapSelect").AddComponent<MapSelect>();
        // No map prefabs are given: the named message alone must load the level of that name.
        select.Maps = new GameObject[0];
        select.gameObject.SendMessage(map);
        Engine.Frame();
        Assert.Equal(map, Application.loadedLevelName);
    }

    /// <summary>
    /// The Knight and Archer prefabs must become entries under CharacterList, in that order, with
    /// only the current one active. The CharName text shows its name. Next and Previous wrap at
    /// both ends.
    /// </summary>
    [Fact]
    public void CharacterSelect_ShowsOneCharacterAndItsName()
    {
        Host.Load("CharacterSelect");
        Host.Prefab("Prefab/Knight");
        Host.Prefab("Prefab/Archer");
        var characters = Host.Object("CharacterList");
        // This text is never assigned to a field of the selector, yet it must show the current
        // character's name.
        var charName = Host.Text("CharName");
        var select = Host.Object("CharacterSelector").AddComponent<CharacterSelector>();
        select.characterList = new List<GameObject>();
        Engine.Frame();
        Assert.Equal(new[] { "Knight", "Archer" }, select.characterList.Select(c => c.name));
        Assert.All(select.characterList, c => Assert.Same(characters.transform, c.transform.parent));

        void Shown(string name)
        {
            Assert.Equal(name, charName.text);
            Assert.Equal(select.characterList.Select(c => c.name == name), select.characterList.Select(c => c.activeSelf));
        }
        Shown("Knight");
        select.gameObject.SendMessage("Next");
        Shown("Archer");
        select.gameObject.SendMessage("Next");
        Shown("Knight");
        select.gameObject.SendMessage("Previous");
        Shown("Archer");
    }
}
