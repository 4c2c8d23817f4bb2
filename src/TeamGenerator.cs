using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes team profiles and keeps the career's teams.
/// </summary>
public class TeamGenerator : MonoBehaviour
{
    public List<TeamProfile> allTeamProfiles = new List<TeamProfile>();
    public string PlayerTeamName = "";

    public TeamProfile GenerateByFloat(float f)
    {
        return new TeamProfile();
    }

    public void SaveTeams()
    {
    }
}
