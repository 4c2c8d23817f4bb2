/*
 * Plays matches started from the title's quick-play and daily-challenge menus through Session
 * steps and the values Show reads back. It checks kick-off, passing, kicking, scoring, tackling,
 * pause, half-time and the DeathBall skin. QuickPlay seeds Random, opens the menu, applies any
 * extra steps and starts the match. Stand builds the steps that freeze one man at a chosen spot.
 * Tests pin CPU men with aiControl.isDisabled and a zero MoveVector so the scripted input decides
 * where the ball goes, and tests with several runs call EngineLoop.Reset between them.
 */
using UnityEngine;
using Xunit;

public class MatchTests : World
{
    /// <summary>Quick play from the title: the menu, then a match up to the end of its kick-off.</summary>
    static Session QuickPlay(params string[] settings)
    {
        // Seeding Unity's Random first keeps the teams and the match the same from run to run,
        // which the fixed positions and timings in the tests depend on.
        Random.InitState(7);
        var s = new Session("TitleScreen");
        s.Do("click MainMenu.LoadSceneAs QuickPlay", "wait 0.5");
        // The extra steps run after the menu has loaded and before GoQuickPlay, so a caller can
        // choose input or menu values, such as "controller joystick", for the match.
        s.Do(settings);
        // 3.5 seconds covers the kick-off countdown: QuickPlayStartsAMatch sees WaitingForKickOff
        // at 0.5 s and Gameplay 3 s later.
        s.Do("click QuickPlayMenu.GoQuickPlay", "wait 3.5");
        return s;
    }

    /// <summary>Stops a man's AI and stands him at a spot, facing another.</summary>
    static string[] Stand(string man, string at, string facing)
    {
        // man is a path below TeamManager.teams such as "1.players.4"; the AI is disabled and the
        // move vector zeroed before the man is placed, and LookAt turns him toward facing.
        string m = "TeamManager.teams." + man;
        return new[] { "set " + m + ".aiControl.isDisabled true", "set " + m + ".MoveVector 0,0", "set " + m + ".ourTransform.position " + at, "click " + m + ".LookAt " + facing };
    }

    [Fact]
    public void QuickPlayStartsAMatchWithTheMenusSettings()
    {
        var s = new Session("TitleScreen");
        s.Do("click MainMenu.LoadSceneAs QuickPlay", "wait 0.5");
        Assert.Equal("1", s.Show("QPwarning.CanvasGroup.alpha"));
        // A team size of 3 and one weather step up are expected to give three CPU men and rain.
        s.Do("click QuickPlayMenu.WarningOk", "set TeamSize.Slider.value 3", "click Weather.OptionCycler.CycleUp", "wait 0.1", "click QuickPlayMenu.GoQuickPlay", "wait 0.5");
        Assert.Equal("WaitingForKickOff", s.Show("GameStateManager.currentGameState"));
        Assert.Equal("-3-", s.Show("KickOffUI.theText.text"));
        s.Do("wait 3");
        Assert.Equal("Gameplay", s.Show("GameStateManager.currentGameState"));
        Assert.Equal("3", s.Show("TeamManager.teams.1.players.Count"));
        Assert.Equal("True", s.Show("WeatherManager.IsRaining"));
        Assert.Equal("P1U", s.Show("TheScore.Team1.text"));
        // The offside zone's clock shows whole seconds left: 9.98 s is 00:09 and 98 hundredths.
        s.Do("click OffsideManager.SetActive true", "set OffsideManager.timer 10", "wait 0.0167");
        Assert.Equal("00:09<size=-12>:98</size>", s.Show("OffsideManager.timerText.text"));
    }

