using UnityEngine;

/// <summary>
/// A player's sprint: a speed multiplier from 1 up to sprintSpeedMax.
/// </summary>
public class ObjectSprint : MonoBehaviour
{
    public float sprintSpeedMax = 1.5f;

    public float GetSprintBoostAmount()
    {
        return 1;
    }
}
