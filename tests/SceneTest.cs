using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the game's scene, reads what it printed, and unloads it.
/// </summary>
public abstract class SceneTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(output);
        // A fresh launch: the static flag that InterstitialManager.Init sets is down again.
        typeof(InterstitialManager).GetField("isEnabled", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        FB.Data = FacebookData.Load("facebook-sample.json");
    }

    public void Dispose()
    {
        Host.Unload();
        Console.SetOut(console);
    }

    /// <summary>
    /// Starts the game for a store; setup changes the scene before its first frame.
    /// </summary>
    protected void Start(GameManager.DeploymentPlatform store, Action setup = null)
    {
        Scene.Build(store);
        if (setup != null)
            setup();
        Scene.Run(1);
    }

    protected string Log { get { return output.ToString(); } }

    protected int Count(string text)
    {
        return Log.Split(text).Length - 1;
    }
}
