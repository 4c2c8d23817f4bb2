using UnityEngine;

/// <summary>
/// The aim point (nubbin) that mouse controls move around a player.
/// </summary>
public class MouseLook : MonoBehaviour
{
    public Transform nubbin;

    public void SetToStartRot()
    {
    }

    public void Move(float x, float y)
    {
    }
}
