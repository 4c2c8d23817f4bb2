// Stand-in for Audio Toolkit's AudioController (static audio API). Nothing is heard: it records
// the ids played and keeps the global volume, for the host to read. Stop and the category pauses
// do nothing.
using System.Collections.Generic;

public static class AudioController
{
    static readonly List<string> played = new List<string>();
    static float globalVolume = 1;

    /// <summary>Host side: the ids played, oldest first, the last 100 of them.</summary>
    public static IList<string> PlayedIds { get { return played.AsReadOnly(); } }

    /// <summary>Host side: the volume last given to SetGlobalVolume (1 until then).</summary>
    public static float GlobalVolume { get { return globalVolume; } }

    /// <summary>Host side: forgets everything played; the volume goes back to 1.</summary>
    public static void Reset()
    {
        played.Clear();
        globalVolume = 1;
    }

    public static void Play(string audioID, float volume = 1, float delay = 0, float startTime = 0)
    {
        played.Add(audioID);
        if (played.Count > 100) played.RemoveAt(0);
    }

    public static void Stop(string audioID) { }

    public static void PauseCategory(string categoryName, float fadeOut = 0) { }

    public static void UnpauseCategory(string categoryName, float fadeIn = 0) { }

    public static void SetGlobalVolume(float volume) { globalVolume = volume; }
}
