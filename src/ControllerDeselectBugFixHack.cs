/*
 * Each frame, records which UI object was selected before the latest change. When the input module
 * would activate but nothing is selected, it reselects that earlier object so controller input
 * keeps a focus.
 */
using UnityEngine;

using Rewired;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class ControllerDeselectBugFixHack : MonoBehaviour {

    public GameObject currentSelected;
    public GameObject previousSelected;

    void Start ()
    {
		
	}
	
	void Update ()
    {
		if(currentSelected != UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject)
        {
            // Updated only when the selection changes, so previousSelected still holds the last
            // object before a drop to null.
            previousSelected = currentSelected;
            currentSelected = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        }

        if(EventSystem.current.currentInputModule.ShouldActivateModule() && EventSystem.current.currentSelectedGameObject == null)
        {
            Debug.LogError("FIXING UI BUG");

            EventSystem.current.SetSelectedGameObject(previousSelected);
        }
	}
}
