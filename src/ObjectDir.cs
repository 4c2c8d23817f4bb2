/// <summary>
/// The eight facings of a player, and the two sides a goalie dives to.
/// </summary>
public enum ObjectDir
{
    Up,
    UpRight,
    Right,
    DownRight,
    Down,
    DownLeft,
    Left,
    UpLeft,
    DiveLeft,
    DiveRight
}
