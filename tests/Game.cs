// Shared by the tests: a clean engine, a scene opened through the example's own scene code, the
// example's commands, and lookups of objects and components.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game
{
    protected Game()
    {
        Host.Reset();
        ChangeScene.lastSceneName = string.Empty;
        Scenes.Register();
    }

    protected static void Open(string scene, int frames = 1)
    {
        Host.LoadScene(scene);
        Host.Frames(frames);
    }

    /// <summary>Runs example commands, one a line.</summary>
    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
    }

    protected static GameObject Find(string path) { return Commands.Find(path); }
    protected static T Get<T>(string path) { return Find(path).GetComponent<T>(); }
    protected static GameDataEditor.GDEUserDataData User { get { return Main.Sington().GetUserData(); } }
    protected static bool Logged(string text) { return Host.Log.Any(l => l.Contains(text)); }
    protected static bool Shown(string path) { return Commands.Shown(Find(path)); }
}
