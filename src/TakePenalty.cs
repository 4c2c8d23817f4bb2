using UnityEngine;

/// <summary>
/// A CPU team's penalty taker: once he has held the ball on the spot a short while he shoots at the
/// goal mouth away from the goalie, with the full, precise kick the penalty forces; when play goes
/// on he scrambles.
/// </summary>
public class TakePenalty : AIState
{
    float wait;

    public override void Enter(ObjectAI ai)
    {
        wait = Random.Range(1f, 2f);
    }

    public override void Update(ObjectAI ai)
    {
        ObjectController c = ai.controller;
        if (c.mother.gameStateMgr.currentGameState != GameState.Penalty_waitingForInput)
        {
            ai.SwitchState(new ScrambleForBall(0f));
            return;
        }
        if (c.ballManager.ourBall == null || c.ballManager.OwnedBallCount < wait)
        {
            return;
        }

        Vector3 aim = ai.opponentGoal.ourTransform.position;
        float half = c.mother.pitchManager.GoalWidth / 2 - 1.5f;
        aim.x += (Random.value < 0.5f ? -1 : 1) * half * Random.Range(0.4f, 1f) + Random.Range(-3f, 3f) * (1f - ai.teamProfile.Accuracy);
        Vector2 dir = ai.GetMoveVector(c.mother.ball.ourTransform.position, aim);
        c.ballManager.DoKick(dir, c.ballManager.maxKickStrength, 0f, c.ballManager.GetInForcedKick());
    }

    public override void Exit(ObjectAI ai)
    {
    }
}
