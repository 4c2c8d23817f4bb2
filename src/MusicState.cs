/// <summary>
/// Whether the music manager's track is playing.
/// </summary>
public enum MusicState
{
    Stopped,
    Playing
}
