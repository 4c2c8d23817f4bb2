/// <summary>
/// What a player is doing; the animation follows it.
/// </summary>
public enum ObjectState
{
    Idle,
    Running,
    ChargingKick,
    Kicking,
    ChargingTackle,
    Tackling,
    ImpotentTackling,
    Dashing,
    Diving,
    DivingLeft,
    DiveRecover,
    Damaged,
    Confused,
    Celebrating,
    Dejected,
    Kissing
}
