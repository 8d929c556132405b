using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests that play the game through the host: saved progress goes to a file of the
/// test's own, the random picks are seeded, and what the game prints is kept. A test fails when a
/// script threw an error, as the engine prints it.
/// </summary>
public abstract class HostTest : IDisposable
{
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    protected readonly StringWriter Output = new StringWriter();

    protected HostTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        PlayerPrefs.Reload();
        Engine.Output = Output;
        UnityEngine.Random.InitState(7);
    }

    /// <summary>Starts the game as a player would, at the first scene or the named one.</summary>
    protected static void Boot(string scene = "SceneStart") => Host.Boot(scene);

    /// <summary>Runs host commands, one a line, as typed.</summary>
    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    protected static string Show() => Host.Show();

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>Whether an object of that name is switched on in the loaded scene.</summary>
    protected static bool Shown(string name) => Engine.AllObjects().Any(g => g.name == name && g.activeInHierarchy);

    public void Dispose()
    {
        Engine.Output = Console.Out;
        if (File.Exists(prefsFile)) File.Delete(prefsFile);
        Assert.DoesNotContain(Output.ToString().Split('\n'), line => line.StartsWith("error: "));
    }
}
