/// <summary>
/// One state of a player's AI. ObjectAI runs the states only while UseRenvevikAI is on.
/// </summary>
public abstract class AIState
{
    public static bool UseRenvevikAI = true;

    public abstract void Enter(ObjectAI ai);

    public abstract void Update(ObjectAI ai);

    public abstract void Exit(ObjectAI ai);
}
