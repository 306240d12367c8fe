using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh engine with its own PlayerPrefs file and drives the example's scenes
// with the host's typed commands.
public abstract class Game : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected Game()
    {
        GameManager.instance = null;
        PauseMenu.GameIsPaused = false;
        Host.Start(prefs, 7);
    }

    public void Dispose() { File.Delete(prefs); }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Execute(command);
        }
    }

    // Starts a level from a save written as the game writes it.
    protected static void Level(string scene, string save = null)
    {
        if (save != null)
        {
            PlayerPrefs.SetString("SaveState", save);
        }
        Run("scene " + scene, "wait 0.1");
    }

    protected static GameObject Find(string name) { return Engine.Objects.FirstOrDefault(o => o.name == name); }
    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    protected static string Text(string name) { return Get<TMP_Text>(name).text; }
    protected static int Count(string name) { return Engine.Objects.Count(o => o.name == name); }
    protected static int Played(string name) { return Get<AudioSource>(name).timesPlayed; }
    protected static float X(string name) { return Find(name).transform.position.x; }
    protected static string Save { get { return PlayerPrefs.GetString("SaveState"); } }

    // Walks right, holding D, until the player has passed x.
    protected static void WalkTo(float x)
    {
        Run("hold D");
        for (int i = 0; i < 2000 && X("Player") < x; i++)
        {
            Engine.Frame();
        }
        Run("release D", "wait 0.04");
    }

    // Points the mouse at an object through the main camera's screen mapping.
    protected static void AimAt(string name)
    {
        Camera camera = Camera.main;
        Vector3 at = Find(name).transform.position - camera.transform.position;
        float pixels = camera.pixelHeight / (2f * camera.orthographicSize);
        Run("mouse " + (camera.pixelWidth / 2f + at.x * pixels) + " " + (camera.pixelHeight / 2f + at.y * pixels));
    }
}
