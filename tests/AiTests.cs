/*
 * Tests that drive a quick-play match through a Session opened at the title screen, then move men,
 * start tackles and passes, and check the results through the text Session.Show gives for a dotted
 * path. Each test begins with Match, which seeds Unity's random numbers so CPU play repeats for
 * the same seed, and then plays the listed commands in order, with waits between them. Place moves
 * a man and halts him, and each test runs its checks after the waits have played out. In these
 * tests team 0 is the side the human controls and team 1 is the CPU.
 */
using UnityEngine;
using Xunit;

public class AiTests : World
{
    // A quick-play match just kicked off, with the random numbers fixed.
    static Session Match(int seed = 1)
    {
        // The seed is set before the Session is built, so every random draw after it, including
        // those made while the scene loads, follows the same sequence for a given seed.
        Random.InitState(seed);
        var s = new Session("TitleScreen");
        // The waits give the menus time to change scene and let the match get under way before a
        // test touches the men.
        s.Do("click MainMenu.LoadSceneAs QuickPlay", "wait 0.5", "click QuickPlayMenu.GoQuickPlay", "wait 3.5");
        return s;
    }

    /// <summary>
    /// Looked up again on each use rather than cached, so it always finds the TeamManager of the
    /// scene that is running now.
    /// </summary>
    static TeamManager Teams { get { return Object.FindObjectOfType<TeamManager>(); } }

    static ObjectController Man(int team, int index)
    {
        // Index 0 is the man at the centre for kick-offs and index 4 is the one the tests treat as
        // goalie.
        return Teams.teams[team].players[index];
    }

    static void Place(ObjectController oc, float x, float z)
    {
        // Y is pinned to 0, so the man lands on the pitch plane whatever height he had before.
        oc.ourTransform.position = new Vector3(x, 0, z);
        // Clearing the velocity keeps his earlier momentum from carrying him off the spot before a
        // check runs.
        oc.ourRigidbody.velocity = Vector3.zero;
        oc.aiControl.StopWhereYouAre(5, 5);
    }

    [Fact]
    public void ALeftAloneMatchSeesTheCpuCarryPassTackleAndScore()
    {
        var s = Match();
        s.Do("wait 60");
        Assert.True(int.Parse(s.Show("TeamManager.teams.1.score")) > 0);
        Assert.True(int.Parse(s.Show("TeamManager.teams.1.Passes")) > 0);
        Assert.True(int.Parse(s.Show("TeamManager.teams.1.Tackles")) > 0);
        // InvariantCulture makes the parse read a '.' decimal point whatever the machine's locale
        // is.
        Assert.True(float.Parse(s.Show("TeamManager.teams.1.Possession"), System.Globalization.CultureInfo.InvariantCulture) > 0);
        // Each man's nearest teammate is another man, the first of his team too.
        foreach (Team t in Teams.teams) foreach (ObjectController oc in t.players) Assert.NotSame(oc, oc.aiControl.awareness.closestTeammate);
    }

    [Fact]
    public void AManHoldingTheBallInTheOffsideZoneWhenItClosesIsSentOff()
    {
        var s = Match();
        // The kicker stands on the halfway line, so in the zone whichever side it opens on, as does a
        // CPU man without the ball; both were in it before it opened, after an earlier zone closed.
        s.Do("axis MoveVertical 1", "wait 0.2", "axis MoveVertical 0");
        ObjectController kicker = Man(0, 0);
        Assert.Same(kicker, Object.FindObjectOfType<Ball>().ourOwner);
        // The zone is opened and closed once, so both men were in a zone before the next one
        // opens.
        s.Do("click OffsideManager.SetActive true", "wait 0.1", "click OffsideManager.SetActive false", "wait 0.1");
        Place(Man(1, 1), 0, 5);
        // Setting the zone's timer to 0.1 makes it close inside the 0.2 wait instead of after its
        // full run.
        s.Do("click OffsideManager.SetActive true", "wait 0.1", "set OffsideManager.timer 0.1", "wait 0.2");
        // Only the man holding the ball is sent off; the CPU man in the same zone without it stays
        // on.
        Assert.Contains("RED CARD: P1U 1", s.Output);
        Assert.DoesNotContain("RED CARD: CPU", s.Output);
        Assert.DoesNotContain("Exception", s.Output);
        Assert.DoesNotContain(kicker, Teams.teams[0].players);
        Assert.DoesNotContain(kicker, ObjectController.all);
        Assert.Null(Object.FindObjectOfType<Ball>().ourOwner);
        // Commands.Text formats the position the way Show prints one, so the two strings compare
        // directly.
        Assert.Equal(s.Show("PitchManager.SentOffPlayersPos.position"), Commands.Text(kicker.ourTransform.position));
        Assert.Equal("False", s.Show("OffsideManager.isActive"));
    }

