using UnityEngine;

/// <summary>
/// Slowed time for kicks, tackles and goals. Each slow-down has a reason, and only the same reason
/// (or EndBulletTime) ends it. PauseBeat is a short hit-stop. While the pause menu has time stopped
/// nothing here touches the time scale.
/// </summary>
public class BulletTimeManager : MonoBehaviour
{
    public Mother mother;
    public float beatScale = 0.05f;

    public string currentReason;
    float slowScale = 1;
    float beatCount;

    public void StartBulletTime(float timeScale, string reason)
    {
        currentReason = reason;
        slowScale = timeScale;
        Apply();
    }

    /// <summary>
    /// Ends the slow-down only if it is the one started for this reason.
    /// </summary>
    public void TryEndBulletTime(ObjectController who, string reason)
    {
        if (currentReason == reason)
        {
            EndBulletTime();
        }
    }

    public void EndBulletTime()
    {
        currentReason = null;
        slowScale = 1;
        Apply();
    }

    public void PauseBeat(float duration)
    {
        if (Paused())
        {
            return;
        }
        beatCount = duration;
        Apply();
    }

    /// <summary>
    /// Once time runs again after a pause, it runs at the scale of what is slowed now, even if
    /// that ended during the pause.
    /// </summary>
    void Update()
    {
        if (beatCount > 0)
        {
            beatCount -= Time.unscaledDeltaTime;
        }
        Apply();
    }

    /// <summary>
    /// A running beat wins over the slow-down; neither overrides a stopped clock.
    /// </summary>
    void Apply()
    {
        if (Paused())
        {
            return;
        }
        Time.timeScale = beatCount > 0 ? Mathf.Min(beatScale, slowScale) : slowScale;
    }

    bool Paused()
    {
        return Time.timeScale == 0;
    }
}
