using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The two teams of a match: spawning them, putting them back for a kick-off, counting possession,
/// and who the human controls (the player team's man with the ball, else its man nearest the ball).
/// </summary>
public class TeamManager : MonoBehaviour
{
    public Mother mother;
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

    public ObjectController playerPrefab;
    public List<Goal> goals = new List<Goal>();
    public KickBar kickBar;
    public KickBar tackleBar;
    public CurrentPlayerOffscreen playerOffscreen;
    public Color goalieColour = Color.yellow;

    // Behind the centre spot: where the kicking team's first man waits for a kick-off.
    public float kickOffDistance = 3;

    /// <summary>
    /// playersPerTeam men a side from the player prefab; the last of each is the goalie.
    /// </summary>
    public void SpawnTeams()
    {
        for (int t = 0; t < teams.Count; t++)
        {
            TeamProfile profile = teams[t].ourTeamProfile;
            for (int i = 0; i < playersPerTeam; i++)
            {
                PlayerType type = i == playersPerTeam - 1 ? PlayerType.Goalie : PlayerType.Striker;
                ObjectController oc = Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);
                Color jersey = type == PlayerType.Goalie ? goalieColour : profile.teamColour;
                oc.Setup(mother, kickBar, tackleBar, t, jersey, type, this, skinTones[Random.Range(0, skinTones.Count)], hairColours[Random.Range(0, hairColours.Count)]);
                oc.ourNumber = i + 1;
                oc.bodyHolder.SetNumber(oc.ourNumber);
                oc.name = profile.TinyTeamName + " " + oc.ourNumber;
                if (type != PlayerType.Goalie)
                {
                    oc.GetComponentInChildren<GoalieSlider>().NotAGoalie();
                }
                teams[t].players.Add(oc);
            }
        }
        playerOffscreen.Setup(teams[playerTeam]);
    }

    /// <summary>
    /// Puts every man back at his place and the ball on the centre spot, with the kicking team's
    /// first man just behind it.
    /// </summary>
    public void ResetPositions(int kickingTeam)
    {
        foreach (Team team in teams)
        {
            foreach (ObjectController oc in team.players)
            {
                oc.ourTransform.position = StartPosition(oc);
                oc.ourRigidbody.velocity = Vector3.zero;
                oc.MoveVector = Vector2.zero;
                oc.SetObjectState(ObjectState.Idle);
                oc.ballManager.DisownBall();
                oc.SetGoals();
                oc.LookAt(mother.pitchManager.CentrePoint.position);
                oc.aiControl.StopWhereYouAre(0, 0);
            }
        }

        Vector3 centre = mother.pitchManager.CentrePoint.position;
        mother.ball.PlaceAt(centre);
        ObjectController kicker = teams[kickingTeam].players[0];
        kicker.ourTransform.position = centre + (centre - Goal(kicker.enemyTeam).ourTransform.position).normalized * kickOffDistance;
        kicker.LookAt(centre);
        kicker.aiControl.StopWhereYouAre(0, 0);
    }

    /// <summary>
    /// The goalie rests at his goal; the others stand at the spawn point plus their profile's
    /// offset, whose z counts back from the centre line toward their own goal.
    /// </summary>
    public Vector3 StartPosition(ObjectController oc)
    {
        Goal own = Goal(oc.ourTeam);
        if (oc.ourPlayerType == PlayerType.Goalie)
        {
            return own.GoalieRestPos.position;
        }

        Vector3 spawn = mother.pitchManager.PlayersSpawn.position;
        Vector3 offset = teams[oc.ourTeam].ourTeamProfile.PlayerPosOffsets[oc.ourNumber - 1];
        float back = Mathf.Sign(own.ourTransform.position.z - spawn.z);
        return spawn + new Vector3(offset.x, 0, offset.z * back);
    }

    public Goal Goal(int team)
    {
        foreach (Goal g in goals)
        {
            if (g.ourTeam == team)
            {
                return g;
            }
        }
        return null;
    }

    void Update()
    {
        if (mother.ball.GetIsOwned())
        {
            teams[mother.ball.ourOwner.ourTeam].Possession += Time.deltaTime;
        }

        if (aiActive && teams[playerTeam].players.Count > 0)
        {
            ChooseControlledPlayer();
        }
    }

    /// <summary>
    /// A man in the middle of a tackle or a charge keeps control until it is over.
    /// </summary>
    void ChooseControlledPlayer()
    {
        ObjectController current = currentControlledPlayer;
        if (current != null && teams[playerTeam].players.Contains(current))
        {
            ObjectState s = current.GetObjectState();
            if (s == ObjectState.Tackling || s == ObjectState.ImpotentTackling || s == ObjectState.ChargingTackle || s == ObjectState.ChargingKick || s == ObjectState.Dashing)
            {
                return;
            }
        }

        ObjectController chosen = null;
        float best = float.MaxValue;
        foreach (ObjectController oc in teams[playerTeam].players)
        {
            if (oc.ballManager.ourBall != null)
            {
                chosen = oc;
                break;
            }
            float d = Vector3.Distance(oc.ourTransform.position, mother.ball.ourTransform.position);
            if (d < best)
            {
                best = d;
                chosen = oc;
            }
        }

        foreach (ObjectController oc in teams[playerTeam].players)
        {
            oc.UnderInputControl = oc == chosen;
        }
        currentControlledPlayer = chosen;
    }
}
