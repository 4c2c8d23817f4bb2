/*
 * Turns controller left and right moves on a selectable into clicks on the left and right buttons.
 * When ShouldCapture is set, moves count only after ToggleCapture has captured the control.
 * Capturing saves the navigation, sets it to none and can swap the highlight colour. Toggling
 * again or ReattachNav puts the saved navigation back.
 */
using UnityEngine;

using Rewired;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ControllerLeftRightButton : MonoBehaviour {

    public Button left;
	public Button right;

	public bool ShouldCapture;
    private bool isCaptured;

	public Navigation nav;

    public bool changeCapturedHighlightColor;
    public Color highlight = Color.yellow;
    private Color defaultHighlight;

    void Start ()
    {
        // The default highlight is read once here, and ToggleCapture restores it when leaving
        // capture.
        defaultHighlight = GetComponent<Selectable>().colors.highlightedColor;
    }

	public void ToggleCapture()
	{
        isCaptured = !isCaptured;

        if (changeCapturedHighlightColor)
        {
            ColorBlock colors = GetComponent<Selectable>().colors;
            colors.highlightedColor = !isCaptured ? defaultHighlight : highlight;
            GetComponent<Selectable>().colors = colors;
        }

		if (isCaptured) {
			nav = GetComponent<Selectable> ().navigation;
			GetComponent<Selectable> ().navigation = new Navigation() { mode = Navigation.Mode.None};
		} else {
			GetComponent<Selectable> ().navigation = nav;
		}
	}

	public void ReattachNav()
	{
		if (isCaptured) {
			GetComponent<Selectable> ().navigation = nav;
			isCaptured = false;
		}
	}

	public void Test(BaseEventData data)
	{
		// Without ShouldCapture, moves act whether or not the control is captured.
		if (ShouldCapture && !isCaptured)
			return;

		if ((data is AxisEventData)) {
			AxisEventData aED = (AxisEventData)data;

			if (aED.moveDir == MoveDirection.Left) {
				// The event is marked used before the matching button's click handlers run.
				aED.Use ();
				left.onClick.Invoke ();
			}
			if (aED.moveDir == MoveDirection.Right) {
				aED.Use ();
				right.onClick.Invoke ();
			}
		}
	}
}
