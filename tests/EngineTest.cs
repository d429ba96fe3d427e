using System;
using System.IO;
using PayBuild;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts from an empty world and a new player's PlayerPrefs file, and
/// leaves billing unpaid again.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected EngineTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
        Runner.Reset();
    }

    public void Dispose()
    {
        PayBuildPayManage.Instance.SetAnswerForTest("Fail");
        Runner.Reset();
        File.Delete(prefsPath);
    }

    /// <summary>
    /// Loads "UIScene" as the program does, and confirms the daily sign-in when asked.
    /// </summary>
    protected static void StartMenu(bool signIn)
    {
        Scenes.Register();
        Runner.LoadScene("UIScene");
        Runner.Step();
        if (signIn)
        {
            Host.Click("SigninBox", "OnClick");
            Host.Click("SigninBox", "SureButton");
            Runner.RunSeconds(1);
        }
    }

    /// <summary>
    /// Loads the play scene as the menu leaves the player: the mode, level and hero given, and the
    /// new-player guide done unless for a new player.
    /// </summary>
    protected static void LoadRun(string mode, int level = 1, bool newPlayer = false, int hero = 101)
    {
        Scenes.Register();
        PlayerData.Instance.SetGameMode(mode);
        PlayerData.Instance.SetSelectedModel(hero);
        PlayerData.Instance.SetSelectedLevel(level);
        if (!newPlayer)
        {
            PlayerData.Instance.SetNewPlayerToFalse();
        }
        Runner.LoadScene("PlayGameScene");
    }

    /// <summary>
    /// What the commands print.
    /// </summary>
    protected static string Log(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            foreach (string command in commands)
            {
                Host.Execute(command);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    /// <summary>
    /// Active and on the screen, as `screen` has it: a box slid away has left it.
    /// </summary>
    protected static bool Shown(string path)
    {
        GameObject shown = GameObject.Find(path);
        return shown != null && Mathf.Abs(shown.transform.position.x) < 320 && Mathf.Abs(shown.transform.position.y) < 480;
    }
}
