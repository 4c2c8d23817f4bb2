using UnityEngine;

/// <summary>
/// A player's sideways dash (DashLeft, DashRight).
/// </summary>
public class ObjectDash : MonoBehaviour
{
    public bool canDash;
    public bool hasDashImmunity;
}
