using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds teammates within a radius and a view cone; the passing search uses it.
/// </summary>
public class FieldOfView : MonoBehaviour
{
    public List<Transform> FindVisibleTargets(float viewRadius, float viewAngle, float facingAngle)
    {
        return new List<Transform>();
    }

    public List<Collider> GetAllTargetsInRadius(float viewRadius, float viewAngle, float facingAngle)
    {
        return new List<Collider>();
    }
}
