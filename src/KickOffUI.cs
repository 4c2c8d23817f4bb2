/*
 * Runs the pre-match kick-off countdown: DoKickOff starts the DoIt coroutine, which hides the
 * score panel, shows three one-second counts and a kick-off line with whistles, then restores the
 * score panel after a final 1.8 s. While the sequence runs, Update grows the text size each frame,
 * and DoIt resets the size at every step so each count restarts small. The inKickOff flag is
 * shared by both methods: it blocks a second start and turns the text animation on. Text and
 * whistle names switch between two sets depending on the skin mode.
 */
using UnityEngine;
using System.Collections;
using Rewired;

public class KickOffUI : MonoBehaviour {
	public Mother mother;
	public TMPro.TextMeshProUGUI theText;
	public EMOpenCloseMotion scoreOC;
	public CanvasGroup koCanvas;
	/// <summary>
	/// Font size read in Start, used to reset the text at each countdown step.
	/// </summary>
	float initialFontsize;
    bool inKickOff;

    public Color KOcolour;
    public Color countdownColour;

    public CanvasGroup directionReminder;
    [HideInInspector]
    bool showDirection;
    void Start () {
		initialFontsize = theText.fontSize;
	}
	void Update () {
        // Lerp with a fixed 0.01 per frame makes the growth depend on frame rate. The kick-off
        // line heads toward 55, counts toward 200.
        if (inKickOff)
        {
            if (theText.text.StartsWith("KICK OFF") || theText.text == "ENGAGE")
            {
                theText.fontSize = Mathf.Lerp(theText.fontSize, 55f, 0.01f);
            }
            else
            {
                theText.fontSize = Mathf.Lerp(theText.fontSize, 200f, 0.01f);
            }
        }

        // Fades the direction reminder toward 0.5 alpha while showDirection is set and toward 0
        // otherwise, at 7% of the gap per frame.
        directionReminder.alpha = Mathf.Lerp(directionReminder.alpha, showDirection == true ? 0.5f : 0f, 0.07f);
	}
	public void DoKickOff () {
        // Unity runs a coroutine up to its first yield inside StartCoroutine, so inKickOff is
        // already true on return and a repeat call is ignored.
        if (!inKickOff)
        {
            StartCoroutine("DoIt");
        }
	}
	IEnumerator DoIt () {
        // The y scale of -1 flips the reminder vertically in the first half.
        if (mother.gameStateMgr.halfState == GameStateManager.HalfState.FirstHalf)
        {
            this.directionReminder.transform.localScale = new Vector3(1f, -1f, 0f);
        }
        else
        {
            this.directionReminder.transform.localScale = new Vector3(1f, 1f, 0f);
        }
        scoreOC.OpenClose(false);
		koCanvas.alpha = 1f;
        inKickOff = true;

        AudioController.Play(mother.skinMgr.ourSkinMode == SkinMode.Default ? "ShortWhistle" : "DBShortWhistle");
        theText.fontSize = initialFontsize;
        theText.text = mother.skinMgr.ourSkinMode == SkinMode.Default ? "-3-" : "-III-";
        theText.color = countdownColour;
        yield return new WaitForSeconds (1f);
        theText.fontSize = initialFontsize;
        AudioController.Play(mother.skinMgr.ourSkinMode == SkinMode.Default ? "ShortWhistle" : "DBShortWhistle");
        theText.text = mother.skinMgr.ourSkinMode == SkinMode.Default ? "-2-" : "-II-";
        // The direction reminder is only asked to show during the "2" count.
        showDirection = true;
        yield return new WaitForSeconds(1f);
        theText.fontSize = initialFontsize;
        AudioController.Play(mother.skinMgr.ourSkinMode == SkinMode.Default ? "ShortWhistle" : "DBShortWhistle");
        theText.text = mother.skinMgr.ourSkinMode == SkinMode.Default ? "-1-" : "-I-";
        showDirection = false;
        yield return new WaitForSeconds (1f);
        theText.text = mother.skinMgr.ourSkinMode == SkinMode.Default ? "KICK OFF!" : "ENGAGE";
        // Starts at 50, and Update then grows it toward 55.
        theText.fontSize = 50f;
        AudioController.Play(mother.skinMgr.ourSkinMode == SkinMode.Default ? "StartWhistle" : "DBBigWhistle");
        yield return new WaitForSeconds (1.8f);
		scoreOC.OpenClose (true);
		koCanvas.alpha = 0f;
        inKickOff = false;
	}
}
