/// <summary>
/// The game's modes. Mother sets Training, QuickPlay, LeaguePlay or DailyChallenge; the league career is
/// also tested under the names Normal, Season, Leagues, Story and Tourney, which share its value.
/// </summary>
public enum GameMode
{
    Training,
    QuickPlay,
    LeaguePlay,
    DailyChallenge,
    Normal = LeaguePlay,
    Season = LeaguePlay,
    Leagues = LeaguePlay,
    Story = LeaguePlay,
    Tourney = LeaguePlay
}
