/*
 * Tooltip trigger for one skill button. Pointer and selection events are passed on to the manager
 * given in Setup, and each does nothing until Setup has run. Hovering lets the tooltip follow the
 * mouse, while selection sets the manager's position override so the tooltip pins to an anchor.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinorSkill : MonoBehaviour {

    MinorSkillManager theMgr;

    public string ourText;

    public Button ourButton;

    public string ourUpgradeType;

    public void Setup(MinorSkillManager m)
    {
        theMgr = m;
    }

	// Update is called once per frame
	void Update () {
		
	}

    public void PointerOver()
    {
        if(theMgr != null)
        {
            theMgr.posOverride = false;
            theMgr.RegisterPointerOver(this);
        }
    }

    public void PointerOff()
    {
        if(theMgr != null)
        {
            theMgr.RegisterPointerOff();
        }
    }

    public void Select()
    {
        if(theMgr != null)
        {
            // The override is set before registering, so the manager's next Update places the
            // tooltip at the anchor rather than at the mouse.
            theMgr.posOverride = true;
            theMgr.RegisterPointerOver(this);
        }
    }

    public void Deselect()
    {
        if(theMgr != null)
        {
            theMgr.posOverride = false;
            theMgr.RegisterPointerOff();
        }
    }
}
