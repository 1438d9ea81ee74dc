/*
 * Drives the game's scenes end to end: each test loads a scene, advances simulated time through
 * PlayerLoop frames or waits, and asserts on scene names, UI component state and the text
 * collected in a shared StringWriter. Played sounds and tape progress are checked as substrings of
 * that captured text, for example "sound Menu: click". Timing checks usually pair a wait just
 * short of a transition with one just past it, which pins the moment of the change between the
 * two.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Colorful;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Holds everything PlayerLoop prints during one test; match counts below cover only that test.
    /// </summary>
    private readonly StringWriter printed = new StringWriter();

    /// <summary>
    /// xUnit builds a fresh instance for every test, so this reset, output hookup and scene
    /// registration run before each one and keep earlier tests' state out.
    /// </summary>
    public GameTests()
    {
        PlayerLoop.Reset();
        PlayerLoop.output = printed;
        Scenes.Register();
    }

    /// <summary>
    /// Returns the whole capture each time, so substring and regex counts build up over the course
    /// of a test.
    /// </summary>
    private string Printed => printed.ToString();
    private static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// One frame after loading gives the new scene a frame to run before the test asserts anything.
    /// </summary>
    private static void Start(string scene)
    {
        SceneManager.LoadScene(scene);
        PlayerLoop.Frame();
    }

    private static void Wait(float seconds) => PlayerLoop.Wait(seconds);
    private static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    private static void Click(string name) => EventSystem.Click(GameObject.Find(name));
    /// <summary>
    /// Lines come from the Assets folder beside the test binaries, split on '\n', and are used only
    /// for membership checks.
    /// </summary>
    private static string[] Lines(string file) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", file)).Split('\n');

    /// <summary>
    /// Steps frames until the text appears, for at most 2400 frames; the Assert after the loop
    /// reports the captured text if the limit is reached first.
    /// </summary>
    private void WaitFor(string line)
    {
        for (int i = 0; i < 2400 && !Printed.Contains(line); i++)
        {
            PlayerLoop.Frame();
        }
        Assert.Contains(line, Printed);
    }

    [Fact]
    public void TheSplashGoesToTheIntroAndTheIntroToTheMenu()
    {
        Start("SplashScene");
        // The scene must still be the splash at 3.9 seconds and the intro by 4.2, so the switch
        // falls between the two.
        Wait(3.9f);
        Assert.Equal("SplashScene", Scene);
        Wait(0.3f);
        Assert.Equal("IntroScene", Scene);
        Wait(2.1f);
        Assert.Equal(Color.white, Find<Image>("JamLogo").color);
        Assert.False(Find<Image>("ChalkLogo").enabled);
        Wait(1.5f);
        Assert.True(Find<Image>("ChalkLogo").enabled);
        Assert.Equal(0, Find<CanvasGroup>("Credits").alpha);
        Wait(3);
        Assert.Equal(1, Find<CanvasGroup>("Credits").alpha);
        // By this point, 10.9 seconds after the intro began, the chalk sound must have played
        // exactly three times.
        Assert.Equal(3, Regex.Matches(Printed, "sound Intro: chalk").Count);
        Wait(4.5f);
        Assert.Equal("MenuScene", Scene);
    }

    [Fact]
    public void StartPlaysTheClickThenLoadsTheGame()
    {
        Start("MenuScene");
        Click("Start");
        Assert.Contains("sound Menu: click", Printed);
        // The load waits for the click: still the menu 0.9 s after the click, the game by 1.1 s.
        Wait(0.9f);
        Assert.Equal("MenuScene", Scene);
        Wait(0.2f);
        Assert.Equal("GameScene", Scene);
    }

    [Fact]
    public void ExitPlaysTheClickThenQuits()
    {
        Start("MenuScene");
        Click("Exit");
        Assert.Contains("sound Menu: click", Printed);
        Wait(0.9f);
        Assert.False(Application.hasQuit);
        Wait(0.2f);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void TheMenuStreetDrivesFadesAnimatesAndCallsBob()
    {
        Start("MenuScene");
        var car = GameObject.Find("CarLeft").transform;
        Assert.False(Find<Animator>("Sign").enabled);
        bool startedOver = false;
        // The car's x only ever drops when it starts over, so any decrease across these 290 frames
        // sets the flag.
        for (int i = 0; i < 290; i++)
        {
            float x = car.position.x;
            PlayerLoop.Frame();
            startedOver |= car.position.x < x;
        }
        Assert.True(startedOver);
        Assert.True(Find<Animator>("Sign").enabled);
        Assert.True(Find<AudioSource>("Music").volume > 0.9f);
        Wait(3.5f);
        // After a further 3.5 seconds the music has fallen from above 0.9 to silence.
        Assert.Equal(0, Find<AudioSource>("Music").volume);
        Wait(12);
        // Exactly one call within the next 12 seconds, then at least one more within 14.3 after
        // that.
        Assert.Single(Regex.Matches(Printed, "sound Voice: bob"));
        Wait(14.3f);
        Assert.True(Regex.Matches(Printed, "sound Voice: bob").Count > 1);
    }

    [Fact]
    public void ADayRunsFromTheTapeToTheVanAndTheNextDay()
    {
        Start("GameScene");
        var tracker = DayTracker.inst;
        Assert.Equal(1, Find<CanvasGroup>("StartScreen").alpha);
        Assert.False(Find<AnalogTV>("Camera").enabled);
        Wait(2.2f);
        Assert.Equal(0, Find<CanvasGroup>("StartScreen").alpha);
        Assert.Null(GameObject.Find("Tape"));
        Assert.True(Find<AnalogTV>("Camera").enabled);
        Assert.Equal("Day 1", Find<Text>("Day").text);
        Assert.Contains("sound Game: ding", Printed);

        WaitFor("TAPE DONE");
        Assert.True(Find<Button>("EndOfTape").interactable);
        Wait(3.2f);
        Assert.Equal(Color.red, Find<Image>("EndOfTape").color);
        Click("EndOfTape");
        Assert.Contains("sound EndOfTape: click", Printed);
        Assert.Contains("sound Game: chatter", Printed);
        Assert.Equal(1, Find<CanvasGroup>("EndOfGame").alpha);
        Assert.Equal(0, Find<CanvasGroup>("NormalButtons").alpha);
        // The array order is reused below: bobs[1] is the one clicked, and only it must end
        // inactive.
        var bobs = UnityEngine.Object.FindObjectsOfType<BobController>();
        Assert.All(bobs, b => Assert.True(b.shadow.enabled));
        Wait(0.6f);
        Assert.All(bobs, b => Assert.Equal(Color.black, b.GetComponent<SpriteRenderer>().color));

        EventSystem.Click(bobs[1].gameObject);
        Assert.Contains("sound Game: go", Printed);
        Wait(2);
        Assert.All(bobs, b => Assert.Equal(Color.white, b.GetComponent<SpriteRenderer>().color));
        Assert.Equal(bobs.Select(b => b != bobs[1]), bobs.Select(b => b.gameObject.activeSelf));
        Assert.Contains("sound Van: door", Printed);
        Assert.True(Find<Image>("IDCard").enabled);
        Wait(3.5f);
        Assert.True(Find<Image>("DecisionIcon").enabled);
        // The shown line is one line of BobScreen.txt in upper case.
        Assert.Contains(Find<Text>("BobLine").text, Lines("BobScreen.txt").Select(l => l.ToUpper()));
        Wait(7);
        Assert.Equal("Day 2", Find<Text>("Day").text);
        // The same tracker instance survives the move to day 2.
        Assert.Same(tracker, DayTracker.inst);
    }

    [Fact]
    public void TheSpecialBobPlaysEachTriggerOnceTheOthersAny()
    {
        Start("GameScene");
        var bobs = UnityEngine.Object.FindObjectsOfType<BobController>();
        var played = bobs.ToDictionary(b => b, b => new List<string>());
        // Records a trigger only when it differs from the last recorded one, so a trigger repeated
        // on consecutive frames counts once.
        for (int i = 0; i < 3000 && !Printed.Contains("TAPE DONE"); i++)
        {
            PlayerLoop.Frame();
            foreach (var bob in bobs)
            {
                var trigger = bob.GetComponent<Animator>().lastTrigger;
                if (trigger != played[bob].LastOrDefault())
                {
                    played[bob].Add(trigger);
                }
            }
        }
        var triggers = Config.inst.animationTriggers;
        Assert.Single(bobs, b => b.name.EndsWith(" is special"));
        foreach (var bob in bobs)
        {
            Assert.Equal("Idle", played[bob].Last());
            // Walk and Idle are movement; every other trigger is a stop, and each bob makes
            // exactly three.
            var stops = played[bob].Where(t => t != "Walk" && t != "Idle").ToList();
            Assert.Equal(3, stops.Count);
            Assert.All(stops, t => Assert.Contains(t, triggers));
            if (bob.name.EndsWith(" is special"))
            {
                // With three stops all drawn from the triggers, this equality means the special
                // bob plays each trigger once; with three triggers, for example, its stops are a
                // permutation of them.
                Assert.Equal(triggers.Count, stops.Distinct().Count());
            }
        }
    }

    [Fact]
    public void ClicksBeforeTheDecisionChangeNothing()
    {
        Start("GameScene");
        // Three seconds in, before any decision is possible, the clicks must leave the end screen
        // hidden and the van at -30.
        Wait(3);
        Click("EndOfTape");
        EventSystem.Click(UnityEngine.Object.FindObjectOfType<BobController>().gameObject);
        Wait(2);
        Assert.Equal(0, Find<CanvasGroup>("EndOfGame").alpha);
        Assert.Equal(-30, GameObject.Find("Van").transform.position.x);
        Assert.DoesNotContain("chatter", Printed);
        Assert.DoesNotContain("sound Game: go", Printed);
    }

    [Fact]
    public void EachBuildingTakesItsColourSpritesAndHeight()
    {
        Start("GameScene");
        var buildings = UnityEngine.Object.FindObjectsOfType<Buildings>();
        foreach (var building in buildings)
        {
            var colour = building.GetComponent<SpriteRenderer>().color;
            Assert.All(building.GetComponentsInChildren<SpriteRenderer>(), r => Assert.Equal(colour, r.color));
            Assert.Contains(building.wall.sprite, Config.inst.walls);
            Assert.Contains(building.door.sprite, Config.inst.doors);
            Assert.All(building.windows, w => Assert.Contains(w.sprite, Config.inst.windows));
            // Each building's height offset stays within -1 to 1, and the check after the loop
            // requires at least one to be non-zero.
            Assert.InRange(building.transform.position.y, -1f, 1f);
        }
        Assert.Contains(buildings, b => b.transform.position.y != 0);
    }

    [Fact]
    public void TheClueFillsEveryTargetAndTheLabelNamesABob()
    {
        Start("GameScene");
        Assert.Contains(Find<Text>("ClueOnStart").text, Lines("Clues.txt"));
        Assert.Equal(Find<Text>("ClueOnStart").text, Find<Text>("ClueOnCard").text);
        // Expects "BOB #" followed by three digits starting 1–9 and a trailing space, such as "BOB
        // #407 ".
        Assert.Matches(@"^BOB #[1-9]\d\d $", Find<Text>("IDLabel").text);
    }

    [Fact]
    public void RGoesToTheMenuAndQQuitsFromAnotherScene()
    {
        // Loading the splash first means the game scene was not the first scene loaded.
        Start("SplashScene");
        Start("GameScene");
        PlayerLoop.Press(KeyCode.R);
        PlayerLoop.Frame();
        Assert.Equal("MenuScene", Scene);
        // No frame follows this press, so the quit has to register as soon as Q is pressed.
        PlayerLoop.Press(KeyCode.Q);
        Assert.True(Application.hasQuit);
    }
}
