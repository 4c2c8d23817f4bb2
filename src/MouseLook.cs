using UnityEngine;

/// <summary>
/// The aim point (nubbin) that mouse controls move in a circle around a player: SetToStartRot
/// puts it ahead of the player, Move turns it by the mouse's sideways movement.
/// </summary>
public class MouseLook : MonoBehaviour
{
    public ObjectController controller;
    public Transform nubbin;
    public float distance = 3;
    public float degreesPerSecond = 360;

    float aim;

    public void SetToStartRot()
    {
        aim = controller.Angle;
        Place();
    }

    public void Move(float x, float y)
    {
        aim += x * degreesPerSecond * Time.unscaledDeltaTime;
        Place();
    }

    void Update()
    {
        Place();
    }

    void Place()
    {
        float radians = aim * Mathf.Deg2Rad;
        nubbin.position = controller.ourTransform.position + new Vector3(Mathf.Sin(radians), 0, Mathf.Cos(radians)) * distance;
    }
}
