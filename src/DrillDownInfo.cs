/*
 * Shows a panel next to the mouse cursor that breaks one team attribute down into its underlying
 * stats. Display and Hide only set isOn, and Display also rebuilds the text from the slider's
 * attribute and its display's current team profile. Update does the rest each frame: it moves the
 * panel to the cursor and eases its alpha toward shown or hidden. GetDrillDownInfo picks the lines
 * for the attribute, and GetPercentage formats each stat as a score out of 100.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class DrillDownInfo : MonoBehaviour
{
    public Transform ourTransform;
    public Canvas myCanvas;
    public CanvasGroup ourCanvasGroup;
    public AttributeSlider currentSlider;
    public Vector3 offset;

    bool isOn;
    public TextMeshProUGUI ourText;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    { // We need to convert the mouse position to the local position in the canvas
        Vector2 localPoint;
        // The point is taken relative to the canvas rect using the canvas's world camera, then
        // mapped back to world space below, so the panel sits on the cursor plus offset.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out localPoint);

        // Now we need to convert that canvas position to world position
        ourTransform.position = myCanvas.transform.TransformPoint(localPoint) + offset;

        // Moves 20% of the remaining gap each frame, so fades ease out and their speed depends on
        // frame rate; from 0, alpha goes 0.2, 0.36, 0.488 on the first three shown frames.
        ourCanvasGroup.alpha = Mathf.Lerp(ourCanvasGroup.alpha, isOn ? 1 : 0, 0.20f);
    }

    public void Display(AttributeSlider s)
    {
        isOn = true;

        currentSlider = s;
        ourText.text = GetDrillDownInfo(s.ourAttribute, s.ourTeamProfileDisplay.currentTeamProfile);
    }

    public void Hide()
    {
        isOn = false;
    }

    string GetDrillDownInfo(KMTeamAttribute a, TeamProfile t)
    {
        string r = string.Empty;

        switch (a)
        {
            case KMTeamAttribute.TeamSkill:
                return "<b>Teamplay:</b> " + GetPercentage(t.Teamplay) +
                "\n" + "<b>Spread:</b> " + GetPercentage(t.Spread) + 
                "\n" + "<b>Striker Response Time:</b> " + GetPercentage(t.StrikerResponse) + 
                "\n" + "<b>Blocker Response Time:</b> " + GetPercentage(t.BlockerResponse) + 
                "\n" + "<b>Coolheadedness:</b> " + GetPercentage(t.Cool)+ 
                "\n" + "<b>Aggression:</b> " + GetPercentage(t.Aggression);

            case KMTeamAttribute.Stamina:
                return "<b>Speed:</b> " + GetPercentage(t.Speed);

            case KMTeamAttribute.BallSkills:
                return "<b>Kick Strength:</b> " + GetPercentage(t.KickStrength) + "\n<b>Aftertouch:</b> " + GetPercentage(t.Aftertouch) + "\n<b>Accuracy:</b> " + GetPercentage(t.Accuracy);
            case KMTeamAttribute.TackleSkill:
                return "<b>Post-Tackle Posession Skill:</b> " + GetPercentage(t.TacklePossessionSkill) + 
                    "\n<b>Post-Tackle Posession Evasion:</b> " + GetPercentage(t.TacklePossessionEvade) + 
                    "\n<b>Tackle Fear:</b> " + GetPercentage(t.TackleFear) + 
                    "\n<b>Intimidation:</b> " + GetPercentage(t.Intimidation) +
                    "\n<b>Marking Skill:</b> " + GetPercentage(t.BaseMarkResponsiveness);

            case KMTeamAttribute.GoldkeeperSkill:
                return "<b>Ball Retrieve Distance:</b>" + GetPercentage(t.GoalieRetrieveDist) + "\n<b>Speed Multiplier:</b> " + GetPercentage(t.GoalieSpeedMultiplier) + "\n<b>Catching Skill:</b> " + GetPercentage(t.GoalieBallFinderSkill)+ "\n<b>Ineptitude:</b> " + GetPercentage(t.GoalieIneptitude) + "\n<b>Goalie Response Time:</b> " + GetPercentage(t.GoalieResponse);


            default:
                break;
        }

        // Only reached for attributes without a case above, which gives empty text.
        return r;
    }

    string GetPercentage(float val)
    {
        // The raw stat goes through the 0–1 to 0–100 range pair, then is truncated, not rounded:
        // 73.9 shows as "[73/ 100]", and anything over 100 shows as 100.
        float newFloatVal = Maths.GetFloatAsBetween(val, 0, 1, 0, 100);
        int percentageRep = (int)newFloatVal;
        if(newFloatVal > 100)
        {
            newFloatVal = 100;
            percentageRep = 100;
        }

        return "[" + percentageRep + "/ 100]";
    }
}
