/// <summary>
/// The five leagues, from the bottom (0) to the top (4).
/// </summary>
public enum Leagues
{
    Premiere,
    LeagueOne,
    LeagueTwo,
    LeagueThree,
    ChampionLeague
}
