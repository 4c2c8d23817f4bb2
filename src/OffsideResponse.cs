/// <summary>
/// An AI state.
/// </summary>
public class OffsideResponse : AIState
{
    public OffsideResponse(int offsideSide)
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
