/*
 * Plays the tutorial from the title screen with joystick input typed into a Session, reading game
 * state through show commands and straight from scene objects. Tutorial seeds the random generator
 * and opens Scene_01 in Training mode, and Stick and Tap turn a direction or a button press into
 * axis and press commands. The long test acts as a player, choosing each step from the lesson
 * phase and who holds the ball. The short tests check popup timing, which parts training hides,
 * and movement during a fade.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class TrainingTests : World
{
    Session s;

    // Scene_01 in Training mode, the first popup just up.
    void Tutorial()
    {
        // A fixed seed keeps each run of the scripted player on the same course.
        Random.InitState(1);
        s = new Session("TitleScreen");
        s.Do("controller joystick", "click MainMenu.LoadSceneAs Tutorial", "wait 4.1");
    }

    void Stick(Vector3 from, Vector3 to, float scale = 1)
    {
        // Only x and z reach the stick, with z as vertical: from (0,0,0) to (3,0,4) gives 0.6 and
        // 0.8, and a scale of -1 pushes away instead.
        Vector3 d = (to - from).normalized * scale;
        // Invariant formatting keeps a dot as the decimal mark whatever the machine's culture.
        s.Do("axis MoveHorizontal " + d.x.ToString(CultureInfo.InvariantCulture), "axis MoveVertical " + d.z.ToString(CultureInfo.InvariantCulture));
    }

    void Tap(string button, float hold = 0.05f)
    {
        s.Do("press " + button, "wait " + hold.ToString(CultureInfo.InvariantCulture), "release " + button);
    }

    [Fact]
    public void TheTutorialTeachesEachLessonAndReturnsToTheTitle()
    {
        Tutorial();
        var tm = Object.FindObjectOfType<TrainingManager>();
        Ball ball = Object.FindObjectOfType<Ball>();
        var texts = new List<string>();
        s.Do("set TrainingManager.quickness 0.2");
        int near = 0;
        // Standing still keeps the first lesson waiting.
        s.Do("wait 1", "press Kick", "wait 0.1", "release Kick", "wait 5");
        Assert.Equal("False", s.Show("TrainingManager.factListOpenClose.isOpen"));

        // A player: closes each popup, then does what the lesson asks, chasing the ball when loose.
        for (int i = 0; i < 3000 && EngineLoop.CurrentScene == "Scene_01"; i++)
        {
            // A popup pauses time, and its text is kept once for the checks after the loop.
            if (tm.TextUp && Time.timeScale == 0)
            {
                if (!texts.Contains(tm.textMessage.ourText.text)) texts.Add(tm.textMessage.ourText.text);
                // A press within a second of the popup does nothing, so these 0.3-second passes
                // repeat until a press lands late enough; from the popup's first sighting that is
                // the fourth, at 1.15 seconds.
                s.Do("axis MoveHorizontal 0", "axis MoveVertical 0", "wait 0.25", "press Kick", "wait 0.05", "release Kick");
                continue;
            }
            string phase = s.Show("TrainingManager.phase");
            ObjectController me = tm.thePlayer, owner = ball.ourOwner;
            Vector3 at = me.ourTransform.position, b = ball.ourTransform.position;
            if (phase == "Start")
            {
                s.Do("axis MoveHorizontal 1", "press Sprint", "wait 0.1");
            }
            else if (owner == null)
            {
                // Chase a loose ball; standing on it, step off and come back so the finder sees it.
                near = Vector3.Distance(at, b) < 2 ? near + 1 : 0;
                // After five passes in a row within 2 units the stick flips to step off for 0.4
                // seconds, then the count restarts.
                Stick(at, b, near > 4 ? -1 : 1);
                s.Do("release Sprint", near > 4 ? "wait 0.4" : Vector3.Distance(at, b) > 6 ? "wait 0.2" : "wait 0.05");
                if (near > 4) near = 0;
            }
            else if (phase == "BigKick" && owner == me)
            {
                // Run toward the pitch centre with the right stick held, and hold Kick for 0.8
                // seconds.
                Stick(at, Vector3.zero);
                s.Do("axis RSHorizontal 1");
                Tap("Kick", 0.8f);
                s.Do("axis MoveHorizontal 0", "axis MoveVertical 0", "wait 1", "axis RSHorizontal 0");
            }
            else if (phase == "Passing" && tm.teammate != null)
            {
                // Dribble into range, then face the other man and tap Kick.
                Vector3 from = owner.ourTransform.position, to = (owner == me ? tm.teammate : me).ourTransform.position;
                Stick(from, to);
                s.Do(Vector3.Distance(from, to) > 12 ? "wait 0.2" : "wait 0.1", "axis MoveHorizontal 0", "axis MoveVertical 0");
                // Beyond 12 units the loop only moves and tries again next pass.
                if (Vector3.Distance(from, to) > 12) continue;
                Tap("Kick", 0.1f);
                s.Do("wait 0.8");
            }
            else if (phase == "Tackling" && tm.enemyMan != null && owner != null && Vector3.Distance(at, tm.enemyMan.ourTransform.position) > 8)
            {
                // An enemy man more than 8 units off is closed in on first.
                Stick(at, tm.enemyMan.ourTransform.position);
                s.Do("wait 0.2");
            }
            else if (phase == "Tackling" && owner == tm.enemyMan && !me.tackleController.tacklingLocked)
            {
                s.Do("axis MoveHorizontal 0", "axis MoveVertical 0", "wait 0.1", "press Tackle", "wait 0.05");
                Stick(at, b);
                s.Do("wait 0.6", "release Tackle");
                // Steps about a 60th of a second at a time, for up to 90 frames, until the grab
                // identifier reports the zone, then taps Tackle for a single frame.
                for (int f = 0; f < 90 && !tm.mother.tackleGrabIdentifier.isInZone; f++) s.Do("wait 0.0167");
                Tap("Tackle", 0.0167f);
                s.Do("axis MoveHorizontal 0", "axis MoveVertical 0", "wait 0.5");
            }
            else if (phase == "Dashing" && owner == me)
            {
                // The parity of the loop count alternates the dash side.
                Tap(i % 2 == 0 ? "DashLeft" : "DashRight", 0.1f);
                s.Do("wait 0.5");
            }
            else
            {
                s.Do("axis MoveHorizontal 0", "axis MoveVertical 0", "wait 0.1");
            }
        }

        Assert.Equal("TitleScreen", EngineLoop.CurrentScene);
        string all = string.Join("\n", texts);
        // Each marker must appear in some collected popup text.
        foreach (string name in new[] { "[RT]", "[A]", "[X]", "[LB] or [RB]", "THE ENEMY MAN HAS THE BALL", "quite enough", "THE END" })
        {
            Assert.Contains(name, all);
        }
        Assert.Contains("Achievement unlocked: DevsFav", s.Output);
        // After the tutorial, TestOverwrite must leave the warning hidden and lead to PlayerSetup,
        // as the log shows.
        s.Do("wait 0.1", "click MainMenu.TestOverwrite");
        Assert.Equal("0", s.Show("TutorialWarningCanvas.CanvasGroup.alpha"));
        s.Do("wait 0.1");
        Assert.Contains("scene PlayerSetup", s.Output);
    }

    [Fact]
    public void APopupClosesOnlyAfterASecondAndAPressWithoutOneChangesNothing()
    {
        Tutorial();
        Assert.Equal("True", s.Show("TrainingManager.TextUp"));
        s.Do("wait 0.8", "press Kick", "wait 0.05", "release Kick");
        // Only 0.8 seconds have passed, so the press leaves the game paused.
        Assert.Equal("0", s.Show("Time.timeScale"));
        s.Do("wait 0.2", "press Tackle", "wait 0.05", "release Tackle");
        // A second after the popup opened, a Tackle press closes it too.
        Assert.Equal("1", s.Show("Time.timeScale"));

        // Closing the tackling lesson's popup with Tackle held and the stick pushed charges a tackle in
        // slow motion, so the second after the close outlasts a real second; a press in it changes nothing.
        s.Do("set TrainingManager.quickness 0.2", "set TrainingManager.phase Tackling");
        for (int i = 0; i < 2; i++) s.Do("wait 1.2", "press Kick", "wait 0.05", "release Kick");
        s.Do("wait 2.6", "press Tackle", "wait 0.05", "axis MoveHorizontal 1", "wait 1.1");
        Assert.Equal("0.05", s.Show("Time.timeScale"));
        // A Kick one frame after the charge leaves the slow motion in place.
        s.Do("press Kick", "wait 0.0167");
        Assert.Equal("0.05", s.Show("Time.timeScale"));
    }

    [Fact]
    public void OnlyTheTutorialModeStartsTrainingAndHidesTheMatchParts()
    {
        s = new Session("TitleScreen");
        s.Do("click MainMenu.LoadSceneAs QuickPlay", "wait 0.5");
        Assert.Equal("null", s.Show("TrainingManager.thePlayer"));
        Assert.Equal("True", s.Show("Goal0.activeSelf"));

        // World resets only once per test, so the second session needs its own reset.
        EngineLoop.Reset();
        Tutorial();
        Assert.Equal("Player(Clone)", s.Show("TrainingManager.thePlayer"));
        Assert.Equal("False", s.Show("Goal0.activeSelf"));
        Assert.Equal("True", s.Show("TrainingPitch.activeSelf"));
    }

    [Fact]
    public void WhileTheScreenIsDarkTheTraineeStandsStill()
    {
        Tutorial();
        s.Do("wait 1", "press Kick", "wait 0.05", "release Kick", "click FadeManager.StartFade 10", "axis MoveHorizontal 1", "wait 0.5");
        // While the screen is dark, the pushed stick has not moved the trainee off the origin.
        Assert.Equal("(0.00, 0.00, 0.00)", s.Show("TrainingManager.thePlayer.ourTransform.position"));

        s.Do("click FadeManager.EndFade 10", "wait 0.5");
        // Once the fade ends, the held stick moves the trainee.
        Assert.NotEqual("(0.00, 0.00, 0.00)", s.Show("TrainingManager.thePlayer.ourTransform.position"));
    }
}
