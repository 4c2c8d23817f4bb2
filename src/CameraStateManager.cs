using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a named UI element over the match for a while (real seconds, so slowed time does not
/// stretch it).
/// </summary>
public class CameraStateManager : MonoBehaviour
{
    public List<EMOpenCloseMotion> elements = new List<EMOpenCloseMotion>();

    public void DisplayElement(string element, float duration)
    {
        foreach (EMOpenCloseMotion e in elements)
        {
            if (e.name == element)
            {
                StartCoroutine(Show(e, duration));
            }
        }
    }

    IEnumerator Show(EMOpenCloseMotion e, float duration)
    {
        e.Open(false);
        for (float t = 0; t < duration; t += Time.unscaledDeltaTime)
        {
            yield return null;
        }
        e.Close(false);
    }
}
