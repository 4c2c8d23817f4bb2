/*
 * Runs the warning, title, player-setup and quick-play menu scenes through Session steps. It
 * checks what they show, what they save with ES2 and what a later start reads back. Several tests
 * call EngineLoop.Reset and open a fresh session to check that a setting or flag carried over from
 * one start to the next through the save files. Local helpers repeat a batch of steps and return
 * Show output for the assertion.
 */
using UnityEngine;
using Xunit;

public class FrontEndTests : World
{
    [Fact]
    public void FirstRunGoesFromTheWarningToTheTitleAndLaterRunsSkipTheWarning()
    {
        var s = new Session("Warning");
        s.Do("wait 1", "click WarningScreen.ClickedOK", "wait 25");
        // Stripping carriage returns lets the three scene lines be matched as one ordered block.
        Assert.Contains("scene GamePadNeeded\nscene Splash\nscene TitleScreen", s.Output.Replace("\r", ""));
        Assert.Equal("1", s.Show("Title.mainMenuGroup.alpha"));

        EngineLoop.Reset();
        var again = new Session("Warning");
        // In the second run a tenth of a second already reaches Splash with no GamePadNeeded, so
        // the test depends on the first session's OK click being remembered across the reset.
        again.Do("wait 0.1");
        Assert.Contains("scene Splash", again.Output);
        Assert.DoesNotContain("GamePadNeeded", again.Output);
    }

    [Fact]
    public void TheTitleSwitchesSkinAndKeepsItForTheNextStart()
    {
        var s = new Session("TitleScreen");
        s.Do("wait 0.1");
        Assert.Equal("null (destroyed)", s.Show("MainMenu.continueButton"));
        s.Do("click Title.IHateFootball");
        Assert.Equal("True", s.Show("MusicPlayer.AudioSource.mute"));
        Assert.Equal("False", s.Show("MusicPlayerTitleAlt.AudioSource.mute"));
        // Each skin's match music can be any of its tracks, the last one too.
        Random.InitState(1);
        // Picks waits briefly and then preloads a track 20 times, appending each Show of the
        // chosen clip, so Contains passes if any one of the 20 picks is the expected track; the
        // fixed seed keeps those picks the same from run to run.
        string Picks(Session x) { string p = x.Do("wait 0.1"); for (int i = 0; i < 20; i++) p += x.Do("click MusicManager.PreloadTrack", "show MusicManager.preloadedAudio.clip"); return p; }
        Assert.Contains("DBtracks/DBTrack3", Picks(s));

        EngineLoop.Reset();
        var next = new Session("TitleScreen");
        // The skin chosen by the click is expected in a fresh session before any step has run.
        Assert.Equal("DeathBall", next.Show("Title.ourSkinMode"));
        // SkinMode is written directly and the engine reset again, so the Experimental skin's
        // track pool is checked the same way through Picks.
        ES2.Save("Experimental", "SaveData.txt?tag=SkinMode");
        EngineLoop.Reset();
        Assert.Contains("Music/InGame3", Picks(new Session("TitleScreen")));
    }

    [Fact]
    public void NewGameWarnsAboutTheTutorialThenOffersToOverwriteThenStartsSetup()
    {
        var s = new Session("TitleScreen");
        // No PlayedTutorial flag has been saved yet, so this click shows the tutorial warning
        // rather than the overwrite prompt.
        s.Do("click MainMenu.TestOverwrite");
        Assert.Equal("1", s.Show("TutorialWarningCanvas.CanvasGroup.alpha"));

        // Once the tutorial is marked played and a TeamProfiles tag exists, the same click moves
        // on to the overwrite prompt with OverwriteYes preselected.
        ES2.Save(true, "UserData.txt?tag=PlayedTutorial");
        ES2.Save(true, "TeamProfiles.txt?tag=GoalsToSpend");
        s.Do("click MainMenu.TestOverwrite");
        Assert.Equal("1", s.Show("OverwriteCanvas.CanvasGroup.alpha"));
        Assert.Equal("OverwriteYes", s.Show("EventSystem.currentSelectedGameObject"));

        // OverwriteNo is clicked first, yet TeamProfiles.txt is expected gone after
        // LoadPlayerSetup, and the next game mode is saved as LeaguePlay.
        s.Do("click MainMenu.OverwriteNo", "click MainMenu.LoadPlayerSetup", "wait 0.1");
        Assert.Contains("scene PlayerSetup", s.Output);
        Assert.False(ES2.Exists("TeamProfiles.txt"));
        Assert.Equal("LeaguePlay", ES2.Load<string>("SaveData.txt?tag=NextGameMode"));
    }

    [Fact]
    public void QuitOnTheTitleEndsTheGame()
    {
        var s = new Session("TitleScreen");
        s.Do("click MainMenu.QuitYes");
        Assert.True(EngineLoop.QuitRequested);
    }

    [Fact]
    public void OptionsAreSavedAndReadAtTheNextStart()
    {
        var s = new Session("TitleScreen");
        // Stepping the resolution list by 5 shows 1920x1080; stepping back by 1 gives the 1600
        // width that ApplyChanges saves as ResX.
        s.Do("click GraphicsMenu.ResChange 5", "wait 0.1");
        Assert.Equal("1920x1080", s.Show("GraphicsMenu.resolutionText.text"));
        s.Do("click GraphicsMenu.ResChange -1", "click GraphicsMenu.ApplyChanges",
             "set MusicVolume.Slider.value 0.5", "set SoundVolume.Slider.value 0.25", "click SoundMenu.ApplyChanges");
        Assert.Equal("0.5", s.Show("MusicManager.globalLevel"));
        Assert.Equal(1600, ES2.Load<int>("SaveData.txt?tag=ResX"));

        EngineLoop.Reset();
        var next = new Session("TitleScreen");
        next.Do("wait 0.1");
        // The next start logs the saved 1600 by 900 resolution, and the two sliders come back as
        // the sound's global volume (0.25) and the music slider (0.5).
        Assert.Contains("res exists 1600, 900 and True", next.Output);
        Assert.Equal("0.25", next.Show("AudioController.GlobalVolume"));
        Assert.Equal("0.5", next.Show("SoundMenu.musicVolume.value"));
    }

