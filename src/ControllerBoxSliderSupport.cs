/*
 * Lets a controller drive a two-axis BoxSlider. OnSubmit toggles a captured mode: it saves the
 * Selectable's navigation and sets it to none, so directional input stays on this control instead
 * of moving focus. While captured, OnMove nudges x with left and right or y with up and down,
 * clamps the result and fires onValueChanged. A second submit, or ReattachNav, restores the saved
 * navigation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;
using TMPro;

public class ControllerBoxSliderSupport : MonoBehaviour {

	public BoxSlider box;
	public Image handel;
	private bool isCaptured;

	private Navigation nav;

	public void OnMove(BaseEventData data )
	{
		if (!isCaptured)
			return;
		
		if ((data is AxisEventData)) {
			AxisEventData aED = (AxisEventData)data;

			if (aED.moveDir == MoveDirection.Left) {
				// Moves are ignored unless captured, and each direction changes only its own axis.
				box.value = Mathf.Clamp (box.value - Step (), box.minValue, box.maxValue);
				box.onValueChanged.Invoke (box.value, box.valueY);
			}
			if (aED.moveDir == MoveDirection.Right) {
				box.value = Mathf.Clamp (box.value + Step (), box.minValue, box.maxValue);
				box.onValueChanged.Invoke (box.value, box.valueY);
			}
			if (aED.moveDir == MoveDirection.Down) {
				box.valueY = Mathf.Clamp (box.valueY - Step (), box.minValue, box.maxValue);
				box.onValueChanged.Invoke (box.value, box.valueY);
			}
			if (aED.moveDir == MoveDirection.Up) {
				box.valueY = Mathf.Clamp (box.valueY + Step (), box.minValue, box.maxValue);
				box.onValueChanged.Invoke (box.value, box.valueY);
			}
		}
	}

	private float Step()
	{
		float min = box.minValue;
		float max = box.maxValue;
		float stepFraction = 0.05f;
		// One step is 5% of the range, so a 0 to 1 box moves 0.05 per input. Both axes are clamped
		// to the same min and max.
		return (max - min) * stepFraction;
	}

	public void OnSubmit(BaseEventData eventData)
	{

		isCaptured = !isCaptured;
		// The handle is white while captured and black otherwise.
		handel.color = isCaptured ? Color.white : Color.black;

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
}
