using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

/// <summary>
/// The league career: the leagues' tables, the player's team and its next opponent. Places run
/// across all leagues, 0 the top of the top league; each league is ordered by its season's points
/// (3 a win, 1 a draw). The player meets each team of its league once a season, in the order the
/// teams were made; the other teams of every league are paired at random each round. At a season's
/// end the top of each league swaps with the bottom of the one above, and the records start again.
/// </summary>
public class TheLeagues : MonoBehaviour
{
    public int teamsPerLeague = 8;
    public int numberOfLeagues = 5;
    public float timerSpeed = 10;
    public Mother mother;
    public TeamGenerator teamGenerator;
    public Team playerTeamInfo;
    public Team nextEnemyTeamInfo;
    public List<TeamProfileDataDisplay> TeamProfileDisplays = new List<TeamProfileDataDisplay>();

    // The front end, shown in the league career only.
    public CanvasGroup frontEnd;
    public Transform tableHolder;
    public TextMeshProUGUI rowPrefab;
    public LeagueSeparator separatorPrefab;
    public TextMeshProUGUI nextMatchText;
    public TransferWindow transferWindow;
    public DemotedWindow demotedWindow;
    public WorldCupPreamble worldCupPreamble;

    const string ResultTag = "TeamProfiles.txt?tag=PlayerLastGameResult";
    static readonly string[] leagueTitles = { "PREMIERE LEAGUE", "LEAGUE ONE", "LEAGUE TWO", "LEAGUE THREE", "CHAMPION LEAGUE" };

    // This round's fixtures other than the player's.
    List<TeamProfile[]> otherFixtures = new List<TeamProfile[]>();

    void Awake()
    {
        if (ES2.Exists("SaveData.txt?tag=TeamsPerLeague"))
        {
            teamsPerLeague = ES2.Load<int>("SaveData.txt?tag=TeamsPerLeague");
            timerSpeed = ES2.Load<float>("SaveData.txt?tag=TimerSpeed");
        }
    }

    void Start()
    {
        // The front end is the career's, which player setup begins.
        frontEnd.gameObject.SetActive(mother.GetGameMode() == GameMode.LeaguePlay && ES2.Exists("SaveData.txt?tag=PlayerTeamName"));
        if (!frontEnd.gameObject.activeSelf)
        {
            return;
        }

        teamGenerator.PlayerTeamName = ES2.Load<string>("SaveData.txt?tag=PlayerTeamName");
        if (ES2.Exists("TeamProfiles.txt?tag=Teams"))
        {
            teamGenerator.allTeamProfiles = ES2.Load<List<TeamProfile>>("TeamProfiles.txt?tag=Teams");
        }
        else
        {
            teamGenerator.GenerateCareer(teamsPerLeague * numberOfLeagues);
        }
        TeamProfile player = teamGenerator.allTeamProfiles.Find(t => t.TeamName == teamGenerator.PlayerTeamName);

        if (ES2.Exists(ResultTag))
        {
            TakeResult(player, ES2.Load<int>(ResultTag));
            teamGenerator.SaveTeams();
            ES2.Delete(ResultTag);
        }

        // The match's two sides are the player's team and its next opponent.
        playerTeamInfo = mother.teamManager.teams[0];
        nextEnemyTeamInfo = mother.teamManager.teams[1];
        playerTeamInfo.ourTeamProfile = player;
        nextEnemyTeamInfo.ourTeamProfile = Opponent(player);
        otherFixtures = OtherFixtures(player, nextEnemyTeamInfo.ourTeamProfile);
        mother.leagueGameplayManager.theLeague = (Leagues)LeagueOf(player);
        TeamProfileDisplays[0].currentTeamProfile = player;
        TeamProfileDisplays[1].currentTeamProfile = nextEnemyTeamInfo.ourTeamProfile;
        nextMatchText.text = leagueTitles[LeagueOf(player)] + ", ROUND " + (Played(player) + 1) + ": " + player.TeamName.ToUpper() + " v " + nextEnemyTeamInfo.ourTeamProfile.TeamName.ToUpper();
        ShowTable(player);

        // At the very top the next match is the last.
        if (player.currentPosInLeague == 0)
        {
            worldCupPreamble.Open(true);
        }
    }

    /// <summary>
    /// The play button: the match against the next opponent, on the player's league's pitch (the
    /// final on its own).
    /// </summary>
    public void PlayNextMatch()
    {
        mother.pitchManager.SetPitchValue(playerTeamInfo.ourTeamProfile.currentPosInLeague == 0 ? 9 : (int)mother.leagueGameplayManager.theLeague);
        frontEnd.gameObject.SetActive(false);
        mother.transitions.TransitionEnter();
        mother.gameStateMgr.SetGameState(GameState.Gameplay);
    }

    public void EveryoneElsePretendToPlayFootball()
    {
        foreach (TeamProfile[] f in otherFixtures)
        {
            // Each side scores up to five goals by its share of the two sides' strength.
            float share = Strength(f[0]) / (Strength(f[0]) + Strength(f[1]));
            int a = Mathf.FloorToInt(Random.value * 6 * share);
            int b = Mathf.FloorToInt(Random.value * 6 * (1 - share));
            Record(f[0], a.CompareTo(b));
            Record(f[1], b.CompareTo(a));
        }
        otherFixtures.Clear();
        teamGenerator.SaveTeams();
    }

