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
        if (mother.IsTraining() || busy)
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

        // TheTimer moves the half on and stops the clock; each change is handled once.
        if (halfState != handledHalf)
        {
            handledHalf = halfState;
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
        else if (currentGameState == GameState.GoalScored)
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

    /// <summary>
    /// Sends a man off: he drops the ball, leaves his team's list and stands where sent-off men go.
    /// </summary>
    public void DoRedCard(ObjectController o)
    {
        o.ballManager.DisownBall();
        mother.teamManager.teams[o.ourTeam].players.Remove(o);
        o.UnderInputControl = false;
        o.aiControl.isDisabled = true;
        o.MoveVector = Vector2.zero;
        o.ourRigidbody.velocity = Vector3.zero;
        o.ourTransform.position = mother.pitchManager.SentOffPlayersPos.position;
        o.aiControl.LogMessage("RED CARD");
        Debug.Log("RED CARD: " + o.name);
    }
}
