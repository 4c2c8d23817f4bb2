using UnityEngine;

/// <summary>
/// Places the extra time icons on the pitch.
/// </summary>
public class ExtraTimeManager : MonoBehaviour
{
    public void DeclareCollected(ExtraTimeIcon icon)
    {
    }
}
