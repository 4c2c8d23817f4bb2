using System;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It builds the named scene (by default the first,
/// Warning), then reads typed commands, one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        EngineLoop.Log = Console.WriteLine;
        EngineLoop.SceneBuilder = Scenes.Build;
        EngineLoop.LoadSceneNow(args.Length > 0 ? args[0] : "Warning");
        var commands = new Commands(Console.Out);
        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            commands.Run(line);
        }
    }
}
