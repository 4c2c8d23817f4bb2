/// <summary>
/// A player's role.
/// </summary>
public enum PlayerType
{
    Striker,
    Goalie
}
