/*
 * Shows or hides a notice window. Open sets its alpha, button, raycast blocking and interactivity
 * together, and selects ourButton when opening. Each frame, the Rewired Kick button closes it, and
 * releasing Submit while ourButton is selected moves selection to buttonOnClose.
 */
using UnityEngine;

using Rewired;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DemotedWindow : MonoBehaviour {

	public Mother mother;

	public CanvasGroup group;
	public GameObject button;

	public EventSystem eventSystem;

	public GameObject ourButton;
	public GameObject buttonOnClose;

	/// <summary>
	/// Closing hides the window, disables its button and stops it taking input; opening turns them
	/// back on.
	/// </summary>
	public void Open(bool on)
	{
		group.alpha = on ? 1 : 0;

		if (!on) {
			button.SetActive (false);
			group.blocksRaycasts = false;
			group.interactable = false;
		} else {
			button.SetActive (true);
			group.blocksRaycasts = true;
			group.interactable = true;
			eventSystem.SetSelectedGameObject (ourButton);
		}
	}

	public void Update()
	{
		if (mother.inputManager.thisRewiredPlayer.GetButtonDown ("Kick")) {
			PressButton ();
		}

		// This check uses Unity's legacy Input axes, separate from the Rewired Kick check above.
		if (eventSystem.currentSelectedGameObject == ourButton && Input.GetButtonUp ("Submit")) {
			eventSystem.SetSelectedGameObject (buttonOnClose);
		}
	}

	public void PressButton()
	{
		Open (false);
	}

}
