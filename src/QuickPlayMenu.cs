/*
 * Shows the quick-play panel in quick-play mode, or first a warning panel when the ES2 save
 * "TeamProfiles.txt" does not exist. While open, it mirrors slider values into labels each frame
 * and keeps the team manager's players-per-team in step with the slider. GoQuickPlay reads the
 * skill sliders and the cyclers' current items to build both teams and the match settings, then
 * hides the panel and enters gameplay. GetRandomTeamColour and the cyclers are also used by
 * DailyPlayMenu. The navigation helpers rewire the UI's left and right neighbours to whatever is
 * currently selected.
 */
using System;
using System.Collections.Generic;
using ES2Internal;
using UnityEngine;
using UnityEngine.UI;
using Colorful;

public class QuickPlayMenu : MonoBehaviour
{
    public Mother mother;
    public CanvasGroup theCanvasGroup;
    public TeamGenerator teamGenerator;
    public TeamProfile team0, team1;
    public Slider MatchLength, Team1Skill, Team2Skill, TeamSize, GameSpeed, BallWeight;
    /// <summary>
    /// GoQuickPlay reads each cycler's currentItem as an index or number. DailyPlayMenu uses the
    /// size of their itemsToCycle lists as random ranges.
    /// </summary>
    public OptionCycler turfCycler, weatherCycler, VFXcycler, BallType, TODCycler;
    public TMPro.TextMeshProUGUI teamSizeAmount, gameSpeedAmount, ballWeightAmount;
    public LoFiPalette loFiFX;
    public Pixelate pixelateFX;
    public AnalogTV tvFX;
    public GameObject cloudLayer;
    public tk2dTiledSprite TODsprite;
    /// <summary>
    /// This list is indexed by TODCycler's item, so it needs an entry for every item that cycler
    /// can select.
    /// </summary>
    public List<Color> TODcolours;

    public CanvasGroup QPwarning;
    void Start()
    {
        if (mother.GetGameMode() == GameMode.QuickPlay)
        {
            theCanvasGroup.alpha = 1;
            theCanvasGroup.interactable = true;
            theCanvasGroup.blocksRaycasts = true;
            // Without the saved profiles file, the warning panel is shown and receives focus.
            // Otherwise focus goes to the main panel's first button, as found by
            // FirstSelectedButton.Find.
            if (!ES2.Exists("TeamProfiles.txt"))
            {
               QPwarning.alpha = 1;
               QPwarning.interactable = true;
               QPwarning.blocksRaycasts = true;
               UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(FirstSelectedButton.Find(QPwarning));
            }
            else
            {
                QPwarning.alpha = 0;
                QPwarning.interactable = false;
                QPwarning.blocksRaycasts = false;
                UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(FirstSelectedButton.Find(theCanvasGroup));
            }
        }

        else
        {
            theCanvasGroup.alpha = 0;
            theCanvasGroup.interactable = false;
            theCanvasGroup.blocksRaycasts = false;
        }
        Cursor.visible = true;

    }

    void Update()
    {
        teamSizeAmount.text = ": " + TeamSize.value;
        // This is written every frame so the team manager already holds the slider's team size
        // when GoQuickPlay runs. The cast truncates the value toward zero.
        mother.teamManager.playersPerTeam = (int)TeamSize.value;

        gameSpeedAmount.text = ": " + GameSpeed.value.ToString("0.00") + "x";

        // The label shows a rescaled value from Maths.GetFloatAsBetween, while GoQuickPlay applies
        // the raw slider value as the ball's drag.
        ballWeightAmount.text = ": " + Maths.GetFloatAsBetween(BallWeight.value, 0.1f, 1, 0.1f, 2.8f).ToString("0.00") + "x";
    }

