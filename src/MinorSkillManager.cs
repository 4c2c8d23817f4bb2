/*
 * Drives one shared tooltip for a list of skill buttons. Start hands this manager to every listed
 * MinorSkill. Those skills then report hover and selection through RegisterPointerOver and
 * RegisterPointerOff, which hold at most one current skill. Each frame Update first disables
 * buttons whose upgrade type names a skill that the skills manager reports as locked. It then
 * fades the tooltip in with the current skill's text, or fades it out when none is current.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class MinorSkillManager : MonoBehaviour {

    public Mother mother;

    MinorSkill currentMS;

    public CanvasGroup toolTipCanvasGroup;
    public TextMeshProUGUI toolTipText;

    public Canvas myCanvas;

    public List<MinorSkill> allMinorSkills;

    public bool posOverride;
    public RectTransform overrideAnchor;

	// Use this for initialization
	void Start () {

        foreach(MinorSkill m in allMinorSkills)
        {
            m.Setup(this);
        }
	}
	
	// Update is called once per frame
	void Update () {

        // This loop only ever clears interactable; a type that matches none of the five strings is
        // left as it is.
        foreach(MinorSkill m in allMinorSkills)
        {
            //if stuff isn't unlocked, they're not interactable
            if(m.ourUpgradeType == "Dash" && !mother.skillsManager.DashUnlocked())
            {
                m.ourButton.interactable = false;
            }

            if (m.ourUpgradeType == "TacklePoss" && !mother.skillsManager.TacklePossUnlocked())
            {
                m.ourButton.interactable = false;
            }

            if (m.ourUpgradeType == "Passing" && !mother.skillsManager.PassingUnlocked())
            {
                m.ourButton.interactable = false;
            }

            if (m.ourUpgradeType == "Aftertouch" && !mother.skillsManager.AftertouchUnlocked())
            {
                m.ourButton.interactable = false;
            }

            if (m.ourUpgradeType == "Sprint" && !mother.skillsManager.SprintUnlocked())
            {
                m.ourButton.interactable = false;
            }
        }

		if(currentMS != null)
        {
            // Lerp by 0.2 closes a fifth of the gap each frame, e.g. alpha 0 -> 0.2 -> 0.36, so
            // the fade speed depends on frame rate.
            toolTipCanvasGroup.alpha = Mathf.Lerp(toolTipCanvasGroup.alpha, 1, 0.2f);

            toolTipText.text = currentMS.ourText;
            // Reads the interactable flag just cleared above, so a locked skill shows the [LOCKED]
            // suffix in the same frame.
            if (!currentMS.ourButton.interactable)
            {
                toolTipText.text += "\n\n<b>[LOCKED]</b>";
            }
            

            Vector2 pos;
            // posOverride is set by MinorSkill.Select and cleared by PointerOver and Deselect,
            // choosing between the anchor and the mouse.
            if (posOverride)
            {
                // The anchor is projected by the camera that draws the canvas. Without one the
                // tooltip stays at its last position.
                if (myCanvas.worldCamera != null)
                {
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, (Vector2)myCanvas.worldCamera.WorldToScreenPoint(overrideAnchor.transform.position), myCanvas.worldCamera, out pos);
                    toolTipCanvasGroup.transform.position = myCanvas.transform.TransformPoint(pos);
                }
            }
            else
            {
                // Turns the mouse's screen point into canvas-local space, offsets it 40 right and
                // 25 down in those local units, then converts it back to world space for the
                // tooltip.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, (Vector2)Input.mousePosition, myCanvas.worldCamera, out pos);
                toolTipCanvasGroup.transform.position = myCanvas.transform.TransformPoint(pos + new Vector2(40,-25));
            }
        }
        else
        {
            // Fades out twice as fast per frame as it fades in.
            toolTipCanvasGroup.alpha = Mathf.Lerp(toolTipCanvasGroup.alpha, 0, 0.4f);
        }
	}

    public void RegisterPointerOver(MinorSkill m)
    {
        currentMS = m;
    }

    public void RegisterPointerOff()
    {
        // Clears the current skill whichever skill calls, so the most recent register call wins.
        currentMS = null;
    }
}
