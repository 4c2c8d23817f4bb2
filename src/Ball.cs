using UnityEngine;

/// <summary>
/// The ball: who owns it, how it was kicked and how high it flies. An owned ball is carried at its
/// owner's feet; a kicked ball flies with its height (world y) under gravity, and its kicker under
/// input control can bend it with aftertouch while that skill is unlocked.
/// </summary>
public class Ball : MonoBehaviour
{
    public Mother mother;
    public Transform ourTransform;
    public Rigidbody ourRigidbody;
    public Collider ourCollider;
    public SkeletonAnimation ourAnim;
    public GameObject GoalScoredFX, GoalScoredFXDB;
    public GameObject passingTrail;

    public ObjectController ourOwner;
    public ObjectController lastOwner;
    public ObjectController lastPassedTo;

    public float height;
    public bool IsCollectible = true;
    public bool isInAftertouch;
    public bool LandedSinceKicked;
    public Vector3 KickedFrom;
    public int GoalValue = 1;

    public float gravity = 25;
    public float bounce = 0.4f;
    public float carryDistance = 1.2f;
    public float aftertouchTime = 1.5f;
    // Degrees a second the flight turns at full aftertouch; the kicker's Aftertouch skill scales it
    // from half to all of this.
    public float aftertouchTurn = 120;
    public float uncollectibleTime = 0.4f;

    float aftertouchCount;
    float uncollectibleCount;

    public bool GetIsOwned()
    {
        return ourOwner != null;
    }

    /// <summary>
    /// Gives the ball to a player, or frees it with null.
    /// </summary>
    public void SetAsOwned(ObjectController owner)
    {
        ourOwner = owner;
        if (owner == null)
        {
            return;
        }

        lastOwner = owner;
        IsCollectible = true;
        isInAftertouch = false;
        aftertouchCount = 0;
        SetPassingTrailActive(false);
    }

    /// <summary>
    /// Launches the ball along the ground velocity (x, z) with an upward speed of kickHeight. With
    /// tempPreventCollection (a big kick), it cannot be collected by outfield players for a moment.
    /// </summary>
    public void Kick(Vector2 velocity, float kickHeight, Vector3 kickedFrom, bool tempPreventCollection)
    {
        if (ourOwner != null)
        {
            lastOwner = ourOwner;
        }

        GoalValue = 1;
        foreach (PitchZone z in mother.pitchManager.pitchZones)
        {
            if (z.ContainsBall)
            {
                GoalValue = z.GoalValueFromHere;
            }
        }

        KickedFrom = kickedFrom;
        LandedSinceKicked = false;
        ourRigidbody.isKinematic = false;
        ourRigidbody.velocity = new Vector3(velocity.x, kickHeight, velocity.y);
        aftertouchCount = lastOwner != null && lastOwner.UnderInputControl ? aftertouchTime : 0;

        if (tempPreventCollection)
        {
            IsCollectible = false;
            uncollectibleCount = uncollectibleTime;
        }
    }

    public void SetBallType(int type)
    {
        ourAnim.state.SetAnimation(2, "BallType_" + type, true);
    }

    public void SetPassingTrailActive(bool on)
    {
        passingTrail.SetActive(on);
    }

    /// <summary>
    /// Puts a free ball at rest on the ground.
    /// </summary>
    public void PlaceAt(Vector3 pos)
    {
        ourOwner = null;
        ourTransform.position = new Vector3(pos.x, 0, pos.z);
        ourRigidbody.velocity = Vector3.zero;
        IsCollectible = true;
        isInAftertouch = false;
        aftertouchCount = 0;
        height = 0;
    }

    void Update()
    {
        if (ourOwner != null)
        {
            float a = ourOwner.Angle * Mathf.Deg2Rad;
            ourTransform.position = ourOwner.ourTransform.position + new Vector3(Mathf.Sin(a), 0, Mathf.Cos(a)) * carryDistance;
            ourRigidbody.velocity = Vector3.zero;
            height = 0;
            return;
        }

        if (uncollectibleCount > 0)
        {
            uncollectibleCount -= Time.deltaTime;
            if (uncollectibleCount <= 0)
            {
                IsCollectible = true;
            }
        }

        Fly();
        Aftertouch();
    }

    void Fly()
    {
        Vector3 v = ourRigidbody.velocity;
        Vector3 pos = ourTransform.position;
        if (pos.y > 0 || v.y > 0)
        {
            v.y -= gravity * Time.deltaTime;
        }
        if (pos.y <= 0 && v.y < 0)
        {
            pos.y = 0;
            v.y = -v.y * bounce;
            if (v.y < 1)
            {
                v.y = 0;
            }
            LandedSinceKicked = true;
            ourTransform.position = pos;
        }
        ourRigidbody.velocity = v;
        height = ourTransform.position.y;
    }

    /// <summary>
    /// The right stick bends the flight; with keys, Kick held again and the move keys.
    /// </summary>
    void Aftertouch()
    {
        isInAftertouch = false;
        if (aftertouchCount <= 0)
        {
            return;
        }
        aftertouchCount -= Time.deltaTime;

        if (!mother.skillsManager.AftertouchUnlocked())
        {
            return;
        }

        InputManager input = mother.inputManager;
        float turn = input.usingMouseControls
            ? (input.thisRewiredPlayer.GetButton("Kick") ? input.GetHorizontalValue() : 0)
            : input.GetRSHorizontalValue();
        if (turn == 0)
        {
            return;
        }

        isInAftertouch = true;
        float skill = Mathf.Lerp(0.5f, 1f, mother.teamManager.teams[lastOwner.ourTeam].ourTeamProfile.Aftertouch);
        Quaternion bend = Quaternion.Euler(0, turn * aftertouchTurn * skill * Time.deltaTime, 0);
        ourRigidbody.velocity = bend * ourRigidbody.velocity;
    }
}
