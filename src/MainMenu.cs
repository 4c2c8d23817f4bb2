/*
 * Controls the main menu's canvases by switching alpha, interactivity and raycast blocking on
 * CanvasGroups. FlipCanvases is the shared path: it hides one group, shows another, records it in
 * the static CurrentCanvas and selects its first button through FirstSelectedButton. The menu also
 * removes the continue button when save files are missing, routes new-game requests through a
 * tutorial check and an overwrite check, and writes the next game mode and skin mode with ES2
 * before loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
    public Title title;
	public CanvasGroup MainCanvas;
	public CanvasGroup QuitCanvas;
	public CanvasGroup LoadingCanvas;
    public CanvasGroup OverwriteCanvas;

	public GameObject continueButton;

    public CanvasGroup ChangesSaved;

	public TutorialWarning tutWarning;
	/// <summary>
	/// Static, so other scripts can read which canvas was last opened by OpenMenuOnly or
	/// FlipCanvases. CloseMenu does not change it.
	/// </summary>
	public static CanvasGroup CurrentCanvas;

    [Header("DEBUG")]
    public GameObject selected;
	void Start ()
    {
        CurrentCanvas = this.MainCanvas;

        HandleContinueState();
    }

	void Update ()
    {
        // Fades the "changes saved" notice out by 2% of its alpha per frame after ShowChangesSaved
        // sets it to 1.
        ChangesSaved.alpha = Mathf.Lerp(ChangesSaved.alpha, 0f, 0.02f);

        selected = EventSystem.current.currentSelectedGameObject;
	}

    public void ShowChangesSaved()
    {
        ChangesSaved.alpha = 1f;
    }

	void HandleContinueState()
	{
		//if new player, remove continue button
		if(ES2.Exists("TeamProfiles.txt") == false || ES2.Exists("SaveData.txt") == false)
		{
			UnityEngine.UI.Navigation tempNav = continueButton.GetComponent<UnityEngine.UI.Selectable>().navigation;
			UnityEngine.UI.Navigation tempUp = tempNav.selectOnUp.navigation;
			UnityEngine.UI.Navigation tempDown = tempNav.selectOnDown.navigation;
			tempUp.selectOnDown = tempNav.selectOnDown;
			tempNav.selectOnUp.navigation = tempUp;

			tempDown.selectOnUp = tempNav.selectOnUp;
			tempNav.selectOnDown.navigation = tempDown;
			Destroy (continueButton);
		}
	}

	public void OpenMenu(CanvasGroup m)
	{
        // Stores the current main-menu selection so FirstSelectedButton can restore it when the
        // menu returns.
        FirstSelectedButton.SetRestorePoint(MainCanvas, EventSystem.current.currentSelectedGameObject);
		FlipCanvases (MainCanvas, m);
	}

	public void CloseMenu(CanvasGroup c)
	{
		// Hides the canvas without opening another, leaving nothing selected.
		EventSystem.current.SetSelectedGameObject (null);
		c.alpha = 0f;
		c.interactable = false;
		c.blocksRaycasts = false;
	}

	public void OpenMenuOnly(CanvasGroup c)
	{
		c.alpha = 1f;
		c.interactable = true;
		c.blocksRaycasts = true;
		CurrentCanvas = c;

		EventSystem.current.SetSelectedGameObject (FirstSelectedButton.Find(c));
	}

	public void QuitYes()
	{
		Application.Quit ();
	}

	public void QuitNo()
	{
		FlipCanvases (QuitCanvas, MainCanvas);
        
    }

    public void OverwriteNo()
    {
        FlipCanvases(OverwriteCanvas, MainCanvas);
    }

    void FlipCanvases(CanvasGroup off, CanvasGroup on)
	{
		// Clearing the selection first deselects the old canvas's button before the new canvas's
		// first button is selected.
		EventSystem.current.SetSelectedGameObject (null);
		off.alpha = 0f;
		off.interactable = false;
		off.blocksRaycasts = false;
		on.alpha = 1f;
		on.interactable = true;
		on.blocksRaycasts = true;
		CurrentCanvas = on;

		EventSystem.current.SetSelectedGameObject (FirstSelectedButton.Find(on));
	}
    public void LoadSceneAs(string s)
    {
        FlipCanvases(MainCanvas, LoadingCanvas);
        // The chosen mode string is saved before the synchronous scene load, for Scene_01 to read.
        ES2.Save<string>(s, "SaveData.txt?tag=NextGameMode");
		SceneManager.LoadScene ("Scene_01");
    }

	public void TestOverwrite()
	{

		// Three cases: no tutorial played opens the warning; an existing team profile asks before
		// overwriting; otherwise setup starts at once.
		if (ES2.Exists ("UserData.txt?tag=PlayedTutorial") == false) {
			tutWarning.Open (true);
		} else if (ES2.Exists ("TeamProfiles.txt")) {
			FirstSelectedButton.SetRestorePoint (MainCanvas, EventSystem.current.currentSelectedGameObject);
			FlipCanvases (MainCanvas, OverwriteCanvas);
		} else {
            
			LoadPlayerSetup();
		}
	}
    public void LoadPlayerSetup()
    {
        // Both save files are deleted before a new game starts, and then the new game mode and
        // skin mode are saved.
        if (ES2.Exists("TeamProfiles.txt"))
        {
            ES2.Delete("TeamProfiles.txt");
        }

        if (ES2.Exists("SaveData.txt"))
        {
            ES2.Delete("SaveData.txt");
        }

        FlipCanvases(MainCanvas, LoadingCanvas);
        ES2.Save("LeaguePlay", "SaveData.txt?tag=NextGameMode");
        ES2.Save(title.ourSkinMode, "SaveData.txt?tag=SkinMode");
        SceneManager.LoadScene ("PlayerSetup");
    }


    public void SetIhatefootballReturn(BaseEventData data)
    {
        if (data is AxisEventData)
        {
            AxisEventData axisData = data as AxisEventData;

            if (axisData.moveDir == MoveDirection.Right)
            {
                Navigation tempNav = IHateFootballButton.Instance.navigation;
                tempNav.selectOnLeft = EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>();
                IHateFootballButton.Instance.navigation = tempNav;
            }
        }
    }

    public void OnPointerSelect(BaseEventData data)
    {
        PointerEventData pointerData = data as PointerEventData;

        // Selects the nearest Selectable at or above the hovered object, so hovering the mouse and
        // navigating with a pad or keyboard select the same element.
        EventSystem.current.SetSelectedGameObject(pointerData.pointerEnter.GetComponentInParent<Selectable>().gameObject);
    }
}
