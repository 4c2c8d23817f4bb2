using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the other players within a radius, and within a view cone around a facing (degrees
/// clockwise from world +z); the passing search uses it.
/// </summary>
public class FieldOfView : MonoBehaviour
{
    public ObjectController controller;

    public List<Transform> FindVisibleTargets(float viewRadius, float viewAngle, float facingAngle)
    {
        var found = new List<Transform>();
        foreach (ObjectController oc in InRadius(viewRadius))
        {
            Vector3 diff = oc.ourTransform.position - controller.ourTransform.position;
            float angle = Mathf.Atan2(diff.x, diff.z) * Mathf.Rad2Deg;
            if (Mathf.Abs(Mathf.DeltaAngle(facingAngle, angle)) <= viewAngle / 2)
            {
                found.Add(oc.ourTransform);
            }
        }
        return found;
    }

    /// <summary>
    /// Everyone within the radius, whichever way they are.
    /// </summary>
    public List<Collider> GetAllTargetsInRadius(float viewRadius, float viewAngle, float facingAngle)
    {
        var found = new List<Collider>();
        foreach (ObjectController oc in InRadius(viewRadius))
        {
            found.Add(oc.ourCollider);
        }
        return found;
    }

    List<ObjectController> InRadius(float radius)
    {
        var found = new List<ObjectController>();
        foreach (ObjectController oc in ObjectController.all)
        {
            if (oc != controller && Vector3.Distance(oc.ourTransform.position, controller.ourTransform.position) <= radius)
            {
                found.Add(oc);
            }
        }
        return found;
    }
}
