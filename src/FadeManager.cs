using UnityEngine;

/// <summary>
/// Fades the screen out and back in.
/// </summary>
public class FadeManager : MonoBehaviour
{
    public bool inFade;

    public void StartFade(float speed)
    {
    }

    public void EndFade(float speed)
    {
    }
}
