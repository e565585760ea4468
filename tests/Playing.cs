using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a scene through the start, with its commands, as a player does; each test is a new launch
/// with PlayerPrefs of its own.
/// </summary>
public abstract class Playing : IDisposable
{
    Host host;

    protected Playing()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        MenuUI.gameLanguage = Languages.English;
    }

    public void Dispose() => File.Delete(PlayerPrefs.path);

    protected string Start(string scene, params string[] commands)
    {
        host = new Host(scene);
        return Do(commands.Prepend("wait 0.02").ToArray());
    }

    protected string Do(params string[] commands) => string.Join("\n", commands.Select(host.Run));

    /// <summary>The intro skipped with Return: START, the player in the kitchen.</summary>
    protected string Started(params string[] commands) => Start("Game", new[] { "wait 3.5", "press Return" }.Concat(commands).ToArray());

    /// <summary>The power cut after START, back on once the monster has gone upstairs: FIND_KEYS.</summary>
    protected string FindingKeys(params string[] commands) => Started(new[] { "wait 19", "walk Generator", "press E" }.Concat(commands).ToArray());

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static GameObject Named(string name) => Engine.objects.Last(o => o.name == name);
    protected static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    protected static string Last(string said, string prefix) => said.Split('\n').Last(l => l.StartsWith(prefix));

    protected static void InOrder(string said, params string[] lines)
    {
        int at = 0;
        foreach (string line in lines)
        {
            at = said.IndexOf(line, at, StringComparison.Ordinal);
            Assert.True(at >= 0, $"'{line}' missing or out of order in:\n{said}");
        }
    }
}