    [Fact]
    public void OffsideResponseTakesTheManOutOfTheZoneAndTheOldStateComesBack()
    {
        var s = Match();
        ObjectController cpu = Man(1, 1);
        Place(cpu, 12, 10);
        // This second stop with zero arguments follows Place, so the suspended state starts from
        // rest.
        cpu.aiControl.StopWhereYouAre(0, 0);
        // SuspendState puts OffsideResponse on top of the current state, and ResumeState further
        // down restores that state. Starting at x = 12, the man must cross to x < 0 within 1.5 s.
        cpu.aiControl.SuspendState(new OffsideResponse(1));
        s.Do("wait 1.5");
        Assert.True(cpu.ourTransform.position.x < 0);
        cpu.aiControl.ResumeState();
        Assert.Equal("ScrambleForBall", cpu.aiControl.currentStateName);

        // A zone that opens and closes before the men answer it: each answers, then plays on.
        s.Do("click OffsideManager.SetActive true", "wait 0.1", "click OffsideManager.SetActive false", "wait 18");
        // Eighteen seconds gives every man time to answer the brief zone and return to his normal
        // state.
        Assert.Equal("ScrambleForBall", cpu.aiControl.currentStateName);
    }

    [Fact]
    public void ASlideIntoAnEnemyWithoutTheBallStopsPlayForHisTeamsPenaltyAimedAndTakenWithKick()
    {
        var s = Match();
        ObjectController cpu = Man(1, 1), victim = Man(0, 1);
        Place(victim, 10, -10);
        // The slider stands 6 units behind the victim along z, and the slide toward (0, -1) drives
        // straight at him.
        Place(cpu, 10, -4);
        cpu.tackleController.DoChargedTackleAtVector(new Vector2(0, -1), 40);
        s.Do("wait 0.5");
        Assert.Equal("Penalty_waitingForInput", s.Show("GameStateManager.currentGameState"));
        // The foul is charged as a penalty to team 0, the victim's side.
        Assert.Equal("1", s.Show("TeamManager.teams.0.Penalties"));
        // On the spot of the goal the player's team attacks, held by a man under the player's control.
        Assert.Equal("(0.00, 0.00, 28.00)", s.Show("Ball.ourTransform.position"));
        Assert.Equal("True", s.Show("Ball.ourOwner.UnderInputControl"));
        // The clock is read now and compared after a 2 s wait, to show it stands still while the
        // penalty waits for input.
        string clock = s.Show("TheTimer.timer");
        s.Do("wait 2");
        Assert.Equal("Penalty_waitingForInput", s.Show("GameStateManager.currentGameState"));
        Assert.Equal(clock, s.Show("TheTimer.timer"));

        // He may aim before the full, precise kick.
        s.Do("axis MoveHorizontal 0.5", "axis MoveVertical 1", "wait 0.05", "press Kick", "wait 0.02", "release Kick");
        Assert.Equal("Gameplay", s.Show("GameStateManager.currentGameState"));
        Vector3 v = Object.FindObjectOfType<Ball>().ourRigidbody.velocity;
        // The ball's speed across the pitch, ignoring y, must round to 48.0 at one decimal place.
        Assert.Equal(48, new Vector2(v.x, v.z).magnitude, 1);
        // Pushing the horizontal axis to 0.5 sends the kick off to positive x as well as forward
        // along z.
        Assert.True(v.x > 15 && v.z > 35, "kicked at " + v);
        s.Do("click FinalScorecard.Show true", "wait 0.1");
        // Scorecard row 3 reads 1 on the left and 0 on the right, matching the single penalty
        // given to team 0.
        Assert.Equal("1", s.Show("FinalScorecard.leftSliders.3.theText.text"));
        Assert.Equal("0", s.Show("FinalScorecard.rightSliders.3.theText.text"));
    }