    [Fact]
    public void TheDailyChallengeStartsAMatchWithEverySettingRandomised()
    {
        string[] settings = { "TeamManager.OverallGameSpeed", "TheTimer.speedMultiplier", "PitchManager.pitchValue", "WeatherManager.currentWeather",
            "Ball.ourAnim.state.tracks.2.animationName", "QuickPlayMenu.TODsprite.color", "TeamManager.teams.0.ourTeamProfile.teamColour",
            "TeamManager.teams.1.ourTeamProfile.teamColour", "TeamManager.teams.0.ourTeamProfile.Speed", "TeamManager.teams.1.ourTeamProfile.Speed" };
        var first = new string[settings.Length];
        // Two days' challenges (two seeds) differ in every setting.
        for (int seed = 2; seed <= 3; seed++)
        {
            EngineLoop.Reset();
            Random.InitState(seed);
            var s = new Session("TitleScreen");
            s.Do("click MainMenu.LoadSceneAs DailyChallenge", "wait 0.5");
            Assert.Equal("1", s.Show("DailyCanvas.CanvasGroup.alpha"));
            s.Do("click DailyPlayMenu.PlayDailyChallenge", "wait 4");
            Assert.Equal("Gameplay", s.Show("GameStateManager.currentGameState"));
            // The CPU side keeps the name "AI United" whatever the seed.
            Assert.Equal("AI United", s.Show("TeamManager.teams.1.ourTeamProfile.TeamName"));
            for (int i = 0; i < settings.Length; i++)
            {
                // The first seed records each value, and the second run must differ from it in
                // every one.
                if (seed == 2) first[i] = s.Show(settings[i]);
                else Assert.NotEqual(first[i], s.Show(settings[i]));
            }
        }
    }

    [Fact]
    public void ThePlayerTakesTheBallPassesAndKicksAndControlFollowsTheBall()
    {
        var s = QuickPlay();
        // The CPU team stands where it is, so the pass is not cut out.
        for (int i = 0; i < 5; i++) s.Do("set TeamManager.teams.1.players." + i + ".aiControl.isDisabled true", "set TeamManager.teams.1.players." + i + ".MoveVector 0,0");
        // The player's second man is stood at 8,0,12 as the pass target.
        s.Do(Stand("0.players.1", "8,0,12", "0,0,0"));
        // Running forward for 0.4 s from kick-off reaches the ball.
        s.Do("axis MoveVertical 1", "wait 0.4", "axis MoveVertical 0");
        Assert.Equal("P1U 1", s.Show("Ball.ourOwner"));
        Assert.Equal("True", s.Show("PassingData.theLine.enabled"));
        Assert.Equal("P1U 2", s.Show("TeamManager.currentControlledPlayer.ballManager.PassCandidate"));
        // A 0.1 s tap of Kick passes, and control follows the ball to the receiver.
        s.Do("press Kick", "wait 0.1", "release Kick", "wait 1");
        Assert.Equal("P1U 2", s.Show("Ball.ourOwner"));
        Assert.Equal("P1U 2", s.Show("TeamManager.currentControlledPlayer"));

        // Holding Kick for 0.8 s while moving, unlike the tap above, opens the kick bar at a 0.3
        // time scale; releasing it sends the ball loose as a big kick.
        s.Do("axis MoveVertical 1", "press Kick", "wait 0.8");
        Assert.Equal("0.3", s.Show("Time.timeScale"));
        Assert.Equal("1", s.Show("KickBar.ourCanvasGroup.alpha"));
        s.Do("release Kick", "wait 0.2");
        Assert.Equal("null", s.Show("Ball.ourOwner"));
        Assert.Equal("1", s.Show("TeamManager.teams.0.BigKicks"));
        Assert.Equal("1", s.Show("Time.timeScale"));
    }

