using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league career: the leagues' tables, the player's team and its next opponent.
/// </summary>
public class TheLeagues : MonoBehaviour
{
    public int teamsPerLeague = 8;
    public int numberOfLeagues = 5;
    public float timerSpeed = 10;
    public TeamGenerator teamGenerator;
    public Team playerTeamInfo;
    public Team nextEnemyTeamInfo;
    public List<TeamProfileDataDisplay> TeamProfileDisplays = new List<TeamProfileDataDisplay>();

    public void EveryoneElsePretendToPlayFootball()
    {
    }
}
