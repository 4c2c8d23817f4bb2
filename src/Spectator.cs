using UnityEngine;

/// <summary>
/// One fan in the stands.
/// </summary>
public class Spectator : MonoBehaviour
{
    public Mother mother;
    public Transform ourTransform;

    public void Setup(Mother m)
    {
        mother = m;
        ourTransform = transform;
    }
}
