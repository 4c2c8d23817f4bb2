using UnityEngine;

/// <summary>
/// Fever: the player's team earns points for kicks, tackles and grabs, times a multiplier that
/// grows with each one. A goal scored banks them (times the goal's value); a goal conceded loses
/// them. The banked fever becomes the league's funds after the match.
/// </summary>
public class XPManager : MonoBehaviour
{
    public Mother mother;
    public int BankedFever;
    public float feverPoints;
    public float feverMultiplier = 1;
    public float multiplierStep = 0.1f;
    public float maxMultiplier = 5;

    public void AddXP(ObjectController who, int amount, Vector3 worldPos)
    {
        if (who.ourTeam != mother.teamManager.playerTeam)
        {
            return;
        }
        feverPoints += amount * feverMultiplier;
        feverMultiplier = Mathf.Min(feverMultiplier + multiplierStep, maxMultiplier);
    }

    /// <summary>
    /// goalTeam is the side that conceded: when it is not the player's, the player scored.
    /// </summary>
    public void Bank(int goalTeam, int score)
    {
        if (goalTeam == mother.teamManager.playerTeam)
        {
            return;
        }
        BankedFever += Mathf.RoundToInt(feverPoints * score);
        feverPoints = 0;
    }

    public void ResetFeverPoints(int team)
    {
        if (team == mother.teamManager.playerTeam)
        {
            feverPoints = 0;
        }
    }
}
