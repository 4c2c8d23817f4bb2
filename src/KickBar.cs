/*
 * Draws a kick-power meter from a single amount between 0 and 1. SetAmount pushes that value into
 * the fill images, darkness overlays, optional mask width and shot markers. setInUse shows or
 * hides the bar and its particle objects. While the bar is in use, Update steps the particles by
 * unscaled time, so they keep moving when the time scale is slowed or stopped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KickBar : MonoBehaviour
{
    public Image ourImage;

    public bool MarkersRotate = true;
    public Image mirrorImage;
    public Transform ourTransform;
    public CanvasGroup ourCanvasGroup;

    public Transform ShotMarkerLeft;
    public Transform ShotMarkerRight;

    public List<ParticleSystem> particleSystems;
    public List<ParticleSystem> rotatedParticleSystems;
    public Image LeftDarkness;
    public Image RightDarkness;
    public Image BelowDarkness;

    public float DarknessMultiplier = 3;

    public bool MarkersExpandByAmount;

    public RectTransform Mask;

    public UITrackObject TrackingInfo;


    // Use this for initialization
    void Start()
    {
        foreach (ParticleSystem p in particleSystems)
        {
            p.gameObject.SetActive(false);
        }

        foreach (ParticleSystem p in rotatedParticleSystems)
        {
            p.gameObject.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (inUse)
        {
            foreach (ParticleSystem p in particleSystems)
            {
                p.Simulate(Time.unscaledDeltaTime, true, false);

                // Particles in this list are turned face-on each frame, while those in
                // rotatedParticleSystems keep their own rotation.
                p.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
            }

            foreach (ParticleSystem p in rotatedParticleSystems)
            {
                p.Simulate(Time.unscaledDeltaTime, true, false);
            }
        }
    }

    float amount;

    public void SetAmount(float a)
    {

        amount = a;
        ourImage.fillAmount = a;

        if (MarkersRotate)
        {
            mirrorImage.fillAmount = a;
            // The darkness fill shrinks four times as fast as the amount grows: a = 0.1 leaves
            // 0.6, and from a = 0.25 it is empty.
            RightDarkness.fillAmount = LeftDarkness.fillAmount = 1f - (a * 4f);
        }
        // All three overlays take the left one's colour with alpha set to a times
        // DarknessMultiplier, so a = 0.1 gives 0.3.
        Color col = LeftDarkness.color;
        col.a = a * DarknessMultiplier;
        LeftDarkness.color = col;
        RightDarkness.color = col;
        BelowDarkness.color = col;

        if (Mask != null)
        {
            // The width is 80 times the amount, so 8 at a = 0.1, and the height is kept.
            Mask.sizeDelta = new Vector2(4 * a * 20, Mask.sizeDelta.y);
        }

        if (MarkersRotate)
        {
            // The markers turn in opposite directions: a full turn at a = 1 and 36 degrees at 0.1.
            ShotMarkerLeft.localRotation = Quaternion.Euler(new Vector3(0, 0, 360f * a));
            ShotMarkerRight.localRotation = Quaternion.Euler(new Vector3(0, 0, -360f * a));
        }

        if (MarkersExpandByAmount)
        {
            ShotMarkerLeft.localPosition = new Vector3(a * -400, ShotMarkerLeft.localPosition.y, ShotMarkerLeft.localPosition.z);
            ShotMarkerRight.localPosition = new Vector3(a * 400, ShotMarkerRight.localPosition.y, ShotMarkerRight.localPosition.z);

        }
    }

    bool inUse;

    public void setInUse(bool b)
    {
        inUse = b;
        ourCanvasGroup.alpha = b ? 1 : 0;

        foreach (ParticleSystem p in particleSystems)
        {
            p.gameObject.SetActive(b);
        }

        foreach (ParticleSystem p in rotatedParticleSystems)
        {
            p.gameObject.SetActive(b);
        }
    }
}
