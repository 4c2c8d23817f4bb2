using System.IO;
using UnityEngine;

/// <summary>
/// The game as play/ starts it: scenes built by Scenes, driven by typed commands, with everything
/// it prints collected.
/// </summary>
public class Session
{
    readonly StringWriter log = new StringWriter();
    readonly Commands commands;

    public Session(string scene)
    {
        EngineLoop.Log = log.WriteLine;
        EngineLoop.SceneBuilder = Scenes.Build;
        commands = new Commands(log);
        EngineLoop.LoadSceneNow(scene);
    }

    public string Output { get { return log.ToString(); } }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Do(params string[] lines)
    {
        int from = log.GetStringBuilder().Length;
        foreach (string line in lines) commands.Run(line);
        return log.ToString().Substring(from);
    }

    /// <summary>The value a show command prints for the path.</summary>
    public string Show(string path)
    {
        string shown = Do("show " + path).Trim();
        return shown.Substring(shown.IndexOf(" = ") + 3);
    }
}
