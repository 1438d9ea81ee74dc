/*
 * Builds each of the game's four scenes in code by creating objects, adding components and filling
 * the fields the game's scripts read. Register maps each scene name to its builder, and the player
 * loop runs that builder when a queued scene load takes effect, then awakens what it made. Small
 * helpers place objects on the x axis under an optional parent, make buttons with an Image,
 * one-second clips, named sprites, and text assets read from an Assets folder beside the program.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Colorful;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: the game's four scenes, built in code with the objects and field values that Unity's scene files would hold.
public static class Scenes
{
    /// <summary>
    /// Must run before the first load: the loop looks the builder up by scene name, and an
    /// unregistered name throws KeyNotFoundException there.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders["SplashScene"] = Splash;
        SceneManager.builders["IntroScene"] = Intro;
        SceneManager.builders["MenuScene"] = Menu;
        SceneManager.builders["GameScene"] = Game;
    }

    /// <summary>
    /// With no parent the object is a scene root, and the next scene load destroys it unless
    /// DontDestroyOnLoad marked it kept.
    /// </summary>
    private static GameObject Make(string name, Transform parent = null, float x = 0)
    {
        var made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.position = new Vector3(x, 0, 0);
        return made;
    }

    /// <summary>
    /// Returns the new component, not the object; callers reach the object through its gameObject.
    /// </summary>
    private static T Make<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    private static Button MakeButton(string name, Transform parent = null)
    {
        var made = Make(name, parent);
        made.AddComponent<Image>();
        return made.AddComponent<Button>();
    }

    private static AudioClip Clip(string name)
    {
        // 44100 samples at 44100 Hz gives each clip a length of 1 second; the name is what the
        // sound printout shows.
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }

    private static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>
    /// The file is read when the scene is built, so a missing file throws during the load.
    /// </summary>
    private static TextAsset Lines(string file)
    {
        return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", file)));
    }

    private static void Splash()
    {
        // The name must match a key set in Register for the later load to find a builder.
        Make<WaitThenTransition>("Splash").sceneToLoad = "IntroScene";
        Make<DebugInput>("DebugInput");
    }

    private static void Intro()
    {
        var intro = Make("Intro");
        intro.AddComponent<AudioSource>();
        var sequence = intro.AddComponent<IntroSequence>();
        sequence.jamLogo = Make<Image>("JamLogo");
        sequence.chalkLogo = Make<Image>("ChalkLogo");
        sequence.creditsCanvasGroup = Make<CanvasGroup>("Credits");
        sequence.clip = Clip("chalk");
    }

    private static void Menu()
    {
        var menu = Make("Menu");
        menu.AddComponent<AudioSource>();
        var script = menu.AddComponent<MenuScript>();
        script.buttonClick = Clip("click");
        script.menuButton = MakeButton("Start");
        script.exitButton = MakeButton("Exit");
        foreach (var x in new[] { -200f, 200f })
        {
            var car = Make(x < 0 ? "CarLeft" : "CarRight", null, x);
            car.AddComponent<SpriteRenderer>().sprite = Art("car");
            car.AddComponent<LoopingCar>();
        }
        var sign = Make("Sign");
        var anim = sign.AddComponent<StartAnimAfterTime>();
        anim.animator = sign.AddComponent<Animator>();
        // Starts disabled, so Show prints it as an off animator until something enables it.
        anim.animator.enabled = false;
        anim.waitTime = 2;
        var music = Make<AudioSource>("Music");
        music.clip = Clip("music");
        var fade = music.gameObject.AddComponent<FadeOverTime>();
        fade.initialWait = 5;
        fade.fadeTime = 3;
        var voice = Make<AudioSource>("Voice");
        var bob = voice.gameObject.AddComponent<RandomBobAfterTime>();
        bob.audioSource = voice;
        // The voice source and the bob script hold the same clip object.
        voice.clip = bob.clip = Clip("bob");
    }

    private static void Game()
    {
        var config = Make<Config>("Config");
        config.animationTriggers = new List<string> { "Wave", "Sit", "Dance" };
        config.walls = new List<Sprite> { Art("wall") };
        config.windows = new List<Sprite> { Art("window") };
        config.doors = new List<Sprite> { Art("door") };

        var startScreen = Make<CanvasGroup>("StartScreen");
        var tapeDeck = Make("TapeDeck", startScreen.transform);
        var buttons = Make<CanvasGroup>("NormalButtons");
        var endOfTape = MakeButton("EndOfTape", buttons.transform);
        // EndOfTape starts unclickable, and as a child of NormalButtons a click also needs that
        // group to be interactable.
        endOfTape.interactable = false;
        endOfTape.gameObject.AddComponent<ButtonHighlight>();
        endOfTape.gameObject.AddComponent<AudioSource>();
        endOfTape.gameObject.AddComponent<PlayClip>().clickClip = Clip("click");

        var camera = Make("Camera");
        var game = Make("Game");
        game.AddComponent<AudioSource>();
        var controller = game.AddComponent<GameController>();
        controller.tvEffect = camera.AddComponent<AnalogTV>();
        controller.noiseEffect = camera.AddComponent<Noise>();
        controller.vignetteEffect = camera.AddComponent<TVVignette>();
        controller.tapeDeck = tapeDeck;
        // Tape sits under TapeDeck, which sits under StartScreen, so deactivating StartScreen
        // makes both inactive too.
        controller.tape = Make("Tape", tapeDeck.transform).transform;
        controller.startScreenGroup = startScreen;
        controller.startTape = Clip("tape");
        var tape = game.AddComponent<TapeActionController>();
        tape.dayDisplay = Make<Text>("Day");
        tape.showEndOfGame = endOfTape;
        tape.chatter = Clip("chatter");
        tape.goClip = Clip("go");
        tape.ding = Clip("ding");
        tape.ambient = Clip("ambient");

        for (int i = 0; i < 6; i++)
        {
            // Buildings sit 4 apart starting at x -10, so Building6 (i = 5) is at x 10; its colour
            // is (1, 0.5, 0), against (0, 0.5, 1) for Building1.
            var building = Make($"Building{i + 1}", null, -10 + 4 * i);
            building.AddComponent<SpriteRenderer>().color = new Color(i / 5f, 0.5f, 1 - i / 5f);
            var town = building.AddComponent<Buildings>();
            town.isATarget = true;
            town.wall = Make<SpriteRenderer>("Wall", building.transform);
            town.door = Make<SpriteRenderer>("Door", building.transform);
            // Both windows are named Window, so GameObject.Find returns whichever active one was
            // created first.
            town.windows = new List<SpriteRenderer> { Make<SpriteRenderer>("Window", building.transform), Make<SpriteRenderer>("Window", building.transform) };
        }
        for (int i = 0; i < 3; i++)
        {
            var bob = Make($"Bob{i + 1}");
            bob.AddComponent<Animator>();
            bob.AddComponent<SpriteRenderer>().sprite = Art("bob");
            bob.AddComponent<BobController>().shadow = Make<SpriteRenderer>("Shadow", bob.transform);
        }
        var van = Make("Van", null, -30);
        van.AddComponent<SpriteRenderer>().sprite = Art("van");
        van.AddComponent<AudioSource>().clip = Clip("engine");
        van.AddComponent<VanController>().vanDoor = Clip("door");

        var end = Make("EndOfGame");
        end.AddComponent<CanvasGroup>();
        end.AddComponent<AudioSource>();
        var screen = end.AddComponent<EndOfGameScreen>();
        screen.normalButtonsGroup = buttons;
        screen.idCard = Make<Image>("IDCard", end.transform);
        screen.decisionIcon = Make<Image>("DecisionIcon", end.transform);
        screen.stampImage = Make<Image>("Stamp", end.transform);
        screen.showCard = Clip("card");
        screen.stampCard = Clip("stamp");
        Make<Text>("IDLabel", screen.idCard.transform).gameObject.AddComponent<LabelGenerator>();
        screen.bobScreen = Make<Image>("BobScreen", end.transform).gameObject.AddComponent<BobScreen>();
        screen.bobScreen.textStrings = Lines("BobScreen.txt");
        Make<Text>("BobLine", screen.bobScreen.transform);
        // Deactivated once built, so the load's awakening skips BobScreen and its BobLine child
        // until SetActive(true) awakens them.
        screen.bobScreen.gameObject.SetActive(false);

        var clue = Make<Clue>("Clue");
        clue.textStrings = Lines("Clues.txt");
        // Each clue text shows only while its own parent chain is active: one under StartScreen,
        // the other under IDCard.
        clue.clueTextTargets = new List<Text> { Make<Text>("ClueOnStart", startScreen.transform), Make<Text>("ClueOnCard", screen.idCard.transform) };
        Make<DayTracker>("DayTracker");
    }
}
