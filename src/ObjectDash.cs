using UnityEngine;

/// <summary>
/// A player's sideways dash: DashLeft or DashRight while holding the ball, once a possession,
/// once the skill is unlocked. For a short time after a dash the player cannot be tackled.
/// </summary>
public class ObjectDash : MonoBehaviour
{
    public ObjectController controller;
    public bool canDash = true;
    public bool hasDashImmunity;

    public float dashSpeed = 40;
    public float dashTime = 0.25f;
    public float immunityTime = 1f;

    float dashCount;
    float immunityCount;
    bool hadBall;

    void Update()
    {
        bool hasBall = controller.ballManager.ourBall != null;
        // A lost possession gives the dash back for the next one.
        if (hadBall && !hasBall)
        {
            canDash = true;
        }
        hadBall = hasBall;

        if (immunityCount > 0)
        {
            immunityCount -= Time.deltaTime;
            hasDashImmunity = immunityCount > 0;
        }

        if (controller.GetObjectState() == ObjectState.Dashing)
        {
            dashCount -= Time.deltaTime;
            if (dashCount <= 0)
            {
                controller.SetObjectState(ObjectState.Running);
            }
            return;
        }

        if (!controller.UnderInputControl || !hasBall || !canDash || !controller.mother.skillsManager.DashUnlocked())
        {
            return;
        }

        Rewired.Player input = controller.mother.inputManager.thisRewiredPlayer;
        if (input.GetButtonDown("DashLeft"))
        {
            Dash(-1);
        }
        else if (input.GetButtonDown("DashRight"))
        {
            Dash(1);
        }
    }

    /// <summary>
    /// Bursts to the left (-1) or right (1) of the player's facing.
    /// </summary>
    void Dash(int side)
    {
        float radians = controller.Angle * Mathf.Deg2Rad;
        Vector3 right = new Vector3(Mathf.Cos(radians), 0, -Mathf.Sin(radians));
        controller.ourRigidbody.velocity = right * side * dashSpeed;
        controller.SetObjectState(ObjectState.Dashing);
        canDash = false;
        dashCount = dashTime;
        immunityCount = immunityTime;
        hasDashImmunity = true;
    }
}
