/// <summary>
/// The five groups of a team's skills, in the order of the displays and gym buttons.
/// </summary>
public enum KMTeamAttribute
{
    TeamSkill,
    Stamina,
    BallSkills,
    TackleSkill,
    GoldkeeperSkill
}
