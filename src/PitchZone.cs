using UnityEngine;

/// <summary>
/// Marks one area of the pitch and reports each frame whether the ball is inside it.
/// </summary>
public class PitchZone : MonoBehaviour
{
    public Sensor ourSensor;
    public Mother mother;
    public bool ContainsBall;
    public Transform OurPenaltySpot;

    public int GoalValueFromHere = 1;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Membership is refreshed every frame from the sensor's collider list.
        ContainsBall = ourSensor.ListContains(mother.ball.ourCollider);
    }
}
