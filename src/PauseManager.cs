/*
 * Pauses and resumes the match when the Pause button is pressed, except while the game is loading.
 * Pausing saves the current time scale and sets it to zero. It also pauses the crowd and weather
 * audio categories, shows the cursor, and puts the return button in front with a selected button.
 * Each frame, the screen saturation and the paused text eased toward their paused or normal
 * targets using a fixed fraction per frame, so they keep moving even with time stopped. The
 * quit-confirmation panel and the return button swap places, so only one of them takes input.
 */
using UnityEngine;
using Colorful;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseManager : MonoBehaviour {

    public Mother mother;
    bool isPaused;

    public HueSaturationValue hsv;

    public CanvasGroup pausedTextCanvasGroup;

    public CanvasGroup quitSure;
    public CanvasGroup returnButton;

   /// <summary>
   /// Holds the time scale that was in force when the pause began, so it can be restored; it starts
   /// at 1.
   /// </summary>
   float prevTS = 1f;
   

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (mother.inputManager.thisRewiredPlayer.GetButtonDown("Pause"))
        {
            // A press during Loading is ignored, so the game cannot be paused mid-load.
            if (mother.gameStateMgr.currentGameState != GameState.Loading)
                TogglePause();

        }

        if (isPaused)
        {
            // Desaturates slowly, 1% of the gap per frame toward −90, but restores at 10% per
            // frame in the other branch.
            hsv.MasterSaturation = Mathf.Lerp(hsv.MasterSaturation, -90, 0.01f);

            pausedTextCanvasGroup.alpha = Mathf.Lerp(pausedTextCanvasGroup.alpha, 1, 0.1f);
        }
        else {
            hsv.MasterSaturation = Mathf.Lerp(hsv.MasterSaturation, 0, 0.1f);
            pausedTextCanvasGroup.alpha = Mathf.Lerp(pausedTextCanvasGroup.alpha, 0, 0.1f);
        }
	}

   
    void TogglePause()
    {
        // The choice rests on the time scale, not on isPaused, so a time scale set to zero
        // elsewhere makes the next press unpause.
        if (Time.timeScale == 0)
        {
            Time.timeScale = prevTS;
            isPaused = false;

            AudioController.UnpauseCategory("Crowds", 2);
            AudioController.UnpauseCategory("Weather", 2);

            pausedTextCanvasGroup.interactable = false;
            pausedTextCanvasGroup.blocksRaycasts = false;
            Cursor.visible = false;

            returnButton.alpha = 0;
            returnButton.interactable = false;
            returnButton.blocksRaycasts = false;
            // Clears the UI selection so no hidden pause button stays selected during play.
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);
        }
        else
        {
            // Saved before zeroing, so a slowed scale such as 0.5 comes back as 0.5 on unpause,
            // not as 1.
            prevTS = Time.timeScale;
            Time.timeScale = 0;
            isPaused = true;

            AudioController.PauseCategory("Crowds", 5);
            AudioController.PauseCategory("Weather", 3);
            
            pausedTextCanvasGroup.interactable = true;
            pausedTextCanvasGroup.blocksRaycasts = true;
            Cursor.visible = true;

            returnButton.alpha = 1;
            returnButton.interactable = true;
            returnButton.blocksRaycasts = true;
            // Selects the button that FirstSelectedButton.Find returns for the pause panel in the
            // event system.
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(FirstSelectedButton.Find(pausedTextCanvasGroup));
        }
    }

    public bool GetIsPaused()
    {
        return isPaused;
    }

    public void ReturnToTitle(){
        SceneManager.LoadScene("TitleScreen");
    }

    /// <summary>
    /// Shows the confirm panel and hides the return button, then moves the selection into the
    /// confirm panel.
    /// </summary>
    public void ShowQuitSure(){
        quitSure.alpha = 1;
        quitSure.interactable = true;
        quitSure.blocksRaycasts = true;

        returnButton.alpha = 0;
        returnButton.interactable = false;
        returnButton.blocksRaycasts = false;

        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(FirstSelectedButton.Find(quitSure));

    }

    /// <summary>
    /// Reverses ShowQuitSure. The selection is cleared first, then moved back to the pause panel's
    /// button.
    /// </summary>
    public void QuitSureNo(){

        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);
        quitSure.alpha = 0;
        quitSure.interactable = false;
        quitSure.blocksRaycasts = false;

        returnButton.alpha = 1;
        returnButton.interactable = true;
        returnButton.blocksRaycasts = true;

        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(FirstSelectedButton.Find(pausedTextCanvasGroup));

    }
}
