/// <summary>
/// Fine and Alive are one state: a player who is not damaged.
/// </summary>
public enum HealthState
{
    Fine,
    Damaged,
    Alive = Fine
}