    [Fact]
    public void OnlyASlideIntoAnEnemyWithoutTheBallIsAFoul()
    {
        var s = Match();
        ObjectController cpu = Man(1, 1), mate = Man(1, 2), carrier = Man(0, 1);
        Place(mate, -10, 10);
        Place(cpu, -10, 16);
        cpu.tackleController.DoChargedTackleAtVector(new Vector2(0, -1), 40);
        s.Do("wait 0.5");
        // The slide into a teammate still damages him, but play goes on without a stop.
        Assert.Equal(HealthState.Damaged, mate.ourHealth.healthState);
        Assert.Equal("Gameplay", s.Show("GameStateManager.currentGameState"));

        Place(carrier, 10, -10);
        // The carrier is given the ball before the slide, so this tackle is on a man with the ball
        // and is no foul.
        carrier.ballManager.ourBallFinder.OwnBall(Object.FindObjectOfType<Ball>());
        Place(cpu, 10, -4);
        cpu.tackleController.DoChargedTackleAtVector(new Vector2(0, -1), 40);
        s.Do("wait 0.5");
        Assert.Equal("Gameplay", s.Show("GameStateManager.currentGameState"));
        Assert.Equal("0", s.Show("TeamManager.teams.0.Penalties"));
    }

    [Fact]
    public void AFitCpuManTakesTheCpuPenaltyAfterAShortWaitAndPlayGoesOn()
    {
        var s = Match();
        ObjectController ai = Man(0, 2), victim = Man(1, 0);
        Place(victim, 10, 20);
        Place(ai, 10, 14);
        // This time team 0 slides into a CPU man, so the penalty goes to team 1 and is taken at
        // the other end.
        ai.tackleController.DoChargedTackleAtVector(new Vector2(0, 1), 40);
        s.Do("wait 0.3");
        Assert.Equal("Penalty_waitingForInput", s.Show("GameStateManager.currentGameState"));
        ObjectController taker = Object.FindObjectOfType<Ball>().ourOwner;
        Assert.Equal(1, taker.ourTeam);
        Assert.NotSame(victim, taker);
        Assert.Equal("TakePenalty", taker.aiControl.currentStateName);
        Assert.True(Vector3.Distance(new Vector3(0, 0, -28), taker.mother.ball.ourTransform.position) < 0.01f);
        // The team 0 man at index 4 is set on his own goal line, 9 units behind the spot at z =
        // -28.
        Assert.True(Vector3.Distance(new Vector3(0, 0, -37), Man(0, 4).ourTransform.position) < 0.01f);

        s.Do("wait 0.5");
        // Half a second in, the taker still holds the ball, so the kick has not been taken yet.
        Assert.Same(taker, Object.FindObjectOfType<Ball>().ourOwner);
        s.Do("wait 2");
        Assert.NotEqual("Penalty_waitingForInput", s.Show("GameStateManager.currentGameState"));
        Assert.NotSame(taker, Object.FindObjectOfType<Ball>().ourOwner);
        Assert.Equal("1", s.Show("TeamManager.teams.1.Penalties"));
    }

    [Fact]
    public void APassReceiverHoldsHisPlaceUntilTheBallArrivesOrIsLost()
    {
        var s = Match();
        Ball ball = Object.FindObjectOfType<Ball>();
        ObjectController passer = Man(1, 1), receiver = Man(1, 2), other = Man(1, 3);
        for (int i = 0; i < 4; i++)
        {
            // The first four men of each side are lined up at x = 0, 4, 8 and 12, well away from
            // the pass. The three men Place sets next take new spots.
            Place(Man(0, i), i * 4, -30);
            Place(Man(1, i), i * 4, -20);
        }
        Place(passer, 10, 10);
        Place(receiver, 10, 22);
        Place(other, -10, 22);
        passer.ballManager.ourBallFinder.OwnBall(ball);
        passer.ballManager.PassCandidate = receiver;
        passer.ballManager.passType = PassType.Directional;
        passer.ballManager.PassBall();
        // The receiver switches state as soon as the pass leaves, before any time goes by.
        Assert.Equal("ReceiveBall", receiver.aiControl.currentStateName);
        s.Do("wait 0.2");
        Assert.Null(ball.ourOwner);
        // During the flight the receiver stays within 1 unit of the spot where he stood.
        Assert.True(Vector3.Distance(new Vector3(10, 0, 22), receiver.ourTransform.position) < 1f);
        s.Do("wait 0.8");
        Assert.Same(receiver, ball.ourOwner);
        Assert.Equal("ScrambleForBall", receiver.aiControl.currentStateName);
        Assert.Equal("1", s.Show("TeamManager.teams.1.Passes"));

        // The next pass is cut out by an enemy standing in its way.
        Place(Man(0, 1), 0, 22);
        Place(receiver, 10, 22);
        // A short wait lets the new positions take effect before the pass is made.
        s.Do("wait 0.02");
        receiver.ballManager.PassCandidate = other;
        receiver.ballManager.passType = PassType.Directional;
        receiver.ballManager.PassBall();
        Assert.Equal("ReceiveBall", other.aiControl.currentStateName);
        s.Do("wait 1");
        // The enemy's touch shows the pass was cut out, and the intended receiver goes back to
        // normal play.
        Assert.Same(Man(0, 1), ball.lastOwner);
        Assert.Equal("ScrambleForBall", other.aiControl.currentStateName);
    }

