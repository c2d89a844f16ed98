/*
 * The start, the engine's part that Unity's player would play: registers the builders of the four
 * scenes by build index (the stand-in of Unity's scene loading: 0 menu, 1 character select, 2 level
 * map, 3 battle), loads scene 0, runs the frame that starts its scripts and hands standard input to
 * the console, which runs the frames.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void RegisterScenes()
    {
        SceneManager.Register(0, MenuScene.Build);
        SceneManager.Register(1, SelectScene.Build);
        SceneManager.Register(2, MapScene.Build);
        SceneManager.Register(3, BattleScene.Build);
    }

    public static void Main()
    {
        RegisterScenes();
        AsyncOperation menu = SceneManager.LoadSceneAsync(0);
        while (!menu.isDone)
        {
            Engine.Frame();
        }
        Engine.Frame();
        EngineConsole.Run(Console.In);
    }
}
