/*
 * Lets a controller step a Slider with left and right moves, optionally only while captured.
 * ToggleCapture saves the navigation and sets it to none while captured, can swap the highlight
 * colour, and restores both on release. ReattachNav undoes a capture without a toggle, for example
 * when the slider loses focus.
 */
using UnityEngine;

using Rewired;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ControllerSliderSupport : MonoBehaviour {

	public Slider slider;

	public bool ShouldCapture;
	private bool isCaptured;

	public Navigation nav;

    public bool changeCapturedHighlightColor;
    public Color highlight = Color.yellow;
    private Color defaultHighlight;

    void Start ()
    {
        // Read once here, so ToggleCapture can restore this colour when capture ends.
        defaultHighlight = GetComponent<Selectable>().colors.highlightedColor;
    }

	public void ToggleCapture()
	{
		isCaptured = !isCaptured;

        if(changeCapturedHighlightColor)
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
		// With ShouldCapture off, moves change the value even when the slider is not captured.
		if (ShouldCapture && !isCaptured)
			return;

		if ((data is AxisEventData)) {
			AxisEventData aED = (AxisEventData)data;

			if (aED.moveDir == MoveDirection.Left) {
				slider.value = Mathf.Clamp (slider.value - Step (), slider.minValue, slider.maxValue);

				// onValueChanged is fired explicitly after each step, so listeners see controller
				// changes.
				slider.onValueChanged.Invoke (slider.value);
			}
			if (aED.moveDir == MoveDirection.Right) {
				slider.value = Mathf.Clamp (slider.value + Step (), slider.minValue, slider.maxValue);
				slider.onValueChanged.Invoke (slider.value);
			}
		}
	}

	private float Step()
	{
		float min = slider.minValue;
		float max = slider.maxValue;
		// Each step is 10% of the range. On 0 to 20, right moves from 15 give 17, then 19, then 20
		// after clamping.
		float stepFraction = 0.1f;
		return (max - min) * stepFraction;
	}
}
