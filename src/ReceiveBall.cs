using UnityEngine;

/// <summary>
/// A pass is on its way: the receiver holds his position, not swayed by other suggestions, until the
/// ball reaches him or is lost (taken, stopped short, or too long in coming), then scrambles.
/// </summary>
public class ReceiveBall : AIState
{
    Vector3 receivePosition;
    float giveUpAt;

    public ReceiveBall(Vector3 receivePosition)
    {
        this.receivePosition = receivePosition;
    }

    public override void Enter(ObjectAI ai)
    {
        giveUpAt = Time.time + 2.5f;
        ai.stickyState = true;
    }

    public override void Update(ObjectAI ai)
    {
        Ball ball = ai.controller.mother.ball;
        bool lost = ball.GetIsOwned() || ball.ourRigidbody.velocity.magnitude < 2f || Time.time > giveUpAt;
        if (ai.controller.ballManager.ourBall != null || lost)
        {
            ai.SwitchState(new ScrambleForBall(0f));
            return;
        }
        ai.SetDesiredPosition(receivePosition, 0f, 0.1f);
    }

    public override void Exit(ObjectAI ai)
    {
        ai.stickyState = false;
    }
}
