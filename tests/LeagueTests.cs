/*
 * Plays a four-teams-per-league career from player setup through league rounds, season ends, the
 * gym, squad and shop, and the final. It checks the table that TeamGenerator holds in
 * allTeamProfiles and what ES2 saved under TeamProfiles.txt. Career builds the starting save.
 * Result saves the teams, writes the player's last result, resets the engine loop and reopens
 * Scene_01, so each call moves the career on by one round without playing a match. Teams, Player
 * and Named search the live list on every call, so they read whichever scene is loaded after a
 * reset.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LeagueTests : World
{
    /// <summary>A new career from player setup, four teams a league, on its front end.</summary>
    static Session Career()
    {
        ES2.Save("Normal", "SaveData.txt?tag=SkinMode");
        var s = new Session("PlayerSetup");
        // The two-second wait after confirming carries the intro cutscene through to Scene_01,
        // which the callers expect to be loaded.
        s.Do("set PlayerNameInput.theInputField.text Rovers", "set TeamsPerLeague.Slider.value 4", "wait 0.1",
             "click PlayerNameInput.BAM_enteredText", "click PlayerNameInput.ConfirmTeamName", "wait 2");
        return s;
    }

    /// <summary>
    /// TeamGenerator is looked up afresh on every call, so after EngineLoop.Reset these helpers
    /// read the newly loaded scene's list.
    /// </summary>
    static List<TeamProfile> Teams() { return Object.FindObjectOfType<TeamGenerator>().allTeamProfiles; }
    /// <summary>
    /// Player depends on Career's typed "Rovers" becoming "ROVERS UNITED"; List.Find returns null
    /// if no team has that name.
    /// </summary>
    static TeamProfile Player() { return Teams().Find(t => t.TeamName == "ROVERS UNITED"); }
    static TeamProfile Named(string name) { return Teams().Find(t => t.TeamName == name); }

    /// <summary>The career saved with a result for the player's last match, then the game scene again.</summary>
    static Session Result(int result)
    {
        // The live teams are saved before the result tag, so the reopened scene loads the test's
        // own edits, such as changed Won or Lost counts, along with the result.
        Object.FindObjectOfType<TeamGenerator>().SaveTeams();
        ES2.Save(result, "TeamProfiles.txt?tag=PlayerLastGameResult");
        EngineLoop.Reset();
        // The reopened Scene_01 is what applies the saved result, as the callers' checks on
        // records and positions show; the short wait lets it settle.
        var s = new Session("Scene_01");
        s.Do("wait 0.1");
        return s;
    }

    [Fact]
    public void ANewCareerStartsAtTheBottomAndContinueBringsItBack()
    {
        var s = Career();
        s.Do("wait 0.5", "click PlayerTeamDisplay.TeamProfileDataDisplay.sliders.1.PointerOver");
        // Place20 is the last of 20 table rows; it reads "4." because the player starts fourth,
        // and so last, in its four-team league.
        Assert.Equal("<b>4. ROVERS UNITED  W 0  D 0  L 0  PTS 0</b>", s.Show("Place20.TextMeshProUGUI.text"));
        Assert.Equal("PREMIERE LEAGUE", s.Show("Premiere.LeagueSeparator.theText.text"));
        // Five leagues of four teams give 20 teams, and every name is distinct.
        Assert.Equal(20, Teams().Select(t => t.TeamName).Distinct().Count());
        Assert.StartsWith("<b>Speed:</b> [", s.Show("DrillDownInfo.ourText.text"));
        string opponent = s.Show("NextOpponentDisplay.TeamProfileDataDisplay.teamName.text");
        // The top row and the next opponent are kept so the career continued from the title after
        // the reset can be checked against them.
        string top = s.Show("Place1.TextMeshProUGUI.text");
        s.Do("wait 4");
        Assert.StartsWith("BONG!", s.Show("NewsTicker.newsText.text"));

        EngineLoop.Reset();
        var again = new Session("TitleScreen");
        again.Do("click MainMenu.LoadSceneAs LeaguePlay", "wait 0.5");
        Assert.Equal(top, again.Show("Place1.TextMeshProUGUI.text"));
        Assert.Equal(opponent, again.Show("NextOpponentDisplay.TeamProfileDataDisplay.teamName.text"));
        Assert.Equal("STAR STRIKER", Player().AllPlayerNames[0]);
    }

    [Fact]
    public void AWonLeagueMatchMovesTheTableAndBanksFundsAndStats()
    {
        // Seeding Unity's Random before the career makes the generated teams and the other
        // matches' results repeatable, which the range checks below rely on.
        Random.InitState(7);
        var s = Career();
        string opponent = s.Show("TheLeagues.nextEnemyTeamInfo.ourTeamProfile.TeamName");
        // The CPU side stands, its goalie aside. The player carries the kick-off back over the centre
        // line and kicks: 10 fever for the kick, banked three times by the three-point goal.
        s.Do("click TheLeagues.PlayNextMatch", "wait 3.5", "set TeamManager.teams.1.players.4.ourTransform.position 20,0,30");
        for (int i = 0; i < 5; i++) s.Do("set TeamManager.teams.1.players." + i + ".aiControl.isDisabled true", "set TeamManager.teams.1.players." + i + ".MoveVector 0,0");
        // Setting TheTimer.timer to 1795 and then 3595 jumps the clock close to half-time and then
        // full time, so the match ends within seconds with its one goal; the scorecard is then
        // closed, the match ended and Passing picked in the upgrade cutscene.
        s.Do("axis MoveVertical 1", "wait 0.4", "axis MoveVertical -1", "wait 0.7", "axis MoveVertical 1", "press Kick", "wait 0.7", "release Kick",
             "axis MoveVertical 0", "wait 3", "set TheTimer.timer 1795", "wait 6", "set TheTimer.timer 3595", "wait 8",
             "click FinalScorecard.Show false", "click FinalScorecard.EndThisMatch", "wait 0.5", "click Passing.UpgradeButton.OnClick", "wait 5");
        Assert.Contains("scene Cutscenes", s.Output);
        // From the bottom to first or, behind the other winner, second.
        Assert.InRange(Player().currentPosInLeague, 16, 17);
        // Place rows are numbered from 1 while currentPosInLeague counts from 0, hence the +1.
        Assert.Contains("ROVERS UNITED  W 1  D 0  L 0  PTS 3", s.Show("Place" + (Player().currentPosInLeague + 1) + ".TextMeshProUGUI.text"));
        Assert.Equal(1, Named(opponent).Lost);
        // Every team played once, the others against each other.
        Assert.All(Teams(), t => Assert.Equal(1, t.Won + t.Drawn + t.Lost));
        // Across all teams each win is matched by a loss, so the two sums are equal.
        Assert.Equal(Teams().Sum(t => t.Won), Teams().Sum(t => t.Lost));
        Assert.Equal(30, ES2.Load<int>("TeamProfiles.txt?tag=GoalsToSpend"));
        // LifetimeGoals counts the goal's three points, not one goal.
        Assert.Equal(3, ES2.Load<int>("TeamProfiles.txt?tag=LifetimeGoals"));
        s.Do("wait 6");
        Assert.Equal("6", s.Show("LifetimeStats.gridParent.childCount"));
    }

    [Fact]
    public void TheLastRoundEndsTheSeasonWithPromotionOrRelegation()
    {
        Career();
        // The player is given two wins and Result(1) adds a third; the test expects this last
        // round to end the season with promotion to League One.
        Player().Won = 2;
        var s = Result(1);
        Assert.Equal("LEAGUE ONE", s.Show("TransferWindow.leagueTitle.text"));
        Assert.Equal("1", s.Show("TransferCanvas.CanvasGroup.alpha"));
        s.Do("click TransferWindow.PressButton", "click TransferWindow.SetInfoAndOpen 2");
        Assert.Equal("True", s.Show("TransferCanvas.CanvasGroup.interactable"));
        Assert.Equal("LeagueOne", s.Show("LeagueGameplayManager.theLeague"));
        // Promotion moves the player from index 19 to 15, the bottom slot of the league above, and
        // every record is cleared for the new season.
        Assert.Equal(15, Player().currentPosInLeague);
        Assert.All(Teams(), t => Assert.Equal(0, t.Won + t.Drawn + t.Lost));

        // Two losses plus a lost last round send the player back to Premiere at index 16, the top
        // slot of the league below.
        Player().Lost = 2;
        s = Result(-1);
        Assert.Equal("1", s.Show("DemotedCanvas.CanvasGroup.alpha"));
        Assert.Equal("Premiere", s.Show("LeagueGameplayManager.theLeague"));
        Assert.Equal(16, Player().currentPosInLeague);
    }

    [Fact]
    public void TheGymTrainsForItsPriceAndTheSquadAndShopWork()
    {
        var s = Career();
        float speed = Player().Speed;
        // With 1000 to spend, training Stamina is refused and Speed is unchanged; ourCost is then
        // read so the run with 20000 can check the exact deduction and a Speed rise of 0.1 to 0.2.
        s.Do("set TheGym.GoalsToSpend 1000", "wait 0.1", "click TheGym.Train Stamina");
        Assert.Equal(speed, Player().Speed);
        int cost = int.Parse(s.Show("Stamina.TrainButton.ourCost"));
        s.Do("set TheGym.GoalsToSpend 20000", "click TheGym.Train Stamina");
        Assert.InRange(Player().Speed - speed, 0.1f, 0.2f);
        Assert.Equal(20000 - cost, ES2.Load<int>("TeamProfiles.txt?tag=GoalsToSpend"));

        // A click on the first man's token, then a drag of it.
        string token = "SquadMgmtManager.playerTeamDraggables.0.";
        s.Do("click Squad.Button.onClick.Invoke", "wait 0.2");
        Assert.StartsWith("<u>ROVERS UNITED (ROV)</u>\n1. STAR STRIKER (C)\n", s.Show("SquadList.TextMeshProUGUI.text"));
        s.Do("click " + token + "OnPointerUp", "set Input.mousePosition 22,-110,0",
             "click " + token + "OnDrag", "click " + token + "OnPointerUp", "click SquadMgmtManager.ClickedBack");
        s.Do("click Shop.ClickedButton Head");
        Assert.Equal("MENTAL PROWESS", s.Show("Shop.SectionHeader.text"));
        // The shop's item list comes back comma-separated, so three parts means three items in the
        // Head section.
        Assert.Equal(3, s.Show("Shop.shopItems").Split(',').Length);

        EngineLoop.Reset();
        new Session("Scene_01").Do("wait 0.1");
        // After a reset the trained Speed and the dragged man's position offset of (8, 0, 40) are
        // both still there, so the gym and squad changes were saved with the team.
        Assert.InRange(Player().Speed - speed, 0.1f, 0.2f);
        Assert.Equal("(8.00, 0.00, 40.00)", Player().PlayerPosOffsets[0].ToString());
    }

    [Fact]
    public void TheResultGoesToThePlayerAndItsOpponentAndPointsOrderTheLeague()
    {
        var s = Career();
        // Team names are listed by league position before the loss is recorded.
        List<string> before = Teams().OrderBy(t => t.currentPosInLeague).Select(t => t.TeamName).ToList();
        string opponent = s.Show("TheLeagues.nextEnemyTeamInfo.ourTeamProfile.TeamName");
        Result(-1);
        Assert.Equal(1, Player().Lost);
        Assert.Equal(1, Named(opponent).Won);
        // The winner goes top; the rest keep their order.
        List<string> after = Teams().OrderBy(t => t.currentPosInLeague).Select(t => t.TeamName).ToList();
        // Index 16 is the top of the player's bottom league (positions 16 to 19), so moving the
        // opponent there and keeping everyone else in order gives the expected table.
        before.Remove(opponent);
        before.Insert(16, opponent);
        Assert.Equal(before, after);
    }

    [Fact]
    public void ThePlayerMeetsEachTeamOfItsLeagueOnceASeason()
    {
        var s = Career();
        // Rivals are the three other teams at positions 16 and above, the player's own league,
        // sorted by name.
        List<string> rivals = Teams().Where(t => t.currentPosInLeague >= 16 && t != Player()).Select(t => t.TeamName).OrderBy(n => n).ToList();
        var met = new List<string>();
        for (int round = 0; round < 3; round++)
        {
            met.Add(s.Show("TheLeagues.nextEnemyTeamInfo.ourTeamProfile.TeamName"));
            // Result(-style) reopening with 0 moves the career to the next round, whose opponent
            // is read at the top of the loop.
            s = Result(0);
        }
        // Both lists are sorted, so the order of opponents does not matter; equality over three
        // rounds and three rivals means each rival is met exactly once.
        Assert.Equal(rivals, met.OrderBy(n => n));
    }

    [Fact]
    public void AtTheVeryTopTheFinalIsPlayedOnItsOwnPitch()
    {
        Career();
        // The player swaps positions with the team at index 0, and the swap is saved before the
        // reset so the reopened scene starts with the player on top.
        TeamProfile top = Teams().Find(t => t.currentPosInLeague == 0);
        top.currentPosInLeague = Player().currentPosInLeague;
        Player().currentPosInLeague = 0;
        Object.FindObjectOfType<TeamGenerator>().SaveTeams();
        EngineLoop.Reset();
        var s = new Session("Scene_01");
        s.Do("wait 0.1");
        Assert.Equal("1", s.Show("WorldCupCanvas.CanvasGroup.alpha"));
        s.Do("click TheLeagues.PlayNextMatch", "wait 4");
        Assert.Equal("9", s.Show("PitchManager.pitchValue"));
        Assert.Equal("Ad_left_finalMatch", s.Show("Stand.leftAds.spriteName"));
    }
}
