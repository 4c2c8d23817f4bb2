using UnityEngine;

/// <summary>
/// A goalie's dive to one side along the goal line, then a moment to get up.
/// </summary>
public class ObjectDive : MonoBehaviour
{
    public ObjectController controller;
    public float diveSpeed = 20;
    public float diveTime = 0.5f;
    public float recoverTime = 0.5f;

    float count;

    /// <summary>
    /// DiveLeft goes toward world -x, DiveRight toward +x.
    /// </summary>
    public void Dive(ObjectDir dir)
    {
        float side = dir == ObjectDir.DiveLeft ? -1 : 1;
        controller.ourRigidbody.velocity = new Vector3(side * diveSpeed, 0, 0);
        controller.SetObjectState(dir == ObjectDir.DiveLeft ? ObjectState.DivingLeft : ObjectState.Diving);
        count = diveTime;
    }

    void Update()
    {
        ObjectState s = controller.GetObjectState();
        if (s != ObjectState.Diving && s != ObjectState.DivingLeft && s != ObjectState.DiveRecover)
        {
            return;
        }

        count -= Time.deltaTime;
        if (count > 0)
        {
            return;
        }

        if (s == ObjectState.DiveRecover)
        {
            controller.SetObjectState(ObjectState.Idle);
        }
        else
        {
            controller.ourRigidbody.velocity = Vector3.zero;
            controller.SetObjectState(ObjectState.DiveRecover);
            count = recoverTime;
        }
    }
}
