using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game from the host, as its start command does, on a save folder of its own.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory("cargame").FullName;

    protected Play()
    {
        Environment.SetEnvironmentVariable("CARGAME_DATA", data);
        Application.openedUrls.Clear();
        Input.acceleration = Vector3.zero;
        GameMode.gameType = GameMode.GameType.parking;
        Host.Start();
    }

    /// <summary>Runs the commands as a player types them; fails on a command the host refuses.</summary>
    protected string Do(params string[] lines)
    {
        var output = string.Concat(lines.Select(Host.Run));
        Assert.DoesNotContain("no active", output);
        Assert.Empty(Engine.errors);
        return output;
    }

    /// <summary>Loads a game scene as the menu would start it, with a fixed random seed.</summary>
    protected void Load(string scene, int gameType, int level = 1)
    {
        UnityEngine.Random.InitState(7);
        GameMode.gameType = gameType;
        SaveManager.instance.selectedLevel = level;
        Do("load " + scene, "wait 0.1");
    }

    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();

    protected static bool Active(string name) => Engine.Live().Any(g => g.name == name && g.activeInHierarchy);

    public void Dispose()
    {
        Directory.Delete(data, true);
    }
}
