/// <summary>
/// The look of the game. Default and Original are other names of Normal; Experimental is a skin of its own.
/// </summary>
public enum SkinMode
{
    Normal,
    DeathBall,
    Experimental,
    Default = Normal,
    Original = Normal
}
