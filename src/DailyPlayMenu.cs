/*
 * Shows this panel only when Mother reports the daily-challenge mode, and when PlayDailyChallenge
 * is called it builds a randomised match and starts it. The colour picker, the cyclers' item
 * counts, the time-of-day sprite and its colour list all come from the assigned QuickPlayMenu, so
 * that reference is needed even though its panel stays hidden here. Every setting is written onto
 * the shared Mother's managers before the transition starts and the state switches to Gameplay.
 */
using Colorful;
using UnityEngine;

public class DailyPlayMenu : MonoBehaviour
{
    public Mother mother;
    public TeamGenerator teamGenerator;
    public TeamProfile team0, team1;
    public CanvasGroup theCanvasGroup;
    public QuickPlayMenu quickPlayMenu;
    /// <summary>
    /// When true, PlayDailyChallenge returns at once and nothing is configured.
    /// </summary>
    bool HasDoneTodaysDailyChallenge;
    // Use this for initialization
    void Start()
    {
        if (mother.GetGameMode() == GameMode.DailyChallenge)
        {
            theCanvasGroup.alpha = 1;
            theCanvasGroup.interactable = true;
            theCanvasGroup.blocksRaycasts = true;
        }
        else
        {
            theCanvasGroup.alpha = 0;
            theCanvasGroup.interactable = false;
            theCanvasGroup.blocksRaycasts = false;
        }
        // The cursor is shown whichever panel state was chosen above.
        Cursor.visible = true;

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayDailyChallenge()
    {
        if (HasDoneTodaysDailyChallenge)
            return;

        TeamProfile tempTeam;

        // Random.value lies in 0..1, so the first team gets an argument anywhere in 0..1. This is
        // the same one-minus form QuickPlayMenu applies to its skill sliders.
        tempTeam = teamGenerator.GenerateByFloat(1 - Random.value);
        team0.GetValuesFrom(tempTeam);
        // Here 1 minus a value in 0.7..1 gives 0..0.3. For example, a draw of 0.8 passes 0.2.
        tempTeam = teamGenerator.GenerateByFloat(1 - Random.Range(0.7f, 1f));
        team1.GetValuesFrom(tempTeam);

        mother.teamManager.teams[0].ourTeamProfile = team0;
        mother.teamManager.teams[1].ourTeamProfile = team1;

        //COLOURS
        mother.teamManager.teams[0].ourTeamProfile.GetValuesFrom(team0);
        mother.teamManager.teams[0].ourTeamProfile.teamColour = quickPlayMenu.GetRandomTeamColour(Color.black);
        mother.teamManager.teams[0].ourTeamProfile.TeamName = "Player One United";
        mother.teamManager.teams[0].ourTeamProfile.TinyTeamName = "P1U";

        mother.teamManager.teams[1].ourTeamProfile.GetValuesFrom(team1);
        // The second colour is drawn so it is not close to the first team's colour, which was
        // itself kept away from black.
        mother.teamManager.teams[1].ourTeamProfile.teamColour = quickPlayMenu.GetRandomTeamColour(mother.teamManager.teams[0].ourTeamProfile.teamColour);
        mother.teamManager.teams[1].ourTeamProfile.TinyTeamName = "CPU";

        mother.teamManager.teams[1].ourTeamProfile.TeamName = "AI United";

        //turf
        mother.pitchManager.SetPitchValue(Random.Range(0, quickPlayMenu.turfCycler.itemsToCycle.Count));

        //Weather
        mother.weatherManager.SetWeatherTypeByNumber(Random.Range(0, quickPlayMenu.weatherCycler.itemsToCycle.Count));

        //LIGHTING set by TOD sprite below

        //Game Length
        mother.theTimer.speedMultiplier = Maths.GetFloatAsBetween(Random.Range(10, 25), 10, 25, 25, 10);

        //game speed
        mother.teamManager.OverallGameSpeed = Random.Range(0.85f, 1.4f);

        //ball type
        mother.ball.ourAnim.state.SetAnimation(2, "BallType_" + Random.Range(0, quickPlayMenu.BallType.itemsToCycle.Count), true);

        //TOD Random
        quickPlayMenu.TODsprite.color = quickPlayMenu.TODcolours[Random.Range(0, quickPlayMenu.TODCycler.itemsToCycle.Count)];

        //send off, start game

        theCanvasGroup.interactable = false;
        // The panel is hidden and stops taking input before play begins.
        theCanvasGroup.blocksRaycasts = false;
        theCanvasGroup.alpha = 0;

        mother.transitions.TransitionEnter();
        // The transition is started first, then gameplay is entered directly by setting the state
        // field.
        mother.gameStateMgr.currentGameState = GameState.Gameplay;


    }

}
