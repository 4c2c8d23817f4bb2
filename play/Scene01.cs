/*
 * Builds the main game scene in code: camera effects, the managers, the pitch with walls and
 * zones, ball, teams with goals and player prefab, weather patches, stands, offside zone, match
 * UI, menus and training. HalfWidth, HalfLength and GoalMouth are shared by Pitch, Goal and the
 * offside sensor, so walls, zones, goal triggers and penalty spots line up. Kit.Add fills unset
 * public lists, which is why lists here can be appended to directly. Order matters where later
 * steps find earlier objects by name: MatchUi needs UIManager, and QuickPlay and the daily menu
 * need MatchUi's Canvas.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The pitch: x across, z along; the goals at each end of z.
    const float HalfWidth = 25, HalfLength = 40, GoalMouth = 7.5f;

    /// <summary>
    /// The game scene: Mother and the managers it names, the pitch, ball, goals and stands, the match
    /// UI, the player prefab, the mode menus and the tutorial.
    /// </summary>
    static void Scene01()
    {
        GameObject cam = Camera();
        cam.AddComponent<ProCamera2DCinematics>();
        cam.AddComponent<ProCamera2DShake>();
        cam.AddComponent<Colorful.Blend>();
        cam.AddComponent<Colorful.ContrastVignette>();
        cam.AddComponent<Colorful.HueSaturationValue>();
        cam.AddComponent<Colorful.BrightnessContrastGamma>();
        // These three effects are added switched off.
        cam.AddComponent<Colorful.LoFiPalette>().enabled = false;
        cam.AddComponent<Colorful.Pixelate>().enabled = false;
        cam.AddComponent<Colorful.AnalogTV>().enabled = false;
        cam.AddComponent<UnityStandardAssets.ImageEffects.Bloom>();
        // Gives the camera's follow component the camera's own transform as a target.
        cam.GetComponent<ProCamera2D>().AddCameraTarget(cam.transform);
        Kit.Events();

        // Each manager below exists once, so Kit.Script can resolve any field of its type to that
        // single instance.
        Mother mother = Kit.Add<Mother>("Mother");
        Kit.Add<GameDataManager>("GameDataManager");
        Kit.Add<InputManager>("InputManager");
        Kit.Add<GameStateManager>("GameStateManager");
        Kit.Add<UIManager>("UIManager");
        Kit.Add<PostProcessManager>("PostProcessManager");
        Kit.Add<LeagueGameplayManager>("LeagueGameplayManager");
        Kit.Add<XPManager>("XPManager");
        Kit.Add<TheLeagues>("TheLeagues");
        Kit.Add<TheTimer>("TheTimer");
        Kit.Add<SkillsManager>("SkillsManager");
        Kit.Add<SkinManager>("SkinManager");
        Kit.Add<BulletTimeManager>("BulletTimeManager");
        Kit.Add<ChainManager>("ChainManager");
        Kit.Add<PlayerNameGenerator>("PlayerNameGenerator");
        Kit.Add<TeamGenerator>("TeamGenerator");
        MusicManager music = Kit.Add<MusicManager>("MusicManager");
        music.globalLevel = 1;
        // Kit.Add has already replaced these null lists with empty ones, so AddRange works on a
        // fresh object.
        music.inGameTrackNames.AddRange(new[] { "InGame1", "InGame2", "InGame3" });
        music.inGameDBTrackNames.AddRange(new[] { "DBTrack1", "DBTrack2", "DBTrack3" });

        PitchManager pitch = Pitch();
        Ball ball = Kit.Add<Ball>("Ball");
        ball.gameObject.layer = LayerMask.NameToLayer("Ball");
        // Drag 0.5 slows a rolling ball; radius 0.5 makes it one unit across.
        ball.gameObject.AddComponent<Rigidbody>().drag = 0.5f;
        ball.gameObject.AddComponent<SphereCollider>().radius = 0.5f;

        TeamManager teams = Kit.Add<TeamManager>("TeamManager");
        // Two teams, matching the two goals below with team numbers 0 and 1.
        teams.teams.Add(new Team());
        teams.teams.Add(new Team());
        teams.skinTones.AddRange(new[] { new Color(1f, 0.87f, 0.75f), new Color(0.76f, 0.57f, 0.45f), new Color(0.45f, 0.3f, 0.2f) });
        teams.hairColours.AddRange(new[] { Color.black, new Color(0.9f, 0.75f, 0.3f), new Color(0.5f, 0.25f, 0.1f) });
        teams.playerPrefab = PlayerPrefab();
        // Pitch adds the south zone first, so team 0 defends the -z end with pitchZones[0] and
        // team 1 the +z end with pitchZones[1].
        teams.goals.Add(Goal(0, -1, pitch.pitchZones[0]));
        teams.goals.Add(Goal(1, 1, pitch.pitchZones[1]));
        teams.kickBar = Kit.Add<KickBar>("KickBar");
        teams.tackleBar = Kit.Add<KickBar>("TackleBar");
        foreach (KickBar bar in new[] { teams.kickBar, teams.tackleBar })
        {
            bar.gameObject.AddComponent<UITrackObject>();
        }

        WeatherManager weather = Kit.Add<WeatherManager>("WeatherManager");
        // Index 0 holds no patch; entries 1 to 3 are rain, snow and mud templates with falling
        // amounts, four entries as the weather cycler has four items.
        weather.weatherPatches.AddRange(new[] { null, Patch(SlowPatchType.Rain, 0.8f), Patch(SlowPatchType.Snow, 0.6f), Patch(SlowPatchType.Mud, 0.5f) });
        ExtraTimeIcon icon = Kit.Add<ExtraTimeIcon>("ExtraTimeIcon");
        icon.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        // The icon built in the scene is turned into a template with EngineLoop.Prefab before the
        // manager keeps it.
        Kit.Add<ExtraTimeManager>("ExtraTimeManager").iconPrefab = EngineLoop.Prefab(icon);
        Kit.Add<Stand>("Stand").spectatorPrefab = EngineLoop.Prefab(Kit.Add<Spectator>("Spectator"));
        // The offside zone covers one side of the pitch; its manager mirrors it to either side.
        OffsideManager offside = Kit.Add<OffsideManager>("OffsideManager");
        // Centred at x = HalfWidth / 2 = 12.5 and 25 wide, the zone spans x from 0 to 25 along the
        // pitch's full 80 length.
        offside.ourSensor = Sensor("OffsideZone", offside.transform, new Vector3(HalfWidth / 2, 0, 0), new Vector3(HalfWidth, 10, 2 * HalfLength));

        MatchUi(mother);
        QuickPlay();
        // Finds the Canvas made by MatchUi by name, so MatchUi must run before this line.
        Transform canvas = GameObject.Find("Canvas").transform;
        DailyPlayMenu daily = Kit.Add<DailyPlayMenu>("DailyPlayMenu", canvas);
        daily.theCanvasGroup = Kit.Group("DailyCanvas", canvas, false);
        // A one-item column makes the button the group's first selection and links it up and down
        // to itself.
        Kit.Column(daily.theCanvasGroup, Kit.Button("PlayDaily", daily.theCanvasGroup.transform, daily.PlayDailyChallenge));

        TrainingManager training = Kit.Add<TrainingManager>("TrainingManager");
        // Training reuses the teams' player template and both bars rather than building its own.
        training.playerPrefab = teams.playerPrefab;
        training.kickBar = teams.kickBar;
        training.tackleBar = teams.tackleBar;
        Training(training, canvas);
        LeagueFrontEnd();
    }

    /// <summary>
    /// The match UI: score, clock, kick-off countdown, goal text, scorecard, the controlled
    /// player's markers, the tackle ring and the pause menu.
    /// </summary>
    static void MatchUi(Mother mother)
    {
        // This is the Canvas that QuickPlay and Scene01 later find by name.
        Transform canvas = Kit.Ui("Canvas").transform;
        Kit.Add<TheScore>("TheScore", canvas);
        // UIManager must already exist; Scene01 adds it before calling here.
        UIManager ui = GameObject.Find("UIManager").GetComponent<UIManager>();
        ui.GoalScored = Kit.Add<EMOpenCloseMotion>("GOAL", canvas);
        ui.ScoreHolder = Kit.Add<EMOpenCloseMotion>("ScoreHolder", canvas);
        Kit.Add<CameraStateManager>("CameraStateManager").elements.Add(ui.GoalScored);
        KickOffUI kickOff = Kit.Add<KickOffUI>("KickOffUI", canvas);
        kickOff.scoreOC = ui.ScoreHolder;
        kickOff.theText = Kit.Add<TMPro.TextMeshProUGUI>("KickOffText", kickOff.transform);
        kickOff.theText.fontSize = 120;

        FinalScorecard card = Kit.Add<FinalScorecard>("FinalScorecard", canvas);
        card.ourCanvasGroup = Kit.Group("ScorecardCanvas", card.transform, false);
        // Six result sliders on each side of the scorecard.
        for (int i = 0; i < 6; i++)
        {
            card.leftSliders.Add(Kit.Add<ResultSlider>("Left" + i, card.ourCanvasGroup.transform));
            card.rightSliders.Add(Kit.Add<ResultSlider>("Right" + i, card.ourCanvasGroup.transform));
        }
        Kit.Column(card.ourCanvasGroup, Kit.Button("Continue", card.ourCanvasGroup.transform, card.EndThisMatch));

        Kit.Add<CurrentPlayerOffscreen>("CurrentPlayerOffscreen", canvas);
        Kit.Add<PlayerHighlight>("PlayerHighlight");
        Kit.Add<PassingData>("PassingData", canvas);
        // The tackle ring shrinks from the size SwitchOff gives it.
        Kit.Add<TackleGrabIdentifier>("TackleGrabIdentifier", canvas).transform.localScale = new Vector3(6, 6, 1);

        PauseManager pause = Kit.Add<PauseManager>("PauseManager");
        pause.pausedTextCanvasGroup = Kit.Group("PausedCanvas", canvas, false);
        // This group sits inside the hidden paused group and starts at alpha 0 on its own, holding
        // the return button.
        pause.returnButton = Kit.Add<CanvasGroup>("ReturnGroup", pause.pausedTextCanvasGroup.transform);
        pause.returnButton.alpha = 0;
        Kit.Column(pause.pausedTextCanvasGroup, Kit.Button("ReturnToTitle", pause.returnButton.transform, pause.ShowQuitSure));
        pause.quitSure = Kit.Group("QuitSureCanvas", canvas, false);
        // With two items, Yes and No link to each other both up and down.
        Kit.Column(pause.quitSure, Kit.Button("QuitSureYes", pause.quitSure.transform, pause.ReturnToTitle), Kit.Button("QuitSureNo", pause.quitSure.transform, pause.QuitSureNo));
    }

    /// <summary>
    /// The quick-play menu: its sliders stepped by the pad, its option cyclers stepped left and right.
    /// </summary>
    static void QuickPlay()
    {
        Transform canvas = GameObject.Find("Canvas").transform;
        QuickPlayMenu menu = Kit.Add<QuickPlayMenu>("QuickPlayMenu", canvas);
        menu.theCanvasGroup = Kit.Group("QuickPlayCanvas", menu.transform, false);
        Transform c = menu.theCanvasGroup.transform;
        // Match length runs from 10 to 25 and starts at 15.
        menu.MatchLength = Kit.PadSlider("MatchLength", c, 10, 25, 15);
        menu.Team1Skill = Kit.PadSlider("Team1Skill", c, 0, 1, 0.5f);
        menu.Team2Skill = Kit.PadSlider("Team2Skill", c, 0, 1, 0.5f);
        // 2 to 8 men: the pad's step, a tenth of the range (0.6), rounds to one man either way.
        menu.TeamSize = Kit.PadSlider("TeamSize", c, 2, 8, 5, true);
        menu.GameSpeed = Kit.PadSlider("GameSpeed", c, 0.85f, 1.4f, 1);
        menu.BallWeight = Kit.PadSlider("BallWeight", c, 0.1f, 1, 0.5f);
        menu.turfCycler = Cycler("Turf", c, 5);
        menu.weatherCycler = Cycler("Weather", c, 4);
        menu.VFXcycler = Cycler("Effects", c, 5);
        menu.BallType = Cycler("BallType", c, 3);
        menu.TODCycler = Cycler("TimeOfDay", c, 3);
        menu.TODcolours.AddRange(new[] { Color.white, new Color(1f, 0.8f, 0.6f), new Color(0.4f, 0.4f, 0.7f) });
        Button play = Kit.Button("PlayQuick", c, menu.GoQuickPlay);
        // Play comes first, so it is the group's first selection, and moving up from it wraps to
        // the last cycler.
        Kit.Column(menu.theCanvasGroup, play, menu.MatchLength, menu.Team1Skill, menu.Team2Skill, menu.TeamSize, menu.GameSpeed, menu.BallWeight,
            menu.turfCycler.GetComponent<Button>(), menu.weatherCycler.GetComponent<Button>(), menu.VFXcycler.GetComponent<Button>(), menu.BallType.GetComponent<Button>(), menu.TODCycler.GetComponent<Button>());
        // Parented to the canvas rather than the menu's group, so the menu group's alpha does not
        // carry down to the warning.
        menu.QPwarning = Kit.Group("QPwarning", canvas, false);
        Kit.Column(menu.QPwarning, Kit.Button("WarningOk", menu.QPwarning.transform, menu.WarningOk));
    }

    /// <summary>An option cycler on a button that LeftRightButton steps with left and right.</summary>
    static OptionCycler Cycler(string name, Transform parent, int items)
    {
        Button b = Kit.Button(name, parent, null);
        // Plain is needed because this cycler is added directly rather than through Kit.Add, and
        // itemsToCycle is appended to next.
        OptionCycler cycler = Kit.Plain(b.gameObject.AddComponent<OptionCycler>());
        for (int i = 0; i < items; i++)
        {
            cycler.itemsToCycle.Add(Kit.Ui(name + i, b.transform));
        }
        cycler.cover = Kit.Add<CanvasGroup>(name + "Cover", b.transform);
        LeftRightButton pad = b.gameObject.AddComponent<LeftRightButton>();
        // Left steps the cycler down and Right steps it up.
        pad.Left = Kit.Button(name + "Left", b.transform, cycler.CycleDown);
        pad.Right = Kit.Button(name + "Right", b.transform, cycler.CycleUp);
        return cycler;
    }

    static PitchManager Pitch()
    {
        PitchManager pitch = Kit.Add<PitchManager>("PitchManager");
        pitch.CentrePoint = Kit.Obj("CentrePoint", pitch.transform).transform;
        pitch.PlayersSpawn = Kit.Obj("PlayersSpawn", pitch.transform).transform;
        pitch.SentOffPlayersPos = Kit.Obj("SentOffPlayersPos", pitch.transform).transform;
        // Sent-off players stand 10 units beyond the touchline, at x = 35.
        pitch.SentOffPlayersPos.position = new Vector3(HalfWidth + 10, 0, 0);
        // Both values span the full distance: a width of 50 and a goal mouth of 15.
        pitch.PitchDiameter = 2 * HalfWidth;
        pitch.GoalWidth = 2 * GoalMouth;
        pitch.LineColours.AddRange(new[] { Color.white, Color.yellow, new Color(0.6f, 0.9f, 1f) });
        pitch.DeathBallLineColoursBlue.AddRange(new[] { Color.blue, new Color(0.3f, 0.5f, 1f) });
        pitch.DeathBallLineColoursGreen.AddRange(new[] { Color.green, new Color(0.4f, 1f, 0.4f) });
        pitch.DeathBallLineColoursRed.AddRange(new[] { Color.red, new Color(1f, 0.4f, 0.3f) });
        pitch.DeathBallLineColoursYellow.AddRange(new[] { Color.yellow, new Color(1f, 0.8f, 0.2f) });
        pitch.varianceColours.AddRange(new[] { Color.red, Color.blue, Color.green });
        pitch.LineSprites.Add(Kit.Add<tk2dSprite>("HalfwayLine", pitch.transform));
        pitch.PitchNumbers.Add(Kit.Add<TMPro.TextMeshPro>("PitchNumber", pitch.transform));

        // The walls round the pitch, open at each goal mouth.
        float side = HalfWidth - GoalMouth;
        // Side walls are 2 thick, with their inner face on x = ±25, and 84 long so they reach past
        // the end walls at z = ±41.
        Wall(pitch, new Vector3(-HalfWidth - 1, 0, 0), new Vector3(2, 10, 2 * HalfLength + 4));
        Wall(pitch, new Vector3(HalfWidth + 1, 0, 0), new Vector3(2, 10, 2 * HalfLength + 4));
        foreach (int end in new[] { -1, 1 })
        {
            // With side = 25 - 7.5 = 17.5, each end wall is centred at x = ±16.25 and covers x
            // from 7.5 to 25, leaving the mouth open.
            Wall(pitch, new Vector3(-GoalMouth - side / 2, 0, end * (HalfLength + 1)), new Vector3(side, 10, 2));
            Wall(pitch, new Vector3(GoalMouth + side / 2, 0, end * (HalfLength + 1)), new Vector3(side, 10, 2));
            // The back of each goal box, at z = ±46, is 17 wide to meet the box's side walls.
            Wall(pitch, new Vector3(0, 0, end * (HalfLength + 6)), new Vector3(2 * GoalMouth + 2, 10, 2));
            // The goal box's side walls at x = ±8.5 run from z = ±40 to ±46, making a box 15 wide
            // behind each mouth.
            Wall(pitch, new Vector3(-GoalMouth - 1, 0, end * (HalfLength + 3)), new Vector3(2, 10, 6));
            Wall(pitch, new Vector3(GoalMouth + 1, 0, end * (HalfLength + 3)), new Vector3(2, 10, 6));
        }

        // One zone for each half, with the penalty spot in front of its goal.
        foreach (int end in new[] { -1, 1 })
        {
            PitchZone zone = Kit.Add<PitchZone>(end < 0 ? "SouthZone" : "NorthZone", pitch.transform);
            // Each zone sensor covers its half: centred at z = ±20, 40 long and the full 50 wide.
            zone.ourSensor = Sensor("ZoneSensor", zone.transform, new Vector3(0, 0, end * HalfLength / 2), new Vector3(2 * HalfWidth, 20, HalfLength));
            zone.OurPenaltySpot = Kit.Obj("PenaltySpot", zone.transform).transform;
            // The penalty spot is 12 units in from the goal line, at z = ±28.
            zone.OurPenaltySpot.position = new Vector3(0, 0, end * (HalfLength - 12));
            pitch.pitchZones.Add(zone);
        }
        return pitch;
    }

    static void Wall(PitchManager pitch, Vector3 centre, Vector3 size)
    {
        BoxCollider wall = Kit.Add<BoxCollider>("Wall", pitch.transform);
        wall.transform.position = centre;
        wall.size = size;
        pitch.pitchWalls.Add(wall);
    }

    /// <summary>A trigger box whose Sensor keeps what is inside it.</summary>
    static Sensor Sensor(string name, Transform parent, Vector3 centre, Vector3 size)
    {
        Sensor sensor = Kit.Add<Sensor>(name, parent);
        sensor.transform.localPosition = centre;
        BoxCollider box = sensor.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        return sensor;
    }

    /// <summary>The goal that a team defends, at one end (-1 or 1) of the pitch.</summary>
    static Goal Goal(int team, int end, PitchZone zone)
    {
        Goal goal = Kit.Add<Goal>("Goal" + team);
        goal.ourTeam = team;
        // The goal trigger sits at z = ±43 inside the goal box, 15 wide and 4 deep, with the
        // Goal's Height as it stands on the new component.
        goal.transform.position = new Vector3(0, 0, end * (HalfLength + 3));
        BoxCollider box = goal.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(2 * GoalMouth, goal.Height, 4);
        goal.GoalieRestPos = Kit.Obj("GoalieRestPos", goal.transform).transform;
        // The goalie rests 3 units in front of its goal line, at z = ±37.
        goal.GoalieRestPos.position = new Vector3(0, 0, end * (HalfLength - 3));
        goal.ourPitchZone = zone;
        goal.ourTriggerInfluence = goal.gameObject.AddComponent<ProCamera2DTriggerInfluence>();
        return goal;
    }

    static SlowPatch Patch(SlowPatchType type, float amount)
    {
        SlowPatch patch = Kit.Add<SlowPatch>(type + "Patch");
        patch.ourType = type;
        patch.Amount = amount;
        patch.BallStopAmount = amount;
        patch.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        patch.GetComponent<SphereCollider>().radius = 3;
        // Returned as a template, so WeatherManager's list holds prefabs rather than live patches.
        return EngineLoop.Prefab(patch);
    }

    /// <summary>
    /// One player: the controller and its parts on the root (which collides on the Player layer),
    /// the ball finder and tackle sensor as child triggers, the body, the goalie's slider.
    /// </summary>
    static ObjectController PlayerPrefab()
    {
        ObjectController player = Kit.Add<ObjectController>("Player");
        GameObject root = player.gameObject;
        root.layer = LayerMask.NameToLayer("Player");
        root.AddComponent<Rigidbody>();
        CapsuleCollider body = root.AddComponent<CapsuleCollider>();
        body.radius = 0.7f;
        // AddComponent alone skips Kit's filling, so each part goes through Plain.
        // ObjectAnimationController has to be in this list because it is fetched below.
        foreach (System.Type part in new[] { typeof(SlowPatchManager), typeof(ObjectAI), typeof(ObjectAwareness), typeof(ObjectBallManager), typeof(ObjectTackleController), typeof(Health), typeof(Confusion), typeof(ObjectDash), typeof(ObjectDive), typeof(ObjectSprint), typeof(MouseLook), typeof(FieldOfView), typeof(ObjectAnimationController) })
        {
            Kit.Plain(root.AddComponent(part));
        }

        BallFinder finder = Kit.Add<BallFinder>("BallFinder", root.transform);
        CapsuleCollider reach = finder.gameObject.AddComponent<CapsuleCollider>();
        reach.isTrigger = true;
        // The ball finder reaches 1.5 units, more than twice the body's 0.7 radius.
        reach.radius = 1.5f;
        finder.ourCollider = reach;
        Sensor tackle = Kit.Add<Sensor>("TackleSensor", root.transform);
        tackle.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        tackle.GetComponent<SphereCollider>().radius = 1.5f;

        BodyHolder holder = Kit.Add<BodyHolder>("Body", root.transform);
        ObjectBodyManager look = Kit.Add<ObjectBodyManager>("BodyLook", holder.transform);
        look.ourAnim = look.gameObject.AddComponent<SkeletonAnimation>();
        look.ourRenderer = look.gameObject.AddComponent<MeshRenderer>();
        // The eight facings run clockwise from Up.
        look.ourDirs.AddRange(new[] { ObjectDir.Up, ObjectDir.UpRight, ObjectDir.Right, ObjectDir.DownRight, ObjectDir.Down, ObjectDir.DownLeft, ObjectDir.Left, ObjectDir.UpLeft });
        holder.allAnims.Add(look.ourAnim);
        holder.allBodyManagers.Add(look);
        ObjectAnimationController anim = root.GetComponent<ObjectAnimationController>();
        // The body is registered with the holder and with the animation controller, and the
        // controller also gets the holder's transform.
        anim.bodyManagers.Add(look);
        anim.BodyHolder = holder.transform;

        Kit.Add<GoalieSlider>("GoalieSlider", root.transform);
        root.GetComponent<MouseLook>().nubbin = Kit.Obj("Nubbin", root.transform).transform;
        // The returned template is shared by TeamManager and TrainingManager.
        return EngineLoop.Prefab(player);
    }
}
