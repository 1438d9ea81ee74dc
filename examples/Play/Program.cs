/*
 * Drives the game from the console: registers scene builders, loads the splash scene, then turns
 * each input line into frames, a click, a key press or a printout, until input ends or the game
 * quits.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// The host: loads the first scene, then passes typed commands on to the game, one a line.
Scenes.Register();
SceneManager.LoadScene("SplashScene");
// LoadScene only sets a pending name; this frame builds and awakens the scene.
PlayerLoop.Frame();
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 2);
    var rest = words.Length > 1 ? words[1].Trim() : "";
    if (words[0] == "wait" && float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
    {
        PlayerLoop.Wait(seconds);
    }
    else if (words[0] == "click" && (GameObject.Find(rest) ?? GameObject.Find(rest + " is special")) is GameObject target)
    {
        EventSystem.Click(target);
    }
    else if (words[0] == "click")
    {
        Console.WriteLine($"no active object named {rest}");
    }
    else if (words[0] == "key" && Enum.TryParse(rest, true, out KeyCode key))
    {
        PlayerLoop.Press(key);
    }
    else if (words[0] == "show")
    {
        PlayerLoop.Show();
    }
    else if (words[0] != "")
    {
        Console.WriteLine($"unknown command: {line}");
    }
}
