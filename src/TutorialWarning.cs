/*
 * Tutorial warning dialog. Open shows or hides the group along with its raycast blocking and
 * interactivity. Accepting only hides it, while declining asks the main menu to load player setup.
 */
using TMPro;
using UnityEngine;

public class TutorialWarning : MonoBehaviour {

    public CanvasGroup group;

    public MainMenu mainMenu;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Open(bool on)
    {
        if (on)
        {
            group.alpha = 1;
            group.blocksRaycasts = true;
            group.interactable = true;
        }
        else
        {
            group.alpha = 0;
            group.blocksRaycasts = false;
            group.interactable = false;
        }
    }

    public void AcceptWarning()
    {
        Open(false);
    }

    public void DeclineWarning()
    {
        mainMenu.LoadPlayerSetup();
    }
}
