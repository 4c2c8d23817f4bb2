/*
 * Plays menu highlight and select sounds. The cooldown flag stops a second sound until this
 * component's next Update clears it.
 */
using UnityEngine;

using UnityEngine.EventSystems;

public class MenuAudioManager : MonoBehaviour {
    public CanvasGroup group;

    public bool cooldown;

    void Update()
    {
        if (cooldown == true)
        {
            cooldown = false;
        }
    }


	public void OnPointerOverButton () {
        // Silent until the title screen reports the menu ready.
        if (Title.IsMenuReady == false || cooldown == true) return;

        cooldown = true;
        AudioController.Play("HighlightUI", 0.7f, 0f, 0f);
        Debug.Log("Pointer");
    }

	public void SelectButton () {
        if (Title.IsMenuReady == false || cooldown == true) return;

        cooldown = true;

        AudioController.Play("SelectUI");
        Debug.Log("Select");
    }
}
