using System.Collections;
using UnityEngine;

/// <summary>
/// The match's state and half, and the match flow: a menu setting Gameplay starts the match (both
/// teams spawn, the kick-off counts down, the clock and the match music start); after a goal the
/// side that conceded kicks off; at half time the teams change ends; at full time the scorecard
/// shows.
/// </summary>
public class GameStateManager : MonoBehaviour
{
    public enum HalfState
    {
        FirstHalf,
        SecondHalf,
        EndHalf
    }

    public Mother mother;
    public KickOffUI kickOffUI;
    public FinalScorecard finalScorecard;
    public GameState currentGameState;
    public HalfState halfState;

    // Seconds of the kick-off countdown before play, and of the pauses at a goal and half time.
    public float kickOffTime = 3f;
    public float afterGoalTime = 2f;
    public float halfTimeTime = 3f;

    bool matchStarted;
    bool busy;

    void Start()
    {
        if (mother.GetGameMode() == GameMode.LeaguePlay)
        {
            currentGameState = GameState.FrontEnd;
        }
        else
        {
            currentGameState = GameState.Menu;
        }

        // The tutorial opens in place of a menu.
        if (mother.IsTraining())
        {
            mother.trainingManager.GoTraining();
        }
    }

    public void SetGameState(GameState s)
    {
        currentGameState = s;
    }

    public void SetHalfState(HalfState h)
    {
        halfState = h;
    }

    void Update()
    {
        if (mother.IsTraining())
        {
            return;
        }

        if (!matchStarted)
        {
            // The menus start the match by setting Gameplay themselves.
            if (currentGameState == GameState.Gameplay)
            {
                StartMatch();
            }
            return;
        }

        // TheTimer moves the half on and stops the clock; each change is handled once, and the
        // restart after a goal scored just before it gives way.
        if (halfState != handledHalf)
        {
            handledHalf = halfState;
            StopAllCoroutines();
            if (halfState == HalfState.SecondHalf)
            {
                StartCoroutine(HalfTime());
            }
            else
            {
                busy = true;
                currentGameState = GameState.HalfTime;
                finalScorecard.Show(true);
            }
        }
        else if (!busy && currentGameState == GameState.GoalScored)
        {
            StartCoroutine(AfterGoal());
        }
    }

    HalfState handledHalf;

    void StartMatch()
    {
        matchStarted = true;
        mother.teamManager.SpawnTeams();
        MusicManager music = FindObjectOfType<MusicManager>();
        if (music != null)
        {
            music.PreloadTrack();
            music.PlayTrack("PRELOADED");
            music.SetMusicType(MusicType.InGame);
        }
        StartCoroutine(KickOff(mother.teamManager.playerTeam));
    }

    /// <summary>
    /// Everyone back in place, the countdown, then play and the clock.
    /// </summary>
    IEnumerator KickOff(int kickingTeam)
    {
        busy = true;
        currentGameState = GameState.WaitingForKickOff;
        mother.teamManager.ResetPositions(kickingTeam);
        kickOffUI.DoKickOff();
        yield return new WaitForSeconds(kickOffTime);
        currentGameState = GameState.Gameplay;
        mother.theTimer.StartTimer();
        busy = false;
    }

    IEnumerator AfterGoal()
    {
        busy = true;
        yield return new WaitForSeconds(afterGoalTime);
        yield return KickOff(mother.teamManager.lastGoalScoredAgainstTeam);
    }

    /// <summary>
    /// The teams change ends, and the side that did not kick off the first half kicks off the second.
    /// </summary>
    IEnumerator HalfTime()
    {
        busy = true;
        currentGameState = GameState.HalfTime;
        yield return new WaitForSeconds(halfTimeTime);
        foreach (Goal g in mother.teamManager.goals)
        {
            g.ourTeam = g.ourTeam == 0 ? 1 : 0;
        }
        yield return KickOff(mother.teamManager.playerTeam == 0 ? 1 : 0);
    }

    // How far from the penalty spot, toward the centre, the other men wait.
    public float penaltyClearDistance = 10f;

    /// <summary>
    /// A tackle on a man without the ball: play stops and his team takes a penalty at the goal it
    /// attacks.
    /// </summary>
    public void AwardPenalty(int team)
    {
        if (currentGameState != GameState.Gameplay || busy)
        {
            return;
        }
        mother.teamManager.teams[team].Penalties++;
        StartCoroutine(Penalty(team));
    }

