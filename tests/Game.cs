/*
 * Drives the game by text commands through a Host for tests. Each Game points the static
 * PlayerPrefs at a new temp file, lets an optional callback seed it, seeds Random, then starts the
 * host and keeps the latest screen and a log of every screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ArenaHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game started through the host, with a fresh prefs file that a test may fill first.
public class Game
{
    public Host Host;
    public string Screen;
    public string Log = string.Empty;

    public Game(Action prefs = null)
    {
        string file = Path.Combine(Path.GetTempPath(), "arena-test-" + Guid.NewGuid() + ".txt");
        PlayerPrefs.UseFile(file);
        // The callback runs before the Host exists, so the host starts from the seeded prefs.
        if (prefs != null) prefs();
        UnityEngine.Random.InitState(1);
        Host = new Host(file);
        // A zero wait makes Screen hold the first screen as soon as the constructor returns.
        Do("wait 0");
    }

    public static Game WithArmy(params string[] army)
    {
        return new Game(() => { PlayerPrefs.SetInt("FirstPlay", 1); PlayerPrefs.SetInt("Money", 5000); PlayerPrefsX.SetStringArray("AllChars", army); });
    }

    public string Do(params string[] commands)
    {
        foreach (string c in commands)
        {
            Screen = Host.Do(c);
            Log += Screen;
        }
        return Screen;
    }

    public static List<AIScript> Fighters(int team)
    {
        List<AIScript> list = new List<AIScript>();
        foreach (GameObject g in Engine.scene)
            if (g.tag == "Team" + team && g.GetComponent<AIScript>()) list.Add(g.GetComponent<AIScript>());
        return list;
    }

    public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
