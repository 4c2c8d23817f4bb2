using UnityEngine;

/// <summary>
/// The match's state and half.
/// </summary>
public class GameStateManager : MonoBehaviour
{
    public enum HalfState
    {
        FirstHalf,
        SecondHalf,
        EndHalf
    }

    public GameState currentGameState;
    public HalfState halfState;

    public void SetGameState(GameState s)
    {
        currentGameState = s;
    }

    public void SetHalfState(HalfState h)
    {
        halfState = h;
    }

    public void DoRedCard(ObjectController o)
    {
    }
}
