/*
 * Passes controller submit and move events from a squad button to the DraggableObject that the
 * squad's playerMap lists for that button.
 */
using UnityEngine;

using Rewired;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class ControllerDragPlayerSupport : MonoBehaviour {

	public SquadMgmtManager squad;
	public Button button;
	public Navigation nav;

	void Start ()
    {
		button = GetComponent<Button> ();
	}

	public void Submit()
	{
		// Swaps the button's navigation with the stored one, so successive submits alternate
		// between the two navigation setups.
		Navigation navTemp = nav;
		nav = button.navigation;
		button.navigation = navTemp;

		DraggableObject d = squad.teambuttonList.playerMap [button];
		d.OnSubmit ();
	}

	public void Move(BaseEventData data)
	{
		DraggableObject d = squad.teambuttonList.playerMap [button];
		d.OnMove (data);
	}

}