    /// <summary>
    /// The taker (the fouled team's fit man nearest the spot) holds the ball on the spot, the goalie
    /// stands at his rest position and everyone else waits back toward the centre; the game waits
    /// for the kick (Kick for the player's team, TakePenalty for the CPU), then play goes on.
    /// </summary>
    IEnumerator Penalty(int team)
    {
        busy = true;
        currentGameState = GameState.Penalty_waitingForInput;
        mother.theTimer.StopTimer();
        mother.bulletTimeManager.EndBulletTime();
        TeamManager tm = mother.teamManager;
        Goal goal = tm.Goal(team == 0 ? 1 : 0);
        Vector3 spot = goal.ourPitchZone.OurPenaltySpot.position;
        Vector3 toGoal = (goal.ourTransform.position - spot).normalized;

        ObjectController taker = null;
        float best = float.MaxValue;
        foreach (ObjectController oc in tm.teams[team].players)
        {
            bool fit = oc.ourHealth.healthState != HealthState.Damaged && oc.confusion.confusionState != ConfusionState.Confused;
            float d = Vector3.Distance(oc.ourTransform.position, spot) + (fit ? 0 : 500) + (oc.ourPlayerType == PlayerType.Goalie ? 1000 : 0);
            if (d < best)
            {
                best = d;
                taker = oc;
            }
        }

        foreach (Team t in tm.teams)
        {
            foreach (ObjectController oc in t.players)
            {
                oc.ballManager.EndKicking();
                oc.ballManager.DisownBall();
                oc.SetObjectState(ObjectState.Idle);
                oc.ourRigidbody.velocity = Vector3.zero;
                oc.MoveVector = Vector2.zero;
                Vector3 pos = oc.ourTransform.position;
                if (oc.ourPlayerType == PlayerType.Goalie && oc.ourTeam == goal.ourTeam)
                {
                    pos = goal.GoalieRestPos.position;
                }
                else if (oc != taker && Vector3.Dot(pos - spot, toGoal) > -penaltyClearDistance)
                {
                    pos += toGoal * (-penaltyClearDistance - Vector3.Dot(pos - spot, toGoal));
                }
                oc.ourTransform.position = pos;
                oc.aiControl.StopWhereYouAre(0, 0);
            }
        }

        mother.ball.PlaceAt(spot);
        taker.ourTransform.position = spot - toGoal * mother.ball.carryDistance;
        taker.aiControl.StopWhereYouAre(0, 0);
        taker.LookAt(spot);
        while (taker.ballManager.ourBall == null)
        {
            // A man just hurt must get up before he can take it.
            taker.ballManager.ourBallFinder.OwnBall(mother.ball);
            yield return null;
        }
        // His hold on the spot counts from now, not from open play.
        taker.ballManager.OwnedBallCount = 0;
        taker.ballManager.SetInForcedKick(true);
        if (team != tm.playerTeam)
        {
            // A state suspended for an offside is resumed by the first switch.
            taker.aiControl.SwitchState(new TakePenalty(), false);
            if (taker.aiControl.currentStateName != "TakePenalty")
            {
                taker.aiControl.SwitchState(new TakePenalty(), false);
            }
        }

        while (taker.ballManager.ourBall != null)
        {
            yield return null;
        }
        taker.ballManager.SetInForcedKick(false);
        currentGameState = GameState.Gameplay;
        mother.theTimer.StartTimer();
        busy = false;
    }

    /// <summary>
    /// Sends a man off: he drops the ball, leaves his team's list and stands where sent-off men go.
    /// </summary>
    public void DoRedCard(ObjectController o)
    {
        o.ballManager.DisownBall();
        mother.teamManager.teams[o.ourTeam].players.Remove(o);
        o.UnderInputControl = false;
        o.aiControl.isDisabled = true;
        // No longer a live player, so no pass search finds him.
        o.enabled = false;
        o.MoveVector = Vector2.zero;
        o.ourRigidbody.velocity = Vector3.zero;
        o.ourTransform.position = mother.pitchManager.SentOffPlayersPos.position;
        o.aiControl.LogMessage("RED CARD");
        Debug.Log("RED CARD: " + o.name);
    }
}