    [Fact]
    public void TheGoalieGuardsNearHisRestAndComesOutOnlyForABallWithinHisReach()
    {
        var s = Match();
        ObjectController goalie = Man(1, 4);
        Ball ball = Object.FindObjectOfType<Ball>();
        foreach (ObjectController oc in Teams.teams[0].players) Place(oc, -20, -30);
        // With every outfield man far away at z = -30, the goalie is the only one who can react to
        // the ball.
        foreach (ObjectController oc in Teams.teams[1].players) if (oc != goalie) Place(oc, 20, -30);

        ball.PlaceAt(new Vector3(15, 0, 10));
        s.Do("wait 1.5");
        Vector3 g = goalie.ourTransform.position;
        // With the ball at x = 15 in midfield, he holds his line beyond z = 33 and shifts only
        // partway toward the ball's side.
        Assert.True(g.z > 33 && g.x > 0.5f && g.x < 7.5f, "guarding at " + g);

        // This ball lies almost on his line, within his reach, so he comes out and takes it.
        ball.PlaceAt(new Vector3(-3, 0, 33));
        s.Do("wait 1.5");
        Assert.Same(goalie, ball.lastOwner);
    }

    [Fact]
    public void AManWhoStandsWithTheBallIsTackledByTheCpu()
    {
        // Seed 7 fixes a run in which the man runs forward for 1 s and then stands still with the
        // ball for 3 s.
        var s = Match(7);
        s.Do("axis MoveVertical 1", "wait 1", "axis MoveVertical 0", "wait 3");
        Assert.True(int.Parse(s.Show("TeamManager.teams.1.Tackles")) > 0);
    }

    [Fact]
    public void ACpuPenaltyTakerWhoHeldTheBallBeforeStillWaitsOnTheSpot()
    {
        var s = Match();
        ObjectController taker = Man(1, 1), victim = Man(1, 0), ai = Man(0, 2);
        Place(taker, 0, -24);
        // With his AI off and no move input, the taker stands still with the ball for the whole
        // wait.
        taker.aiControl.isDisabled = true;
        taker.MoveVector = Vector2.zero;
        taker.ballManager.ourBallFinder.OwnBall(Object.FindObjectOfType<Ball>());
        Place(victim, 10, 20);
        Place(ai, 10, 14);
        // He holds it in open play longer than any wait, then a foul on his teammate gives the penalty.
        s.Do("wait 2");
        ai.tackleController.DoChargedTackleAtVector(new Vector2(0, 1), 40);
        s.Do("wait 0.3");
        // His AI comes back on only after the penalty is given, so the penalty state is the first
        // thing it sees.
        taker.aiControl.isDisabled = false;
        s.Do("wait 0.5");
        Assert.Equal("Penalty_waitingForInput", s.Show("GameStateManager.currentGameState"));
        Assert.Same(taker, Object.FindObjectOfType<Ball>().ourOwner);
    }

    [Fact]
    public void TheCpuKickerWaitsAtTheCentreSpotForHisKickOff()
    {
        var s = Match();
        // Half time, then the second half's countdown with the CPU kicking off.
        s.Do("set TheTimer.timer 1799", "wait 5.5");
        Assert.Equal("WaitingForKickOff", s.Show("GameStateManager.currentGameState"));
        // The CPU kicker must stand exactly at (0, 0, -3) during the countdown.
        Assert.True(Vector3.Distance(new Vector3(0, 0, -3), Man(1, 0).ourTransform.position) < 0.01f);
        s.Do("wait 1");
        // A second later he has touched the ball, so the kick-off was taken.
        Assert.Same(Man(1, 0), Object.FindObjectOfType<Ball>().lastOwner);
    }
}
