/// <summary>
/// Fine and None are one state: a player who is not confused.
/// </summary>
public enum ConfusionState
{
    Fine,
    Confused,
    None = Fine
}
