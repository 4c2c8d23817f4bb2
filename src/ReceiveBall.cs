/// <summary>
/// An AI state.
/// </summary>
public class ReceiveBall : AIState
{
    public ReceiveBall(UnityEngine.Vector3 receivePosition)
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