    public void GoQuickPlay()
    {
        UnityEngine.Debug.Log("Cloicked Quick Play");
        TeamProfile tempTeam;

        // Each skill slider is inverted before generation. For example, a skill of 0.8 passes 0.2,
        // and the same 0.2 later becomes that team's GoalieIneptitude.
        tempTeam = teamGenerator.GenerateByFloat(1 - Team1Skill.value);
        team0.GetValuesFrom(tempTeam);
        tempTeam = teamGenerator.GenerateByFloat(1 - Team2Skill.value);
        team1.GetValuesFrom(tempTeam);

        // Each team gets a freshly constructed profile, which then copies its values from the
        // generated team0 or team1.
        mother.teamManager.teams[0].ourTeamProfile = new TeamProfile();
        mother.teamManager.teams[1].ourTeamProfile = new TeamProfile();

        //COLOURS
        mother.teamManager.teams[0].ourTeamProfile.GetValuesFrom(team0);
        // The first colour only has to avoid black, while the second must avoid the first. Both
        // must also avoid yellow inside GetRandomTeamColour.
        mother.teamManager.teams[0].ourTeamProfile.teamColour = GetRandomTeamColour(Color.black);
        mother.teamManager.teams[0].ourTeamProfile.TeamName = "Player One United";
        mother.teamManager.teams[0].ourTeamProfile.TinyTeamName = "P1U";
        mother.teamManager.teams[0].ourTeamProfile.GoalieIneptitude = 1 - Team1Skill.value;

        mother.teamManager.teams[1].ourTeamProfile.GetValuesFrom(team1);
        mother.teamManager.teams[1].ourTeamProfile.teamColour = GetRandomTeamColour(mother.teamManager.teams[0].ourTeamProfile.teamColour);
        mother.teamManager.teams[1].ourTeamProfile.TinyTeamName = "CPU";

        mother.teamManager.teams[1].ourTeamProfile.TeamName = "AI United";
        mother.teamManager.teams[1].ourTeamProfile.GoalieIneptitude = 1 - Team2Skill.value;
        //turf
        mother.pitchManager.SetPitchValue(turfCycler.currentItem);

        //Weather
        mother.weatherManager.SetWeatherTypeByNumber(weatherCycler.currentItem);

        //LIGHTING set by TOD sprite below

        //Game Length
        mother.theTimer.speedMultiplier = Maths.GetFloatAsBetween(MatchLength.value, 10, 25, 25, 10);

        //game speed
        mother.teamManager.OverallGameSpeed = GameSpeed.value;

        //ball weight 
        mother.ball.ourRigidbody.drag = BallWeight.value;

        //ball type
        mother.ball.ourAnim.state.SetAnimation(2, "BallType_" + BallType.currentItem, true);

        //TOD Random
        TODsprite.color = TODcolours[TODCycler.currentItem];

        //VFX Random
        SetLoFiFX();

        //send off, start game

        theCanvasGroup.interactable = false;
        theCanvasGroup.alpha = 0;

        // The transition starts before the state is set directly to Gameplay.
        mother.transitions.TransitionEnter();
        mother.gameStateMgr.currentGameState = GameState.Gameplay;


    }

    /// <summary>
    /// Bright colours are drawn repeatedly until HowSimilar, compared both with yellow and with
    /// notCloseTo, is no lower than 0.4. The loop has no limit on retries.
    /// </summary>
    public Color GetRandomTeamColour(Color notCloseTo)
    {
        Color c = ColorHelper.RandomBrightColor();

        while (c.HowSimilar(Color.yellow) < 0.4f || c.HowSimilar(notCloseTo) < 0.4f)
        {
            c = ColorHelper.RandomBrightColor();
        }

        return c;

    }

    /// <summary>
    /// Option 0 turns the lo-fi effect off. Options 1 and 4 enable it with different palettes and
    /// amounts, 2 enables the TV effect and 3 enables pixelation. Options 1 to 4 destroy the cloud
    /// layer, and any other value changes nothing.
    /// </summary>
    void SetLoFiFX()
    {
        switch (VFXcycler.currentItem)
        {
            case 0:
                loFiFX.enabled = false;
                break;
            case 1:
                loFiFX.enabled = true;
                loFiFX.Palette = LoFiPalette.Preset.RiscOS16;
                loFiFX.Amount = 0.5f;
                Destroy(cloudLayer);
                break;
            case 2:
                tvFX.enabled = true;
                Destroy(cloudLayer);
                break;
            case 3:
                pixelateFX.enabled = true;
                Destroy(cloudLayer);
                break;
            case 4:
                loFiFX.enabled = true;
                loFiFX.Palette = LoFiPalette.Preset.GameBoy;
                loFiFX.Amount = 0.6f;
                Destroy(cloudLayer);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// This closes the missing-profiles warning and gives focus back to the main panel's first
    /// button.
    /// </summary>
    public void WarningOk()
    {
        QPwarning.alpha = 0;
        QPwarning.interactable = false;
        QPwarning.blocksRaycasts = false;
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(FirstSelectedButton.Find(theCanvasGroup));
    }


    public enum NavDir
    {
        Up,
        Down,
        Left,
        Right
    }

    /// <summary>
    /// The target's right neighbour becomes the currently selected element. Navigation is a struct,
    /// so it has to be copied, changed and assigned back for the change to take effect.
    /// </summary>
    public void ChangeNavigationTargetRight(Selectable target)
    {
        Navigation tempNav = new Navigation();
        tempNav = target.navigation;
        tempNav.selectOnRight = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>();
        target.navigation = tempNav;
    }
    /// <summary>
    /// This is the same copy, change and assign-back pattern as above, but for the target's left
    /// neighbour.
    /// </summary>
    public void ChangeNavigationTargetLeft(Selectable target)
    {
        Navigation tempNav = new Navigation();
        tempNav = target.navigation;
        tempNav.selectOnLeft = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>();
        target.navigation = tempNav;
    }
}
