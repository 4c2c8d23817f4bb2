/// <summary>
/// An AI state.
/// </summary>
public class ScrambleForBall : AIState
{
    public ScrambleForBall(float delay)
    {
    }

    public override void Enter(ObjectAI ai)
    {
    }

    public override void Update(ObjectAI ai)
    {
    }

    public override void Exit(ObjectAI ai)
    {
    }
}
