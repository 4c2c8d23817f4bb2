/*
 * Builds a named scene from code. Build picks the scene's builder by name, the builder creates the
 * GameObjects, adds the scripts and sets their references, and Kit.Fill runs once the builder
 * returns. Several builders share the Camera helper and call Kit.Events, and the menus lay out
 * their controls with Kit.Column. Controls are wired straight to the scripts' handler methods,
 * often through lambdas that pass a fixed argument such as a scene string or a step of -1 or 1. An
 * unknown name throws before anything is built or filled.
 */
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene the code loads, as the editor's scene files would: the scripts on their
/// GameObjects, their references set, then Fill for the rest.
/// </summary>
public static partial class Scenes
{
    public static void Build(string name)
    {
        // The null-conditional call logs only when a handler is set on EngineLoop.Log.
        EngineLoop.Log?.Invoke("scene " + name);
        switch (name)
        {
            case "Warning": Warning(); break;
            case "GamePadNeeded": GamePadNeeded(); break;
            case "Splash": Splash(); break;
            case "TitleScreen": TitleScreen(); break;
            case "PlayerSetup": PlayerSetup(); break;
            case "Scene_01": Scene01(); break;
            // Both cutscene names build the same scene.
            case "Cutscenes": case "CutscenesDB": Cutscenes(); break;
            case "Credits": Credits(); break;
            // An unknown name throws here, so nothing has been built and Kit.Fill is skipped.
            default: throw new ArgumentException("no scene called " + name);
        }
        // Runs once, after whichever builder ran.
        Kit.Fill();
    }

