/*
 * The tests' harness: each test gets a fresh engine, its own save folder and the start's scenes,
 * and drives the game through the console as a player would. A script that throws fails the test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly string dir = Path.Combine(Path.GetTempPath(), "wordbattle-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Engine.Out = output;
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Program.RegisterScenes();
        gameControll.this_level = 0;
        gameControll.playerIndex = 0;
        gameControll.showTut = false;
    }

    public void Dispose()
    {
        Engine.Out = Console.Out;
        Directory.Delete(dir, true);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// What the game printed since the last call.
    /// </summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected void Run(params string[] commands)
    {
        foreach (string c in commands)
        {
            EngineConsole.Execute(c);
        }
    }

    protected void Load(int scene)
    {
        SceneManager.LoadSceneAsync(scene);
        Engine.Run(0.3f);
    }

    /// <summary>
    /// The battle of that level with that worm, reached from the menu, which loads the word list.
    /// </summary>
    protected gameControll Battle(int level, int worm = 0)
    {
        Load(0);
        gameControll.showTut = false;
        gameControll.this_level = level;
        gameControll.playerIndex = worm;
        Load(3);
        Run("wait 0.5");
        return At<gameControll>("GC");
    }

    /// <summary>
    /// The blood that the player's or the robot's bar shows.
    /// </summary>
    protected static float Blood(string who)
    {
        return At<UnityEngine.UI.Slider>("Canvas/bars/" + who + "Blood").value;
    }

    protected static GameObject At(string path)
    {
        return EngineConsole.resolve(path);
    }

    protected static T At<T>(string path)
    {
        return At(path).GetComponent<T>();
    }
}
