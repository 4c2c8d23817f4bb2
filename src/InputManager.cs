using UnityEngine;
using Rewired;

/// <summary>
/// Shared input reader for Rewired player 0. Other scripts reach it through the static I, which
/// holds the first instance that woke.
/// </summary>
public class InputManager : MonoBehaviour
{
    private float DeadZone = 0.5f;
    public Rewired.Player thisRewiredPlayer;

    public bool usingMouseControls;

    public static InputManager I;

    void Awake()
    {
        // The first instance becomes I. Any later copy destroys its whole GameObject, so nothing
        // else should sit on that object.
        if (I == null)
        {
            I = this;
        }
        else if (I != this)
        {
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        // This is fetched in Start, so any call into this class before Start has run finds
        // thisRewiredPlayer unset.
        thisRewiredPlayer = ReInput.players.GetPlayer(0);
    }

    // Update is called once per frame
    void Update()
    {
        //get the active controller on the "Player0" RewiredPlayer
        //then, get the "ControllerType" from that controller, to check if the player is currently using MouseKeyboard or a gamepad.
        if (thisRewiredPlayer.controllers.GetLastActiveController() != null)
        {
            // Only Keyboard, Mouse and Joystick change the flag. Any other controller type leaves
            // the previous value in place.
            switch (thisRewiredPlayer.controllers.GetLastActiveController().type)
            {
                case ControllerType.Keyboard:
                    usingMouseControls = true;
                    break;

                case ControllerType.Mouse:
                    usingMouseControls = true;
                    break;

                case ControllerType.Joystick:

                    usingMouseControls = false;
                    break;

            }
        }
    }

    public float GetHorizontalValue()
    {
        float val = thisRewiredPlayer.GetAxis("MoveHorizontal");
        // Values smaller than DeadZone read as zero. Above it the raw value passes through
        // unscaled, so output jumps from 0 to about ±0.5: 0.49 gives 0, 0.51 gives 0.51.
        if (Mathf.Abs(val) < DeadZone)
        {
            return 0;
        }
        else
        {
            return val;
        }
    }

    public float GetVerticalValue()
    {
        float val = thisRewiredPlayer.GetAxis("MoveVertical");
        if (Mathf.Abs(val) < DeadZone)
        {
            return 0;
        }
        else
        {
            return val;
        }
    }

    /// <summary>
    /// The raw variants skip the dead zone, for callers that need small deflections.
    /// </summary>
    public float GetHorizontalValueRaw()
    {
        return thisRewiredPlayer.GetAxis("MoveHorizontal");
    }

    public float GetVerticalValueRaw()
    {
        return thisRewiredPlayer.GetAxis("MoveVertical");
    }

    public float GetRSHorizontalValue()
    {
        float val = thisRewiredPlayer.GetAxis("RSHorizontal");
        if (Mathf.Abs(val) < DeadZone)
        {
            return 0;
        }
        else
        {
            return val;
        }
    }

    public float GetRSVerticalValue()
    {
        float val = thisRewiredPlayer.GetAxis("RSVertical");
        if (Mathf.Abs(val) < DeadZone)
        {
            return 0;
        }
        else
        {
            return val;
        }
    }

    public float GetMouseHorizontalValue()
    {
        float val = thisRewiredPlayer.GetAxis("MouseHoriz");
        return val;
    }

    public float GetMouseVerticalValue()
    {
        float val = thisRewiredPlayer.GetAxis("MouseVert");
        return val;
    }


    /// <summary>
    /// Returns a bracketed label such as "[A]" for the element bound to theAction. It looks at the
    /// keyboard or the first joystick, following usingMouseControls. The result is an empty string
    /// when theAction is null, empty, not a known action or not bound on that controller.
    /// </summary>
    public string GetFriendlyInputString(string theAction)
    {
        //set the controller type you care about
        Controller AC = thisRewiredPlayer.controllers.Keyboard;
        AC = thisRewiredPlayer.controllers.Keyboard;

        //if the player is using joystick controls, use the joystick controls
        if (!usingMouseControls && thisRewiredPlayer.controllers.Joysticks.Count > 0)
        {
            // With no joystick assigned, the keyboard's binding is shown.
            AC = thisRewiredPlayer.controllers.Joysticks[0];
        }

        if (AC == null) { Debug.Log("AC null"); }

        if (!string.IsNullOrEmpty(theAction))
        {
            //get the rewired action of the input string we want 
            //(input string = the XML name of the action in the Rewired player file, 
            //action = the ID for that action we see in Unity)
            InputAction IA = ReInput.mapping.GetAction(theAction);
            if (IA != null)
            {
                //find the first element map that matches the ID of the action we want -, starting from the controller we care about ("AC")
                ActionElementMap AEM = thisRewiredPlayer.controllers.maps.GetFirstElementMapWithAction(AC, IA.id, true);
                //get our custom friendly name for the element identifier from the action element map, then return that value
                if (AEM != null)
                {
                    return GetName(AEM.elementIdentifierName);
                }
            }
        }

        return (string.Empty);

    }

    /// <summary>
    /// A name with no case here comes back unchanged but still bracketed, e.g. "Space" becomes
    /// "[Space]".
    /// </summary>
    private string GetName(string rewiredName)
    {
        string theString = rewiredName;

        switch (rewiredName)
        {

            //STICKS
            case "Left Stick X": theString = "Left Stick"; break;
            case "Left Stick Y": theString = "Left Stick"; break;

            //ACTION BUTTONS
            case "Action Bottom Row 1": theString = "A"; break;
            case "Action Bottom Row 2": theString = "B"; break;
            case "Action Top Row 1": theString = "X"; break;
            case "Action Top Row 2": theString = "Y"; break;

            //SHOULDERS
            case "Left Shoulder 1": theString = "LB"; break;
            case "Right Shoulder 1": theString = "RB"; break;
            case "Left Shoulder 2": theString = "LT"; break;
            case "Right Shoulder 2": theString = "RT"; break;
            case "Left Trigger +": theString = "LT"; break;
            case "Right Trigger +": theString = "RT"; break;

            //DPAD
            case "D-Pad Up": theString = "Dpad Up"; break;
            case "D-Pad Down": theString = "Dpad Down"; break;
            case "D-Pad Left": theString = "Dpad Left"; break;
            case "D-Pad Right": theString = "Dpad Right"; break;

            //STICK BUTTONS
            case "Left Stick Button": theString = "L3"; break;
            case "Right Stick Button": theString = "R3"; break;

        }

        return "[" + theString + "]";
    }
}