    /// <summary>
    /// The player's last result (1 won, 0 drawn, -1 lost) and its opponent's, the places it makes,
    /// and the season's end after the last round.
    /// </summary>
    void TakeResult(TeamProfile player, int result)
    {
        Record(Opponent(player), -result);
        Record(player, result);
        List<TeamProfile> order = teamGenerator.allTeamProfiles.OrderByDescending(LeagueOf).ThenByDescending(t => 3 * t.Won + t.Drawn).ThenBy(t => t.currentPosInLeague).ToList();
        for (int i = 0; i < order.Count; i++)
        {
            order[i].currentPosInLeague = i;
        }
        if (Played(player) < teamsPerLeague - 1)
        {
            return;
        }

        int league = LeagueOf(player);
        for (int pos = teamsPerLeague; pos < order.Count; pos += teamsPerLeague)
        {
            order[pos].currentPosInLeague = pos - 1;
            order[pos - 1].currentPosInLeague = pos;
        }
        foreach (TeamProfile t in order)
        {
            t.Won = t.Lost = t.Drawn = 0;
        }

        if (LeagueOf(player) > league)
        {
            transferWindow.SetInfoAndOpen(LeagueOf(player));
        }
        else if (LeagueOf(player) < league)
        {
            demotedWindow.Open(true);
        }
    }

    static void Record(TeamProfile t, int result)
    {
        if (result > 0) t.Won++;
        else if (result < 0) t.Lost++;
        else t.Drawn++;
    }

    static int Played(TeamProfile t)
    {
        return t.Won + t.Lost + t.Drawn;
    }

    /// <summary>0 for the bottom league (Premiere) up to numberOfLeagues - 1 for the top.</summary>
    int LeagueOf(TeamProfile t)
    {
        return numberOfLeagues - 1 - t.currentPosInLeague / teamsPerLeague;
    }

    List<TeamProfile> League(int league)
    {
        return teamGenerator.allTeamProfiles.FindAll(t => LeagueOf(t) == league);
    }

    /// <summary>The team of its league the player meets in the round it has reached.</summary>
    TeamProfile Opponent(TeamProfile player)
    {
        List<TeamProfile> rivals = League(LeagueOf(player));
        rivals.Remove(player);
        return rivals[Played(player) % rivals.Count];
    }

    List<TeamProfile[]> OtherFixtures(TeamProfile player, TeamProfile opponent)
    {
        var fixtures = new List<TeamProfile[]>();
        for (int l = 0; l < numberOfLeagues; l++)
        {
            List<TeamProfile> free = League(l);
            free.Remove(player);
            free.Remove(opponent);
            // With an odd number left, one team sits the round out.
            while (free.Count > 1)
            {
                TeamProfile a = free[Random.Range(0, free.Count)];
                free.Remove(a);
                TeamProfile b = free[Random.Range(0, free.Count)];
                free.Remove(b);
                fixtures.Add(new[] { a, b });
            }
        }
        return fixtures;
    }

    /// <summary>The mean of a team's skills, its goalie's ineptitude counted against it.</summary>
    static float Strength(TeamProfile t)
    {
        float sum = 1 - t.GoalieIneptitude;
        int count = 1;
        foreach (FieldInfo f in typeof(TeamProfile).GetFields())
        {
            if (f.FieldType == typeof(float) && f.Name != "GoalieIneptitude")
            {
                sum += (float)f.GetValue(t);
                count++;
            }
        }
        return sum / count;
    }

    /// <summary>
    /// The table, top league first: each league's title, then a row for each team in its place,
    /// in the team's colour, the player's in bold. Rows are named by place, e.g. Place40.
    /// </summary>
    void ShowTable(TeamProfile player)
    {
        List<TeamProfile> order = teamGenerator.allTeamProfiles.OrderBy(t => t.currentPosInLeague).ToList();
        foreach (TeamProfile t in order)
        {
            if (t.currentPosInLeague % teamsPerLeague == 0)
            {
                LeagueSeparator sep = Instantiate(separatorPrefab, tableHolder.position, Quaternion.identity, tableHolder);
                sep.name = ((Leagues)LeagueOf(t)).ToString();
                sep.theText.text = leagueTitles[LeagueOf(t)];
            }
            TextMeshProUGUI row = Instantiate(rowPrefab, tableHolder.position, Quaternion.identity, tableHolder);
            row.name = "Place" + (t.currentPosInLeague + 1);
            row.text = (t.currentPosInLeague % teamsPerLeague + 1) + ". " + t.TeamName.ToUpper() + "  W " + t.Won + "  D " + t.Drawn + "  L " + t.Lost + "  PTS " + (3 * t.Won + t.Drawn);
            row.color = t.teamColour;
            if (t == player)
            {
                row.text = "<b>" + row.text + "</b>";
            }
        }
    }
}
