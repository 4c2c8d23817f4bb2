using UnityEngine;

/// <summary>
/// Shows named UI elements over the match for a while.
/// </summary>
public class CameraStateManager : MonoBehaviour
{
    public void DisplayElement(string element, float duration)
    {
    }
}
