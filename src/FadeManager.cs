using UnityEngine;

/// <summary>
/// Fades the screen out and back in. StartFade darkens the screen at speed (alpha a second) and
/// sets inFade; EndFade clears it and brings the picture back at that speed.
/// </summary>
public class FadeManager : MonoBehaviour
{
    public bool inFade;
    public CanvasGroup screen;

    float target;
    float fadeSpeed;

    public void StartFade(float speed)
    {
        inFade = true;
        target = 1;
        fadeSpeed = speed;
    }

    public void EndFade(float speed)
    {
        inFade = false;
        target = 0;
        fadeSpeed = speed;
    }

    void Update()
    {
        screen.alpha = Mathf.MoveTowards(screen.alpha, target, fadeSpeed * Time.deltaTime);
    }
}
