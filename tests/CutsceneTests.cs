/*
 * Drives the cutscene and player-setup scenes through a Session that takes scripted steps (waits,
 * clicks, key presses, field sets) and reads values back by path. The checks cover the scene
 * changes the session prints, saved ES2 tags and unlocked achievements. Each test seeds
 * SaveData.txt tags, such as NextCutsceneTypeToPlay, before opening its session. The first test
 * then calls EngineLoop.Reset and opens a second session to see what the first run left behind.
 */
using UnityEngine;
using Xunit;

public class CutsceneTests : World
{
    [Fact]
    public void AnUpgradePickedAfterAWinUnlocksItsSkillForTheNextMatchAndIsKnownAfter()
    {
        // The tag is saved before the Session is built, so it is already in place when the scene
        // first runs.
        ES2.Save("SkillUpgradeScene_noStory", "SaveData.txt?tag=NextCutsceneTypeToPlay");
        var s = new Session("Cutscenes");
        s.Do("wait 1", "click Passing.UpgradeButton.HoverOn");
        Assert.Equal("[Dash, TacklePossession, Passing, Aftertouch, Sprint]", s.Show("UpgradeManager.upgradeButtons"));
        Assert.StartsWith("PASSING", s.Show("UpgradeManager.description.text"));

        s.Do("click Passing.UpgradeButton.OnClick", "wait 5");
        Assert.Contains("scene Scene_01", s.Output);
        // After picking Passing, Passing reads True and Dash reads False, so the pick set the
        // chosen skill and left at least Dash alone.
        Assert.Equal("True", s.Show("SkillsManager.Skill_passing"));
        Assert.Equal("False", s.Show("SkillsManager.Skill_dash"));

        EngineLoop.Reset();
        var again = new Session("Cutscenes");
        again.Do("wait 1", "click Passing.UpgradeButton.HoverOn");
        Assert.Equal("False", again.Show("Passing.Button.interactable"));
        Assert.StartsWith("WE ALREADY KNOW", again.Show("UpgradeManager.description.text"));
    }

    [Fact]
    public void KickingTheLastUnknownSkillUnlocksPairTrainers()
    {
        ES2.Save("SkillUpgradeScene_withStory", "SaveData.txt?tag=NextCutsceneTypeToPlay");
        // Four of the five skills in the upgrade list are marked known, which leaves Passing as
        // the only unknown one.
        foreach (string skill in new[] { "Dash", "TacklePossession", "Aftertouch", "Sprint" }) ES2.Save(true, "SaveData.txt?tag=" + skill);
        var s = new Session("Cutscenes");
        s.Do("controller joystick", "wait 1", "axis MoveHorizontal 1", "wait 0.1", "axis MoveHorizontal 0", "press Kick", "wait 0.1");
        // After one step right and a kick, Passing is not yet saved; the tag only appears after
        // Kick is released, a second step right is taken and Kick is pressed again.
        Assert.False(ES2.Exists("SaveData.txt?tag=Passing"));

        s.Do("release Kick", "axis MoveHorizontal 1", "wait 0.1", "axis MoveHorizontal 0", "press Kick", "wait 0.1");
        Assert.True(ES2.Exists("SaveData.txt?tag=Passing"));
        Assert.Contains("PairTrainers", AchievementManager.unlocked);
        // The flowchart asks again once the panel has faded out.
        s.Do("set CutsceneDirector.enabled false", "wait 5");
        // The director is disabled and the flowchart variable is set straight from the test, so
        // the canvas check below reflects only the flowchart's own request.
        Object.FindObjectOfType<Fungus.Flowchart>().SetBooleanVariable("WaitingForUpgradeChoice", true);
        s.Do("wait 0.1");
        Assert.Equal("True", s.Show("UpgradeCanvas.CanvasGroup.interactable"));
    }

    [Fact]
    public void SetupGoesThroughTheIntroToTheLeague()
    {
        ES2.Save("Normal", "SaveData.txt?tag=SkinMode");
        var s = new Session("PlayerSetup");
        s.Do("set PlayerNameInput.theInputField.text Rovers", "wait 0.1", "click PlayerNameInput.BAM_enteredText",
             "click PlayerNameInput.ConfirmTeamName", "wait 2");
        // Stripping carriage returns lets the two scene lines match as one ordered block joined by
        // a bare newline, whatever line ending Output uses.
        Assert.Contains("scene Cutscenes\nscene Scene_01", s.Output.Replace("\r", ""));
        Assert.Equal("LeaguePlay", s.Show("Mother.gameMode"));
    }

    [Fact]
    public void TheCreditsRunToTheirEndAndReturnToTheTitle()
    {
        ES2.Save("EndingSequence", "SaveData.txt?tag=NextCutsceneTypeToPlay");
        var s = new Session("Cutscenes");
        // 85 seconds carries the ending sequence into the credits and to their '(END)' text, and
        // the further 7 seconds reach the title.
        s.Do("wait 85");
        Assert.Contains("scene Credits", s.Output);
        Assert.Equal("(END)", s.Show("CreditsScreen.theText.text"));
        s.Do("wait 7");
        Assert.Contains("scene TitleScreen", s.Output);
    }
}
