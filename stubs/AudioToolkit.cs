// Stand-in for Audio Toolkit's AudioController (static audio API). Nothing is heard: it records
// the ids played, which are still playing (a sound plays until stopped), the paused categories and
// the global volume, for the host to read.
using System.Collections.Generic;

/// <summary>What Play returns: the id and settings of one play.</summary>
public class AudioObject
{
    public string audioID;
    public float volume = 1;
    public float delay;
    public float startTime;
}

public static class AudioController
{
    /// <summary>Host side: how many ids PlayedIds keeps.</summary>
    public const int HistoryLength = 100;

    static readonly List<string> played = new List<string>();
    static readonly HashSet<string> playing = new HashSet<string>();
    static readonly HashSet<string> paused = new HashSet<string>();
    static float globalVolume = 1;

    /// <summary>Host side: the ids played, oldest first, the last HistoryLength of them.</summary>
    public static IList<string> PlayedIds { get { return played.AsReadOnly(); } }

    /// <summary>Host side: the volume last given to SetGlobalVolume (1 until then).</summary>
    public static float GlobalVolume { get { return globalVolume; } }

    /// <summary>Host side: whether the id was played and not stopped since.</summary>
    public static bool IsPlaying(string audioID) { return playing.Contains(audioID); }

    /// <summary>Host side: whether the category is paused.</summary>
    public static bool IsCategoryPaused(string categoryName) { return paused.Contains(categoryName); }

    /// <summary>Host side: forgets everything played and paused; the volume goes back to 1.</summary>
    public static void Reset()
    {
        played.Clear();
        playing.Clear();
        paused.Clear();
        globalVolume = 1;
    }

    public static AudioObject Play(string audioID) { return Play(audioID, 1, 0, 0); }

    public static AudioObject Play(string audioID, float volume, float delay = 0, float startTime = 0)
    {
        played.Add(audioID);
        if (played.Count > HistoryLength) played.RemoveAt(0);
        playing.Add(audioID);
        return new AudioObject { audioID = audioID, volume = volume, delay = delay, startTime = startTime };
    }

    /// <summary>Stops the id; true if it was playing.</summary>
    public static bool Stop(string audioID) { return playing.Remove(audioID); }

    public static void PauseCategory(string categoryName, float fadeOut = 0) { paused.Add(categoryName); }

    public static void UnpauseCategory(string categoryName, float fadeIn = 0) { paused.Remove(categoryName); }

    public static void SetGlobalVolume(float volume) { globalVolume = volume; }
}
