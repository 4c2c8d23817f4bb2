using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes team profiles and keeps the career's teams. GenerateByFloat takes an ineptitude: 0 gives
/// the best skills, 1 the worst.
/// </summary>
public class TeamGenerator : MonoBehaviour
{
    public List<TeamProfile> allTeamProfiles = new List<TeamProfile>();
    public string PlayerTeamName = "";
    public PlayerNameGenerator nameGenerator;

    // Enough places and player names for the largest team.
    public int positionsPerTeam = 10;
    public float skillSpread = 0.15f;

    static readonly string[] places = { "Muckton", "Sludgeford", "Grimbly", "Puddlecombe", "Dampton", "Kettleby", "Soggington", "Boggart", "Wretchley", "Clumpton", "Drizzleby", "Scuffham", "Mudbury", "Thudmoor", "Gravelhurst", "Nettleby", "Crumpley", "Blustow", "Yawnford", "Splodge" };
    static readonly string[] suffixes = { "Rovers", "Athletic", "Wanderers", "Town", "City", "Albion", "Rangers", "Hotspur", "Thistle", "Argyle" };

    public TeamProfile GenerateByFloat(float ineptitude)
    {
        return Generate(ineptitude, positionsPerTeam);
    }

    /// <summary>
    /// A new career: teamCount teams, the better the higher they start, and the player's team from
    /// what setup saved at the bottom. Each of the name generator's names is given out once, so
    /// only the player's team, whose men are named on screen, draws names.
    /// </summary>
    public void GenerateCareer(int teamCount)
    {
        allTeamProfiles.Clear();
        for (int pos = 0; pos < teamCount - 1; pos++)
        {
            TeamProfile t;
            do
            {
                t = Generate((float)pos / teamCount, 0);
            } while (allTeamProfiles.Exists(other => other.TeamName == t.TeamName));
            t.currentPosInLeague = pos;
            allTeamProfiles.Add(t);
        }

        TeamProfile p = Generate(ES2.Load<float>("SaveData.txt?tag=Difficulty"), positionsPerTeam);
        p.TeamName = PlayerTeamName;
        p.TinyTeamName = PlayerTeamName.Substring(0, 3).ToUpper();
        p.teamColour = ES2.Load<Color>("SaveData.txt?tag=PlayerTeamColour");
        p.AllPlayerNames[0] = ES2.Load<string>("SaveData.txt?tag=StarStrikerName");
        p.currentPosInLeague = teamCount - 1;
        allTeamProfiles.Add(p);
        SaveTeams();
    }

    TeamProfile Generate(float ineptitude, int nameCount)
    {
        var p = new TeamProfile();
        string place = places[Random.Range(0, places.Length)];
        p.TeamName = place + " " + suffixes[Random.Range(0, suffixes.Length)];
        p.TinyTeamName = place.Substring(0, 3).ToUpper();
        p.teamColour = ColorHelper.RandomBrightColor();

        p.Aggression = Skill(ineptitude);
        p.Teamplay = Skill(ineptitude);
        p.Spread = Skill(ineptitude);
        p.StrikerResponse = Skill(ineptitude);
        p.BlockerResponse = Skill(ineptitude);
        p.Cool = Skill(ineptitude);
        p.Speed = Skill(ineptitude);
        p.KickStrength = Skill(ineptitude);
        p.Aftertouch = Skill(ineptitude);
        p.Accuracy = Skill(ineptitude);
        p.TacklePossessionSkill = Skill(ineptitude);
        p.TacklePossessionEvade = Skill(ineptitude);
        p.TackleFear = Skill(ineptitude);
        p.BaseMarkResponsiveness = Skill(ineptitude);
        p.Intimidation = Skill(ineptitude);
        p.GoalieRetrieveDist = Skill(ineptitude);
        p.GoalieResponse = Skill(ineptitude);
        p.GoalieSpeedMultiplier = Skill(ineptitude);
        p.GoalieBallFinderSkill = Skill(ineptitude);
        // GoalieIneptitude rises with ineptitude where every other value falls.
        p.GoalieIneptitude = 1 - Skill(ineptitude);

        for (int i = 0; i < positionsPerTeam; i++)
        {
            // x across the pitch, z back from the centre line toward the team's own goal.
            p.PlayerPosOffsets.Add(new Vector3(Random.Range(-18f, 18f), 0, Random.Range(6f, 30f)));
        }
        for (int i = 0; i < nameCount; i++)
        {
            p.AllPlayerNames.Add(nameGenerator.GenerateName());
        }
        return p;
    }

    float Skill(float ineptitude)
    {
        return Mathf.Clamp01(1 - ineptitude + Random.Range(-skillSpread, skillSpread));
    }

    public void SaveTeams()
    {
        ES2.Save(allTeamProfiles, "TeamProfiles.txt?tag=Teams");
    }
}