    [Fact]
    public void AGoalCountsThreeFromBeyondTheCentreLineAndOneWhenCarriedIn()
    {
        // The kick-off taken on and kicked from the far half counts one; carried back over the
        // centre line first, the kick counts three.
        Session s = null;
        // The same kick-off is played twice, for 1 point and then for 3, and s keeps the last run
        // for the checks after the loop.
        foreach (string points in new[] { "1", "3" })
        {
            EngineLoop.Reset();
            // Rewired input is reset next to the engine loop so each run starts with fresh input
            // as well as a fresh scene.
            Rewired.ReInput.Reset();
            s = QuickPlay();
            // The CPU man at index 4 is moved to 20,0,30 and frozen there, out of the kick's path.
            s.Do(Stand("1.players.4", "20,0,30", "0,0,0"));
            s.Do("axis MoveVertical 1", "wait 0.4");
            if (points == "3") s.Do("axis MoveVertical -1", "wait 0.7", "axis MoveVertical 1");
            s.Do("press Kick", "wait 0.7", "release Kick", "axis MoveVertical 0", "wait 3");
            Assert.Equal(points, s.Show("TeamManager.teams.0.score"));
        }
        // After the three-point run the goal text reads three goals.
        Assert.Equal("3 GOALS!", s.Show("UIManager.GoalText.text"));

        // The 8 s wait lets play restart; the CPU's first man is then stood at 0,0,-40 and handed
        // the ball, and owning it there scores one for the CPU.
        s.Do("wait 8");
        s.Do(Stand("1.players.0", "0,0,-40", "0,0,-45"));
        s.Do("click TeamManager.teams.1.players.0.ballManager.ourBallFinder.OwnBall Ball", "wait 0.1");
        Assert.Equal("1", s.Show("TeamManager.teams.1.score"));
        Assert.Equal("OH NO THE ENEMY HAS DONE", s.Show("UIManager.GoalTextAdditional.text"));
    }

    [Fact]
    public void ATackleKnocksTheBallLooseAndTheGrabWindowWinsIt()
    {
        // Joystick input is chosen in the menu before the match starts.
        var s = QuickPlay("controller joystick");
        s.Do(Stand("1.players.0", "0,0,10", "0,0,0"));
        // The CPU man is handed the ball at 0,0,10 with the player's man placed at 0,0,2 in front
        // of him, and Tackle is held while running at him for 0.9 s.
        s.Do("click TeamManager.teams.1.players.0.ballManager.ourBallFinder.OwnBall Ball",
             "set TeamManager.currentControlledPlayer.ourTransform.position 0,0,2", "wait 0.1",
             "press Tackle", "wait 0.05", "axis MoveVertical 1", "wait 0.9", "release Tackle", "wait 0.02", "axis MoveVertical 0", "wait 0.3");
        Assert.Equal("null", s.Show("Ball.ourOwner"));
        Assert.Equal("1", s.Show("TeamManager.teams.0.Tackles"));
        // The window is missed; a tackle on another carrier while that ring fades out starts a full ring.
        s.Do(Stand("1.players.1", "0,0,-17.5", "0,0,-20"));
        // Waits in 0.05 s steps, at most 40 of them, until the time scale is back to 1.
        for (int i = 0; i < 40 && s.Show("Time.timeScale") != "1"; i++) s.Do("wait 0.05");
        // The player's man is stopped and put right on the second carrier at 0,0,-20, so the short
        // 0.05 s tackle reaches him.
        s.Do("set TeamManager.currentControlledPlayer.ourRigidbody.velocity 0,0,0", "wait 0.05", "set TeamManager.currentControlledPlayer.ourTransform.position 0,0,-20",
             "click TeamManager.teams.1.players.1.ballManager.ourBallFinder.OwnBall Ball", "press Tackle", "wait 0.02", "axis MoveVertical 1", "wait 0.05", "release Tackle", "wait 0.1", "axis MoveVertical 0");
        Assert.Equal("False", s.Show("TackleGrabIdentifier.isInZone"));
        // The ring shrinks in real time until the grab window opens.
        for (int i = 0; i < 40 && s.Show("TackleGrabIdentifier.isInZone") == "False"; i++) s.Do("wait 0.05");
        // A tap of Tackle inside the window takes the ball for the player and unlocks
        // LovelyTackle.
        s.Do("press Tackle", "wait 0.05", "release Tackle", "wait 0.1");
        Assert.Equal("P1U 1", s.Show("Ball.ourOwner"));
        Assert.Contains("LovelyTackle", AchievementManager.unlocked);
    }

