using UnityEngine;

/// <summary>
/// A goalie's dive to one side.
/// </summary>
public class ObjectDive : MonoBehaviour
{
    public void Dive(ObjectDir dir)
    {
    }
}
