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
        skills.mother = NewMother();
        skills.LoadInSkills();
        Assert.True(skills.PassingUnlocked());
        Assert.False(skills.DashUnlocked());
        Assert.False(skills.AllSkillsUnlocked());
    }
}
