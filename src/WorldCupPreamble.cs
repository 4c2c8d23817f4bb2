/*
 * Controls a preamble panel. Open shows it and selects its button, or hides it and blocks input.
 * Kick on the player's controller hides it, and releasing Submit while its button is selected
 * moves the selection to another object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Rewired;

public class WorldCupPreamble : MonoBehaviour {

	public Mother mother;
	public CanvasGroup group;
	public EventSystem eventSystem;
	public GameObject ourButton;
	public GameObject buttonOnClose;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(mother.inputManager.thisRewiredPlayer.GetButtonDown("Kick"))
		{
			PressButton();
		}
		if(eventSystem.currentSelectedGameObject == ourButton && Input.GetButtonUp("Submit"))
		{
			eventSystem.SetSelectedGameObject(buttonOnClose);
		}

	}

	public void Open(bool on)
	{
		group.alpha = (on == false ? 0 : 1);
		if(on == false)
		{
			group.blocksRaycasts = false;
			group.interactable = false;
		}else{
			// Showing does not change interactable or blocksRaycasts; only hiding sets them.
			eventSystem.SetSelectedGameObject(ourButton);
		}
	}

	public void PressButton()
	{
		Open(false);
	}
}
