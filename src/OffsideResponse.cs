using UnityEngine;

/// <summary>
/// An offside zone is open on one side of the pitch (1: positive x, -1: negative x): the man gets out
/// of it, carrying the ball on toward goal if he has it. ObjectAI suspends the current state for
/// this and resumes it after.
/// </summary>
public class OffsideResponse : AIState
{
    int offsideSide;

    public OffsideResponse(int offsideSide)
    {
        this.offsideSide = offsideSide;
    }

    public override void Enter(ObjectAI ai)
    {
    }

    public override void Update(ObjectAI ai)
    {
        Vector3 me = ai.controller.ourTransform.position;
        float centreX = ai.controller.mother.pitchManager.CentrePoint.position.x;
        Vector3 target = new Vector3(centreX - offsideSide * 4f, 0f, me.z);
        if (ai.controller.ballManager.ourBall != null)
        {
            target.z += Mathf.Sign(ai.opponentGoal.ourTransform.position.z - me.z) * 6f;
        }
        else if ((me.x - centreX) * offsideSide < 0f)
        {
            // Already clear of the zone.
            target.x = me.x;
        }
        ai.SetDesiredPosition(target, 0f, 0.2f);
    }

    public override void Exit(ObjectAI ai)
    {
    }
}
