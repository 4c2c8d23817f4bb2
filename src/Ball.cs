using UnityEngine;

/// <summary>
/// The ball: who owns it, how it was kicked and how high it flies.
/// </summary>
public class Ball : MonoBehaviour
{
    public Transform ourTransform;
    public Rigidbody ourRigidbody;
    public Collider ourCollider;
    public SkeletonAnimation ourAnim;
    public GameObject GoalScoredFX, GoalScoredFXDB;

    public ObjectController ourOwner;
    public ObjectController lastOwner;
    public ObjectController lastPassedTo;

    public float height;
    public bool IsCollectible = true;
    public bool isInAftertouch;
    public bool LandedSinceKicked;
    public Vector3 KickedFrom;
    public int GoalValue = 1;

    public bool GetIsOwned()
    {
        return ourOwner != null;
    }

    public void SetAsOwned(ObjectController owner)
    {
        ourOwner = owner;
    }

    public void Kick(Vector2 velocity, float kickHeight, Vector3 kickedFrom, bool galLaunch)
    {
    }

    public void SetBallType(int type)
    {
    }

    public void SetPassingTrailActive(bool on)
    {
    }
}
