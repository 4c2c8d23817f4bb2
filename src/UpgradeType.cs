/// <summary>
/// The skills bought after league wins. Each name is the save tag SkillsManager reads.
/// </summary>
public enum UpgradeType
{
    Dash,
    TacklePossession,
    Passing,
    Aftertouch,
    Sprint
}
