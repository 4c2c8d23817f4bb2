/*
 * Builds the cutscene scene and the credits scene in code. Cutscenes sets up a camera with bloom
 * and vignette, the event system, input, the flowchart that carries CutsceneDirector, and the
 * upgrade menu with one button for each UpgradeType value. Each button takes the matching
 * upgradeDescriptions entry as its text. Credits sets up the changing lines and a jobs text that a
 * SimpleMove pushes upward from below the centre.
 */
using System;
using Colorful;
using Fungus;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static partial class Scenes
{
    /// <summary>
    /// Indexed by UpgradeType value, so the entries follow the enum's order and need one entry for
    /// every value.
    /// </summary>
    static readonly string[] upgradeDescriptions =
    {
        "DASH: a quick burst to the left or right to get past the enemy men while you have the ball.",
        "TACKLE POSSESSION: press Tackle again when the circle is orange to snap out of your slide with the ball.",
        "PASSING: tap Kick to pass to a team mate along the Passing Line.",
        "AFTERTOUCH: curve the ball in the air after a Big Kick.",
        "SPRINT: hold Sprint to run faster for a while.",
    };

    /// <summary>
    /// The cutscene scene (CutscenesDB is the same build): the flowchart with the director standing in for
    /// its story, and the skill upgrade choice with the effects it flashes.
    /// </summary>
    static void Cutscenes()
    {
        GameObject cam = Camera();
        BloomOptimized bloom = cam.AddComponent<BloomOptimized>();
        bloom.intensity = 0.75f;
        bloom.threshold = 0.25f;
        cam.AddComponent<ContrastVignette>().Darkness = 28;
        Kit.Events();
        Kit.Add<InputManager>("InputManager");
        // The director goes on the flowchart's own object because its Start fetches the Flowchart
        // with GetComponent.
        Kit.Add<Flowchart>("Flowchart").gameObject.AddComponent<CutsceneDirector>();

        GameObject canvas = Kit.Ui("Canvas");
        UpgradeManager upgrades = Kit.Add<UpgradeManager>("UpgradeManager", canvas.transform);
        // All three upgrade groups start hidden and not interactive.
        upgrades.ourCanvasGroup = Kit.Group("UpgradeCanvas", canvas.transform, false);
        upgrades.descriptionCanvasGroup = Kit.Group("DescriptionCanvas", canvas.transform, false);
        upgrades.skillAcquiredCanvasGroup = Kit.Group("SkillAcquiredCanvas", canvas.transform, false);
        upgrades.description = Kit.Add<TMPro.TextMeshProUGUI>("Description", upgrades.descriptionCanvasGroup.transform);
        foreach (UpgradeType type in Enum.GetValues(typeof(UpgradeType)))
        {
            Button b = Kit.Button(type.ToString(), upgrades.ourCanvasGroup.transform, null);
            UpgradeButton u = b.gameObject.AddComponent<UpgradeButton>();
            u.ourUpgradeType = type;
            u.ourButton = b;
            u.ourDescription = upgradeDescriptions[(int)type];
            // The button was made without a click action, so the upgrade button's handler is wired
            // here.
            b.onClick.AddListener(u.OnClick);
            upgrades.upgradeButtons.Add(u);
        }
    }

    /// <summary>The credits: the changing lines and the jobs text scrolling up past the top.</summary>
    static void Credits()
    {
        Camera();
        Kit.Events();
        GameObject canvas = Kit.Ui("Canvas");
        CreditsScreen credits = Kit.Add<CreditsScreen>("CreditsScreen", canvas.transform);
        credits.cg = Kit.Group("LinesCanvas", canvas.transform, false);
        credits.theText = Kit.Add<TMPro.TextMeshProUGUI>("Line", credits.cg.transform);
        credits.jobsText = Kit.Ui("JobsText", canvas.transform).transform;
        // Starts 160 units below the canvas centre, and its speed vector points straight up on y
        // at 20.
        credits.jobsText.localPosition = new Vector3(0, -160, 0);
        SimpleMove move = credits.jobsText.gameObject.AddComponent<SimpleMove>();
        move.ourTransform = credits.jobsText;
        move.speed = new Vector3(0, 20, 0);
    }
}
