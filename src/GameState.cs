/// <summary>
/// What the match is doing; scripts test it every frame.
/// </summary>
public enum GameState
{
    Loading,
    Menu,
    FrontEnd,
    WaitingForKickOff,
    Gameplay,
    GoalScored,
    HalfTime,
    Penalty_waitingForInput
}
