/*
 * Eases a UI Image's colour toward a target picked by skin mode: the colour recorded at Start for
 * Normal, or DeathBallColour for DeathBall.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleSkinObject : MonoBehaviour 
{
    public SkinMode skinMode;

    public Image ourImage;
    private Color DefaultColour;
    public Color DeathBallColour;
    public float lerpSpeed = 1f;

    private bool lerps = true;

    public void SetSkinMode(SkinMode s)
    {
        skinMode = s;
    }

	void Start () 
    {
        if(ourImage!=null)
        {
            DefaultColour = ourImage.color;
        }
	}
	
	void Update () 
    {
        // Any mode other than Normal or DeathBall keeps the default colour as the target.
        Color target = DefaultColour;

        if(skinMode==SkinMode.Normal)
        {
            target = DefaultColour;
        }

        if(skinMode==SkinMode.DeathBall)
        {
            target = DeathBallColour;
        }

        if(ourImage!=null)
        {
            if(lerps)
            {
                // Lerp with factor lerpSpeed × deltaTime closes about 1.7% of the remaining gap
                // per frame at lerpSpeed 1 and 60 fps, so the colour eases in rather than
                // snapping.
                ourImage.color = Color.Lerp(ourImage.color, target, lerpSpeed * Time.deltaTime);
            }
            else
            {
                ourImage.color = target;
            }
        }
	}
}
