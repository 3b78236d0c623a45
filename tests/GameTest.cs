using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine with the game's scenes at the title and no saved data; the engine is
/// one per process, so tests run one at a time.</summary>
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Host.Start();
        Engine.Output = output;
    }

    /// <summary>Typed commands, as a player gives them to example/.</summary>
    protected void Play(params string[] commands)
    {
        foreach (string command in commands)
            Host.Execute(command);
        Assert.Empty(Engine.Errors);
    }

    protected static GameObject Find(string path) => Host.Find(path);
    protected static T Get<T>(string path) => Host.Find(path).GetComponent<T>();
    protected static string Screen => Engine.Describe();
    protected static StateManager Stats => Get<StateManager>("Player");

    /// <summary>From the title through the role choice into 03_MainScenes.</summary>
    protected void EnterGame(int role = 0, string name = "Hero")
    {
        Play("wait 1.1", "click Canvas/SelectPanel/NewGame", "wait 0.1");
        for (int k = 0; k < role; k++) Play("click Canvas/Right");
        Play("type Canvas/Name " + name, "click Canvas/OK", "wait 0.1");
        Assert.Equal("03_MainScenes", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
