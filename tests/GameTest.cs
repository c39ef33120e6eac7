using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from empty PlayerPrefs and loads one of the scenes that the example plays.
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        // Time.timeScale is static and a paused test leaves it at 0. Resetting it here, with
        // parallel runs disabled, keeps each test independent.
        Time.timeScale = 1;
        Console.SetOut(output);
        Scenes.Register();
    }

    // A stage is loaded after the menu's first start, as in the game.
    protected static void Load(string scene, int stage = 0)
    {
        if (stage > 0)
        {
            Load("MenuScene");
            GameSharePref.SetCurrentStage(stage);
        }
        Application.LoadLevel(scene);
        Host.Frame();
    }

    // A command of the example, then the frame that the example runs after it.
    protected static void Do(string command)
    {
        Program.Do(command);
        Host.Frame();
    }

    protected static T Find<T>(string name) => Program.Find(name).GetComponent<T>();

    protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    protected static bool Until(Func<bool> done, float seconds)
    {
        // Runs at most seconds * 50 frames, so 10 gives 500, and stops early once done holds. The
        // final call reports whether it held in the end.
        for (int i = 0; i < seconds * 50 && !done(); i++)
            Host.Frame();
        return done();
    }
}
