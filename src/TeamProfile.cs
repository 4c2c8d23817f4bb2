using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// One team's identity and skills. Every skill is a float from 0 to 1; the AI and the ball code read
/// them through GetAIValue by field name.
/// </summary>
[System.Serializable]
public class TeamProfile
{
    public string TeamName = "";
    public string TinyTeamName = "";
    public Color teamColour = Color.white;
    public List<string> AllPlayerNames = new List<string>();
    public List<Vector3> PlayerPosOffsets = new List<Vector3>();

    // Position 0 is the top of the top league.
    public int currentPosInLeague;
    public int Won, Lost, Drawn;

    // TeamSkill
    public float Aggression, Teamplay, Spread, StrikerResponse, BlockerResponse, Cool;
    // Stamina
    public float Speed;
    // BallSkills
    public float KickStrength, Aftertouch, Accuracy;
    // TackleSkill
    public float TacklePossessionSkill, TacklePossessionEvade, TackleFear, BaseMarkResponsiveness, Intimidation;
    // GoldkeeperSkill
    public float GoalieRetrieveDist, GoalieResponse, GoalieSpeedMultiplier, GoalieBallFinderSkill, GoalieIneptitude;

    /// <summary>
    /// A skill by its field name. BallInterceptionDelay has no field: it is the seconds a team
    /// waits before chasing a pass, shorter the more responsive its marking.
    /// </summary>
    public float GetAIValue(string valueName)
    {
        if (valueName == "BallInterceptionDelay")
        {
            return 1f - BaseMarkResponsiveness;
        }

        FieldInfo f = typeof(TeamProfile).GetField(valueName);
        if (f == null || f.FieldType != typeof(float))
        {
            Debug.LogError("No AI value called " + valueName);
            return 0;
        }
        return (float)f.GetValue(this);
    }

    /// <summary>
    /// How quickly this team responds against a player of the given role.
    /// </summary>
    public float ResponseMultiplier(PlayerType forType)
    {
        return forType == PlayerType.Goalie ? GoalieResponse : StrikerResponse;
    }

    /// <summary>
    /// Copies every value of another profile; the lists are copied, so copying a profile onto
    /// itself leaves it as it was.
    /// </summary>
    public void GetValuesFrom(TeamProfile other)
    {
        foreach (FieldInfo f in typeof(TeamProfile).GetFields())
        {
            f.SetValue(this, f.GetValue(other));
        }
        AllPlayerNames = new List<string>(other.AllPlayerNames);
        PlayerPosOffsets = new List<Vector3>(other.PlayerPosOffsets);
    }
}