    /// <summary>The camera with its transitions and effects, shared by the scripts that name them.</summary>
    static GameObject Camera()
    {
        // Callers can keep the returned object to add more components, as the title screen does
        // with its vignette.
        GameObject cam = Kit.Obj("Main Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<ProCamera2D>();
        cam.AddComponent<ProCamera2DTransitionsFX>();
        return cam;
    }

    static void Warning()
    {
        Kit.Events();
        WarningScreen w = Kit.Add<WarningScreen>("WarningScreen");
        w.ourCanvasGroup = Kit.Group("WarningCanvas", w.transform, false);
        Kit.Column(w.ourCanvasGroup, Kit.Button("OK", w.ourCanvasGroup.transform, w.ClickedOK));
    }

    static void GamePadNeeded()
    {
        Kit.Events();
        GamePadNeededScene g = Kit.Add<GamePadNeededScene>("GamePadNeeded");
        g.ourCanvasGroup = Kit.Group("GamePadCanvas", g.transform, false);
    }

    static void Splash()
    {
        Camera();
        Kit.Events();
        // Inside Scenes the name Splash means this method, so global:: is needed to reach the
        // Splash type.
        global::Splash s = Kit.Add<global::Splash>("Splash");
        s.canvasGroup = Kit.Group("SplashCanvas", s.transform, false);
    }

    static void TitleScreen()
    {
        Camera().AddComponent<Colorful.ContrastVignette>();
        Kit.Events();
        Kit.Add<InputManager>("InputManager");
        Kit.Add<ControllerDeselectBugFixHack>("ControllerDeselectBugFixHack");

        GameObject canvas = Kit.Ui("Canvas");
        Title title = Kit.Add<Title>("Title", canvas.transform);
        title.mainMenuGroup = Kit.Group("MainCanvas", canvas.transform, false);
        // The main menu group is made non-interactable as soon as it is created.
        title.mainMenuGroup.interactable = false;
        title.hateFootballGroup = Kit.Group("HateFootballCanvas", canvas.transform, false);
        title.DeathballTitle = Kit.Group("DeathballTitle", canvas.transform, false);
        // The next two lines reach the background at index 0 of skinnedObjects; its Deathball
        // colour is red.
        title.skinnedObjects.Add(Kit.Add<SimpleSkinObject>("Background", canvas.transform));
        title.skinnedObjects[0].ourImage = Kit.Add<Image>("BackgroundImage", title.skinnedObjects[0].transform);
        title.skinnedObjects[0].DeathBallColour = Color.red;
        title.NormalParticles.Add(Kit.Add<ParticlePlayground.PlaygroundParticlesC>("NormalParticles", canvas.transform));
        title.DeathballParticles.Add(Kit.Add<ParticlePlayground.PlaygroundParticlesC>("DeathballParticles", canvas.transform));

        // The music players: found by name, kept across scene loads with their manager.
        MusicManager music = Kit.Add<MusicManager>("MusicManager");
        music.ourAudio = Kit.Add<AudioSource>("MusicPlayer", music.transform);
        music.titleAltAudio = Kit.Add<AudioSource>("MusicPlayerTitleAlt", music.transform);
        music.preloadedAudio = Kit.Add<AudioSource>("PreloadedMusic", music.transform);
        music.ourTitle = title;
        music.globalLevel = 1;
        // Three names each for the two in-game track lists.
        music.inGameTrackNames.AddRange(new[] { "InGame1", "InGame2", "InGame3" });
        music.inGameDBTrackNames.AddRange(new[] { "DBTrack1", "DBTrack2", "DBTrack3" });
        title.musicPlayer = music.ourAudio.gameObject;

        MainMenu menu = Kit.Add<MainMenu>("MainMenu", canvas.transform);
        menu.title = title;
        menu.MainCanvas = title.mainMenuGroup;
        menu.QuitCanvas = Kit.Group("QuitCanvas", canvas.transform, false);
        menu.LoadingCanvas = Kit.Group("LoadingCanvas", canvas.transform, false);
        menu.OverwriteCanvas = Kit.Group("OverwriteCanvas", canvas.transform, false);
        CanvasGroup options = Kit.Group("OptionsCanvas", canvas.transform, false);
        Transform main = menu.MainCanvas.transform;
        // Continue and the mode buttons below pass a fixed string to LoadSceneAs and do not call
        // Build themselves.
        Button cont = Kit.Button("Continue", main, () => menu.LoadSceneAs("LeaguePlay"));
        menu.continueButton = cont.gameObject;
        Button newGame = Kit.Button("NewGame", main, menu.TestOverwrite);
        Kit.Column(menu.MainCanvas,
            cont,
            newGame,
            Kit.Button("QuickPlay", main, () => menu.LoadSceneAs("QuickPlay")),
            Kit.Button("DailyChallenge", main, () => menu.LoadSceneAs("DailyChallenge")),
            Kit.Button("Tutorial", main, () => menu.LoadSceneAs("Tutorial")),
            Kit.Button("Options", main, () => menu.OpenMenu(options)),
            Kit.Button("Quit", main, () => menu.OpenMenu(menu.QuitCanvas)));
        // After the column is laid out, the main menu's FirstSelectedButton is pointed at New Game
        // in place of Continue, the first button in the column.
        menu.MainCanvas.GetComponent<FirstSelectedButton>().FirstSelected = newGame.gameObject;
        Button hate = Kit.Button("IHateFootball", title.hateFootballGroup.transform, title.IHateFootball);
        hate.gameObject.AddComponent<IHateFootballButton>();
        Kit.Column(title.hateFootballGroup, hate);
        Kit.Column(menu.QuitCanvas, Kit.Button("QuitYes", menu.QuitCanvas.transform, menu.QuitYes), Kit.Button("QuitNo", menu.QuitCanvas.transform, menu.QuitNo));
        // Yes on the overwrite question goes to player setup; No calls OverwriteNo.
        Kit.Column(menu.OverwriteCanvas, Kit.Button("OverwriteYes", menu.OverwriteCanvas.transform, menu.LoadPlayerSetup), Kit.Button("OverwriteNo", menu.OverwriteCanvas.transform, menu.OverwriteNo));

        TutorialWarning warning = Kit.Add<TutorialWarning>("TutorialWarning", canvas.transform);
        warning.group = Kit.Group("TutorialWarningCanvas", warning.transform, false);
        Kit.Column(warning.group, Kit.Button("Accept", warning.group.transform, warning.AcceptWarning), Kit.Button("Decline", warning.group.transform, warning.DeclineWarning));
        menu.tutWarning = warning;

        // Options: resolution stepped by the pad, volumes, the control mapper.
        Transform opt = options.transform;
        GraphicsMenu gfx = Kit.Add<GraphicsMenu>("GraphicsMenu", opt);
        Button resolution = Kit.Button("Resolution", opt, null);
        ControllerLeftRightButton resPad = resolution.gameObject.AddComponent<ControllerLeftRightButton>();
        // The two child buttons step the resolution by -1 and +1. Clicking the parent toggles
        // capture, with ShouldCapture and changeCapturedHighlightColor set on its
        // ControllerLeftRightButton.
        resPad.left = Kit.Button("ResolutionLeft", resolution.transform, () => gfx.ResChange(-1));
        resPad.right = Kit.Button("ResolutionRight", resolution.transform, () => gfx.ResChange(1));
        resPad.ShouldCapture = true;
        resPad.changeCapturedHighlightColor = true;
        resolution.onClick.AddListener(resPad.ToggleCapture);
        gfx.fullscreenToggle = Kit.Add<Toggle>("Fullscreen", opt);
        // Fullscreen starts on.
        gfx.fullscreenToggle.isOn = true;
        SoundMenu sound = Kit.Add<SoundMenu>("SoundMenu", opt);
        sound.mainMenu = menu;
        sound.musicMgr = music;
        // Both volume sliders run from 0 to 1 and start at 1.
        sound.musicVolume = Kit.PadSlider("MusicVolume", opt, 0, 1, 1);
        sound.soundvolume = Kit.PadSlider("SoundVolume", opt, 0, 1, 1);
        InputMenu input = Kit.Add<InputMenu>("InputMenu", opt);
        input.cmap = Kit.Add<Rewired.UI.ControlMapper.ControlMapper>("ControlMapper", opt);
        // The Done button inside the control mapper calls Open(false), while the Controls button
        // calls Open(true).
        Kit.Button("MapperDone", input.cmap.transform, () => input.Open(false));
        Kit.Column(options, resolution, gfx.fullscreenToggle,
            Kit.Button("ApplyGraphics", opt, gfx.ApplyChanges),
            sound.musicVolume, sound.soundvolume,
            Kit.Button("ApplySound", opt, sound.ApplyChanges),
            Kit.Button("Controls", opt, () => input.Open(true)),
            Kit.Button("Back", opt, () => { menu.CloseMenu(options); menu.OpenMenuOnly(menu.MainCanvas); }));

        MenuAudioManager menuAudio = Kit.Add<MenuAudioManager>("MenuAudioManager", canvas.transform);
        menuAudio.group = menu.MainCanvas;
    }

    static void PlayerSetup()
    {
        GameObject cam = Camera();
        Kit.Events();
        GameObject canvas = Kit.Ui("Canvas");
        // The canvas gets its own FirstSelectedButton here, which the last line of this method
        // points at the team name field.
        canvas.AddComponent<FirstSelectedButton>();
        PlayerSetupManager setup = Kit.Add<PlayerSetupManager>("PlayerSetupManager");
        setup.canvas = canvas;

        PlayerNameInput names = Kit.Add<PlayerNameInput>("PlayerNameInput", canvas.transform);
        names.canvas = canvas;
        names.theInputField = Kit.Add<InputField>("TeamNameInput", canvas.transform);
        names.inputText = Kit.Add<Text>("TeamNameText", names.theInputField.transform);
        names.theInputField.textComponent = names.inputText;
        // Teams per league runs from 4 to 10 starting at 8, match length from 10 to 25 starting at
        // 15, and difficulty from 0 to 4 starting at 2.
        names.TeamsPerLeagueSlider = Kit.PadSlider("TeamsPerLeague", canvas.transform, 4, 10, 8, true);
        names.MatchLengthSlider = Kit.PadSlider("MatchLength", canvas.transform, 10, 25, 15);
        names.DifficultySlider = Kit.PadSlider("Difficulty", canvas.transform, 0, 4, 2);
        names.confirmGroup = Kit.Group("ConfirmCanvas", canvas.transform, true);
        // The confirm group is created with true, then made non-interactable and set not to block
        // raycasts.
        names.confirmGroup.interactable = false;
        names.confirmGroup.blocksRaycasts = false;
        names.confirmButton = Kit.Button("Confirm", names.confirmGroup.transform, names.ConfirmTeamName);
        Kit.Column(names.confirmGroup, names.confirmButton, Kit.Button("ChangeName", names.confirmGroup.transform, names.ChangeTeamName));
        names.ConfirmDetailsOpenClose = Kit.Add<EMOpenCloseMotion>("ConfirmDetails", names.confirmGroup.transform);

        // The team colour: a hue slider and a saturation/brightness box the pad steps once
        // captured by submit.
        names.colourPicker = Kit.Add<ColorPicker>("ColourPicker", canvas.transform);
        Slider hue = Kit.PadSlider("Hue", names.colourPicker.transform, 0, 1, 0);
        BoxSlider box = Kit.Add<BoxSlider>("ColourBox", names.colourPicker.transform);
        box.maxValue = 1;
        // The box starts at its top corner, with both axes at 1 and maxValue 1.
        box.value = box.valueY = 1;
        box.gameObject.AddComponent<ControllerBoxSliderSupport>().box = box;
        // Each listener reads the other control's current values, so moving either one rebuilds
        // the whole colour: hue h, the box's value as saturation and valueY as brightness. With
        // hue at 0 and the box at 1, 1, HSVToRGB gives pure red (1, 0, 0). The listeners are added
        // after the starting values are set, so no colour is set until one of the controls moves.
        hue.onValueChanged.AddListener(h => names.colourPicker.CurrentColor = Color.HSVToRGB(h, box.value, box.valueY));
        box.onValueChanged.AddListener((s, v) => names.colourPicker.CurrentColor = Color.HSVToRGB(hue.value, s, v));

        StarStrikerNameInput striker = Kit.Add<StarStrikerNameInput>("StarStrikerNameInput", canvas.transform);
        striker.theInputField = Kit.Add<InputField>("StarStrikerInput", canvas.transform);
        // The star striker field starts with the text STAR STRIKER.
        striker.theInputField.text = "STAR STRIKER";
        // One big-name text object is shared by the team name input and the striker input.
        names.starStrikerName = striker.bigName = Kit.Add<TMPro.TextMeshProUGUI>("StarStrikerName", canvas.transform);

        Button done = Kit.Button("Done", canvas.transform, names.BAM_enteredText);
        Kit.Column(null, names.theInputField, names.TeamsPerLeagueSlider, names.MatchLengthSlider, names.DifficultySlider, hue, box, striker.theInputField, done);
        canvas.GetComponent<FirstSelectedButton>().FirstSelected = names.theInputField.gameObject;
    }
}