    [Fact]
    public void SetupRefusesAnEmptyNameAndSavesTheNewCareer()
    {
        var s = new Session("PlayerSetup");
        s.Do("wait 0.1", "click PlayerNameInput.BAM_enteredText");
        // Confirming with the field still empty leaves the confirm panel closed.
        Assert.Equal("False", s.Show("ConfirmDetails.EMOpenCloseMotion.isOpen"));

        s.Do("set PlayerNameInput.theInputField.text Rovers", "wait 0.1", "click PlayerNameInput.BAM_enteredText");
        // The typed name comes back upper-cased with " UNITED" added, and that full form is what
        // gets saved as PlayerTeamName.
        Assert.Equal("ROVERS UNITED", s.Show("PlayerNameInput.confirmName.text"));
        s.Do("click PlayerNameInput.ConfirmTeamName");
        Assert.Equal("ROVERS UNITED", ES2.Load<string>("SaveData.txt?tag=PlayerTeamName"));
        Assert.Equal(39, ES2.Load<int>("SaveData.txt?tag=BestPosInLeague"));
        Assert.Equal("IntroSequence", ES2.Load<string>("SaveData.txt?tag=NextCutsceneTypeToPlay"));
    }

    [Fact]
    public void ThePadStepsACapturedSliderAndReleasingRestoresNavigation()
    {
        var s = new Session("TitleScreen");
        // Before capture a Left step leaves the slider at 1; once captured, each step moves it by
        // 0.1, and navigation mode reads None while captured.
        s.Do("click MusicVolume.ControllerSliderSupport.Test Left");
        Assert.Equal("1", s.Show("MusicVolume.Slider.value"));
        s.Do("click MusicVolume.ControllerSliderSupport.ToggleCapture", "click MusicVolume.ControllerSliderSupport.Test Left");
        Assert.Equal("0.9", s.Show("MusicVolume.Slider.value"));
        Assert.Equal("None", s.Show("MusicVolume.Slider.navigation.mode"));
        // ReattachNav restores the slider's navigation, with down leading to SoundVolume.
        s.Do("click MusicVolume.ControllerSliderSupport.ReattachNav");
        Assert.Equal("SoundVolume", s.Show("MusicVolume.Slider.navigation.selectOnDown"));
    }

    [Fact]
    public void OptionsBackReopensTheMainMenuWithItsSelection()
    {
        var s = new Session("TitleScreen");
        // Options is selected before its button is invoked, so Back is expected to restore that
        // same selection on the reopened main menu.
        s.Do("click EventSystem.SetSelectedGameObject Options", "click Options.Button.onClick.Invoke", "click Back.Button.onClick.Invoke");
        Assert.Equal("0", s.Show("OptionsCanvas.CanvasGroup.alpha"));
        Assert.Equal("1", s.Show("Title.mainMenuGroup.alpha"));
        Assert.Equal("True", s.Show("Title.mainMenuGroup.interactable"));
        Assert.Equal("Options", s.Show("EventSystem.currentSelectedGameObject"));
    }

    [Fact]
    public void TheControlMapperOpenedFromOptionsClosesWithItsDone()
    {
        var s = new Session("TitleScreen");
        s.Do("click Controls.Button.onClick.Invoke");
        Assert.Equal("True", s.Show("ControlMapper.isOpen"));
        s.Do("click MapperDone.Button.onClick.Invoke");
        Assert.Equal("False", s.Show("ControlMapper.isOpen"));
    }

    [Fact]
    public void ThePadStepsDifficultyAndTeamSizeAcrossTheirRanges()
    {
        var s = new Session("PlayerSetup");
        s.Do("click Difficulty.ControllerSliderSupport.ToggleCapture", "click Difficulty.ControllerSliderSupport.Test Right");
        Assert.Equal("2.4", s.Show("Difficulty.Slider.value"));

        EngineLoop.Reset();
        var q = new Session("TitleScreen");
        q.Do("click MainMenu.LoadSceneAs QuickPlay", "wait 0.1", "click TeamSize.ControllerSliderSupport.ToggleCapture");
        // Press steps the team-size slider the given number of times, waits a tenth of a second
        // for the team manager to follow, and returns playersPerTeam.
        string Press(string dir, int times)
        {
            for (int i = 0; i < times; i++) q.Do("click TeamSize.ControllerSliderSupport.Test " + dir);
            q.Do("wait 0.1");
            return q.Show("TeamManager.playersPerTeam");
        }
        // At one player per step, Right once gives 6, three more Right stop at 8 rather than 9,
        // Left once gives 7, and six Left stop at 2 rather than 1, so both ends of the range
        // clamp.
        Assert.Equal("6", Press("Right", 1));
        Assert.Equal("8", Press("Right", 3));
        Assert.Equal("7", Press("Left", 1));
        Assert.Equal("2", Press("Left", 6));
    }
}
