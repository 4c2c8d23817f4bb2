using System.Collections.Generic;

/// <summary>
/// One side of a match: its players, its profile and the match's tallies.
/// </summary>
[System.Serializable]
public class Team
{
    public List<ObjectController> players = new List<ObjectController>();
    public TeamProfile ourTeamProfile = new TeamProfile();

    public int score;
    public int BigKicks;
    public int Passes;
    public int Tackles;
    public int Penalties;

    // Seconds this side held the ball.
    public float Possession;
}
