using UnityEngine;

/// <summary>
/// A player's sprint: holding the Sprint axis raises a speed multiplier from 1 up to
/// sprintSpeedMax, once the skill is unlocked; letting go eases it back.
/// </summary>
public class ObjectSprint : MonoBehaviour
{
    public ObjectController controller;
    public float sprintSpeedMax = 1.5f;
    public float rampPerSecond = 2f;

    float boost = 1;

    public float GetSprintBoostAmount()
    {
        return boost;
    }

    void Update()
    {
        bool sprinting = controller.UnderInputControl
            && controller.mother.skillsManager.SprintUnlocked()
            && controller.mother.inputManager.thisRewiredPlayer.GetAxis("Sprint") > 0.5f;
        boost = Mathf.MoveTowards(boost, sprinting ? sprintSpeedMax : 1, rampPerSecond * Time.deltaTime);
    }
}
