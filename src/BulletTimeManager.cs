using UnityEngine;

/// <summary>
/// Slowed time for kicks, tackles and goals.
/// </summary>
public class BulletTimeManager : MonoBehaviour
{
    public void StartBulletTime(float timeScale, string reason)
    {
    }

    public void TryEndBulletTime(ObjectController who, string reason)
    {
    }

    public void EndBulletTime()
    {
    }

    public void PauseBeat(float duration)
    {
    }
}
