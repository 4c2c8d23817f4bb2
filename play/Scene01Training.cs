/*
 * Adds the tutorial pieces to the match scene, on a given TrainingManager and canvas: the match
 * objects to hide, a hidden training pitch to show, the popup, the fact list and the fade screen.
 * Objects are looked up by name, so the match scene's goals, score and timer must already be built
 * and active.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The tutorial's parts in Scene_01: the match objects it hides (goals, score, clock), the
    /// training pitch it shows, its popup, the fact list (nine entries, one for each fact the
    /// lessons open) and the fade screen.
    /// </summary>
    static void Training(TrainingManager training, Transform canvas)
    {
        foreach (string name in new[] { "Goal0", "Goal1", "TheScore", "ScoreHolder", "TheTimer" })
        {
            // GameObject.Find returns only active objects, and a name it cannot find adds null to
            // the list instead of failing.
            training.objectsToRemove.Add(GameObject.Find(name));
        }
        GameObject pitch = Kit.Obj("TrainingPitch");
        foreach (string name in new[] { "BigRing", "SmallRing", "CentreLine" })
        {
            training.pitchLines.Add(Kit.Add<tk2dSprite>(name, pitch.transform));
        }
        // The pitch starts inactive and is listed for activation, so it stays hidden until the
        // tutorial shows it.
        pitch.SetActive(false);
        training.objectToActivate.Add(pitch);
        training.bigRingColour = new Color(1f, 0.8f, 0.2f);
        training.StandardPopupColour = new Color(0.1f, 0.1f, 0.3f);
        training.parentCanvas = canvas;

        TextMessage popup = Kit.Add<TextMessage>("TextMessage", canvas);
        popup.openClose = Kit.Add<EMOpenCloseMotion>("Popup", popup.transform);
        popup.ourCanvasGroup = Kit.Add<CanvasGroup>("PopupGroup", popup.openClose.transform);
        popup.ourImage = Kit.Add<Image>("PopupBack", popup.ourCanvasGroup.transform);
        popup.ourText = Kit.Add<TextMeshProUGUI>("PopupText", popup.ourCanvasGroup.transform);
        popup.buttonGroup = Kit.Add<CanvasGroup>("CloseButton", popup.ourCanvasGroup.transform);
        // The close button group starts fully transparent.
        popup.buttonGroup.alpha = 0;
        training.textMessage = popup;

        training.factListOpenClose = Kit.Add<EMOpenCloseMotion>("FactList", canvas);
        training.factListText = Kit.Add<TextMeshProUGUI>("FactListText", training.factListOpenClose.transform);
        training.factListText.text = "[LeftStick] - Move";
        // Nine factoid panels, numbered 0 to 8, all under the fact list.
        for (int i = 0; i < 9; i++)
        {
            training.factoidList.Add(Kit.Add<EMOpenCloseMotion>("Factoid" + i, training.factListOpenClose.transform));
        }

        FadeManager fade = Kit.Add<FadeManager>("FadeManager", canvas);
        fade.screen = Kit.Add<CanvasGroup>("FadeScreen", fade.transform);
        // The fade screen starts transparent, so nothing is covered until a fade runs.
        fade.screen.alpha = 0;
        training.fadeManager = fade;
    }
}
