using UnityEngine;

/// <summary>
/// Links the spots where the player's team won the ball. Scripts reach it through the static I.
/// </summary>
public class ChainManager : MonoBehaviour
{
    public static ChainManager I;

    void Awake()
    {
        I = this;
    }

    public void AddLink(Vector3 pos)
    {
    }
}
