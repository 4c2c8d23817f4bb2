/*
 * Checks how Mother picks the game mode from the saved NextGameMode value and how SkillsManager
 * gates skills by saved flags, then drives the player setup scene through a Session to see where a
 * pad-chosen skill's tooltip lands.
 */
using UnityEngine;
using Xunit;

public class ModeAndSkillsTests : World
{
    static Mother NewMother()
    {
        return new GameObject("Mother").AddComponent<Mother>();
    }

    [Fact]
    public void WithoutASavedModeTheLeagueCareerStarts()
    {
        Assert.Equal(GameMode.LeaguePlay, NewMother().GetGameMode());
    }

    [Fact]
    public void AnUnknownSavedModeFallsBackToTraining()
    {
        // World gives each test an empty save folder, so this is the only mode value Mother can
        // find.
        ES2.Save("Bogus", "SaveData.txt?tag=NextGameMode");
        Mother mother = NewMother();
        Assert.Equal(GameMode.Training, mother.GetGameMode());
        Assert.True(mother.IsTraining());
    }

    [Fact]
    public void TheLeagueCareerLocksSkillsNotYetBought()
    {
        ES2.Save(true, "SaveData.txt?tag=Passing");
        var skills = new GameObject("Skills").AddComponent<SkillsManager>();
        // Assigned before LoadInSkills, with no mode saved, so the skills load under the league
        // career.
        skills.mother = NewMother();
        skills.LoadInSkills();
        Assert.True(skills.PassingUnlocked());
        Assert.False(skills.DashUnlocked());
        Assert.False(skills.AllSkillsUnlocked());
    }

    [Fact]
    public void ASkillChosenWithThePadShowsItsTooltipAtTheAnchor()
    {
        ES2.Save("Normal", "SaveData.txt?tag=SkinMode");
        var s = new Session("PlayerSetup");
        s.Do("set PlayerNameInput.theInputField.text Rovers", "set TeamsPerLeague.Slider.value 4", "wait 0.1", "click PlayerNameInput.BAM_enteredText",
             "click PlayerNameInput.ConfirmTeamName", "wait 2", "set MinorSkillManager.overrideAnchor.position 300,-40,0", "click DashSkill.MinorSkill.Select", "wait 0.1");
        Assert.Equal("(300.00, -40.00, 0.00)", s.Show("MinorSkillManager.toolTipCanvasGroup.transform.position"));
    }
}
