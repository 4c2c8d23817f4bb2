using UnityEngine;

/// <summary>
/// Fever points earned by play, banked after goals.
/// </summary>
public class XPManager : MonoBehaviour
{
    public int BankedFever;
    public float feverMultiplier = 1;

    public void AddXP(ObjectController who, int amount, Vector3 worldPos)
    {
    }

    public void Bank(int goalTeam, int score)
    {
    }

    public void ResetFeverPoints(int team)
    {
    }
}
