/// <summary>
/// Menu music plays at full level; in-game music eases down.
/// </summary>
public enum MusicType
{
    Menu,
    InGame
}
