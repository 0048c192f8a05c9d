using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads a fresh scene from the example with a save folder of its own, and plays it with
/// the example's commands.
/// </summary>
public abstract class Play
{
    private readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected Play()
    {
        Restart();
    }

    protected Main main
    {
        get { return Scene.main; }
    }

    /// <summary>
    /// Quits and starts the game again on the same save folder.
    /// </summary>
    protected void Restart()
    {
        Application.persistentDataPath = saveFolder;
        Scene.Load();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Assert.Equal(string.Empty, Host.Run(command));
    }

    /// <summary>
    /// The text that show prints for a name, or null where it shows none.
    /// </summary>
    protected static string Screen(string name)
    {
        string line = Host.Show().Split('\n').FirstOrDefault(l => l.StartsWith(name + ": "));
        return line == null ? null : line.Substring(name.Length + 2);
    }

    protected static string Panels()
    {
        return Host.Show().Split('\n')[0];
    }

    protected static int Number(string name)
    {
        return int.Parse(Screen(name).Replace(",", ""));
    }

    protected static void Lap()
    {
        Run("enter checkPoint1 BodyInMenu", "enter checkPoint2 BodyInMenu", "enter checkPoint0 BodyInMenu");
    }

    /// <summary>
    /// Starts the current level and waits for GO.
    /// </summary>
    protected static void StartRace()
    {
        Run("click SceneManager gameStart", "wait 3.1");
    }
}