    [Fact]
    public void PauseStopsTheMatchAndOffersTheWayBackToTheTitle()
    {
        var s = QuickPlay();
        // Pause is pressed and released as a toggle, and the clock text is sampled once paused.
        s.Do("press Pause", "wait 0.1", "release Pause");
        string clock = s.Show("TheTimer.theText.text");
        s.Do("wait 2");
        // Two seconds later the clock text is unchanged, so the pause holds the match timer.
        Assert.Equal(clock, s.Show("TheTimer.theText.text"));
        Assert.Equal("ReturnToTitle", s.Show("EventSystem.currentSelectedGameObject"));
        s.Do("press Pause", "wait 0.1", "release Pause", "wait 1");
        Assert.NotEqual(clock, s.Show("TheTimer.theText.text"));
        // ShowQuitSure opens the confirmation before ReturnToTitle loads the title.
        s.Do("click PauseManager.ShowQuitSure", "click PauseManager.ReturnToTitle", "wait 0.1");
        Assert.EndsWith("scene TitleScreen", s.Output.Trim());
    }

    [Fact]
    public void HalfTimeChangesEndsAndFullTimeShowsTheScorecard()
    {
        var s = QuickPlay();
        // Setting the timer to 1799, and later 3599, jumps the clock close to half-time and then
        // full time so each arrives within a few seconds.
        s.Do("set TheTimer.timer 1799", "wait 0.5");
        Assert.Equal("HalfTime", s.Show("GameStateManager.currentGameState"));
        s.Do("wait 6.5");
        // After the break Goal0 belongs to team 1, so the sides have changed ends.
        Assert.Equal("1", s.Show("Goal0.Goal.ourTeam"));
        Assert.Equal("Gameplay", s.Show("GameStateManager.currentGameState"));
        s.Do("set TheTimer.timer 3599", "wait 2.5");
        Assert.Equal("1", s.Show("FinalScorecard.ourCanvasGroup.alpha"));
        Assert.StartsWith("P1U <size=+20>0 - 0", s.Show("FinalScorecard.theScores.text"));
        // Kick on the full-time scorecard leaves the match, and Scene_01 is the last scene loaded.
        s.Do("press Kick", "wait 0.1");
        Assert.EndsWith("scene Scene_01", s.Output.Trim());
    }

    [Fact]
    public void DeathBallGivesTheMatchItsLook()
    {
        // The skin is saved here as the SkinMode enum value, where other tests save it as a
        // string.
        ES2.Save(SkinMode.DeathBall, "SaveData.txt?tag=SkinMode");
        var s = new Session("TitleScreen");
        s.Do("click MainMenu.LoadSceneAs QuickPlay", "wait 0.5", "click QuickPlayMenu.GoQuickPlay", "wait 0.5");
        Assert.Equal("-III-", s.Show("KickOffUI.theText.text"));
        Assert.Equal("DEATH TIME", s.Show("SkinManager.extraTimeText.text"));
        Assert.StartsWith("SpeedballMetal", s.Show("PitchManager.ourSprite.spriteName"));
        Assert.Equal("SetDBHelmet", s.Show("TeamManager.teams.0.players.0.bodyHolder.allAnims.0.state.tracks.10.animationName"));
        s.Do("wait 3");
        Assert.Equal("ENGAGE", s.Show("KickOffUI.theText.text"));
        // Half a second on, the word has eased toward 55, not the digits' 200.
        Assert.StartsWith("51.", s.Show("KickOffUI.theText.fontSize"));
    }
}
