/*
 * Shows a warning on first launch only. If the save file exists it loads the Splash scene;
 * otherwise it saves a flag, fades in, and after OK fades out and loads GamePadNeeded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WarningScreen : MonoBehaviour {

	public CanvasGroup ourCanvasGroup;
	bool fadeIn = true;

	void Awake()
	{
		if (ES2.Exists ("SaveData.txt")) {
			SceneManager.LoadScene ("Splash");
		} else {
			ES2.Save (true, "SaveData.txt?tag=SeenWarning");
		}
	}

	void Update()
	{
		ourCanvasGroup.alpha = Mathf.Lerp (ourCanvasGroup.alpha, (fadeIn == false ? 0 : 1), 0.04f);

		// Waits until the fade is nearly done, since easing never reaches exactly 0.
		if (fadeIn == false && ourCanvasGroup.alpha <= 0.05f) {
			SceneManager.LoadScene ("GamePadNeeded");
		}
	}

	public void ClickedOK()
	{
		fadeIn = false;
		ourCanvasGroup.interactable = false;
		ourCanvasGroup.blocksRaycasts = false;
	}

}
