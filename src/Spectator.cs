using UnityEngine;

/// <summary>
/// One fan in the stands.
/// </summary>
public class Spectator : MonoBehaviour
{
    public Transform ourTransform;

    public void Setup(Mother m)
    {
    }
}
