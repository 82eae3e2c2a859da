using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs, played through the scenes the host builds, as a player types them.
/// </summary>
public class GameTests
{
    static GameController_CS Game { get { return GameController_CS.Instance; } }

    static void NewGame()
    {
        PlayerPrefs.DeleteAll();
        Host.Start();
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands) Assert.Null(Host.Run(command));
    }

    static List<string> Logs(params string[] commands)
    {
        var logs = new List<string>();
        Action<string, string, LogType> log = (message, stack, type) => logs.Add(message);
        Application.logMessageReceived += log;
        Run(commands);
        Application.logMessageReceived -= log;
        return logs;
    }

    [Fact]
    public void StartOpensTab1WithWelcomeAndNewGame()
    {
        NewGame();
        string[] screen = Host.Screen().Split('\n').Select(l => l.Trim()).ToArray();
        Assert.Equal("Welcome to Universal PaperClips", screen[0]);
        Assert.Contains("[Business] (Tab_Selected)", screen);
        Assert.Contains("[Make Paperclip]", screen);
        Assert.Equal(1000, Game.Wire);
    }
}
