using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The two teams of a match and who the human controls.
/// </summary>
public class TeamManager : MonoBehaviour
{
    public List<Team> teams = new List<Team>();
    public int playerTeam = 0;
    public int playersPerTeam = 5;
    public float OverallGameSpeed = 1;
    public List<Color> skinTones = new List<Color>();
    public List<Color> hairColours = new List<Color>();
    public bool aiActive = true;
    public ObjectController lastGoalScorer;
    public int lastGoalScoredAgainstTeam;
    public ObjectController currentControlledPlayer;
}
