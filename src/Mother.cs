/*
 * Acts as a shared hub that other components reach through its public references to managers,
 * camera pieces, the ball and the health overlay. Awake picks the game mode from saved data, Start
 * plays the camera's enter transition, and each frame the health overlay eases back toward zero.
 * The camera helpers keep a single previous target so that a temporary target swap can be undone.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class Mother : MonoBehaviour {

    /// <summary>
    /// Awake overwrites this. It stays Training only when a saved mode string matches none of the
    /// four cases, because a missing save means league play.
    /// </summary>
    GameMode gameMode = GameMode.Training;

    public GameDataManager gameDataManager;
    public InputManager inputManager;
    public GameStateManager gameStateMgr;
    public TeamManager teamManager;
    public UIManager uiManager;
    public PitchManager pitchManager;
    public PostProcessManager postProcessMgr;
    public LeagueGameplayManager leagueGameplayManager;
    public QuickPlayMenu qpMenu;
    public XPManager XPmgr;
    public TheLeagues theLeagues;
    public CameraStateManager camStateMgr;
    public WeatherManager weatherManager;
    public TheTimer theTimer;
    public PauseManager pauseManager;
    public TrainingManager trainingManager;
    public SkillsManager skillsManager;
    public SkinManager skinMgr;
    public ProCamera2DCinematics cinematics;
    public ProCamera2D proCam;
    public ProCamera2DShake camShake;
    public ProCamera2DTransitionsFX transitions;
    public Ball ball;
    public BulletTimeManager bulletTimeManager;
    public PlayerHighlight playerHighlight;
    public PassingData passingDataUI;
    public TackleGrabIdentifier tackleGrabIdentifier;
    public Colorful.Blend healthOverlay;

    /// <summary>
    /// Holds one target only, so a second SetNewCameraTarget overwrites it with the target set by
    /// the first.
    /// </summary>
    Transform prevCamTarget;
	

	void Awake(){
		string theMode = "LeaguePlay";
		// Reads the NextGameMode tag from SaveData.txt. When that tag is absent, the "LeaguePlay"
		// default above is used.
		if (ES2.Exists("SaveData.txt?tag=NextGameMode")) {
			theMode = ES2.Load<string>("SaveData.txt?tag=NextGameMode");
		}

		switch(theMode){
		case "QuickPlay":
			gameMode = GameMode.QuickPlay;
			break;

		case "Tutorial":
			gameMode = GameMode.Training;
			break;

		case "LeaguePlay":
			gameMode = GameMode.LeaguePlay;
			break;

		case "DailyChallenge":
			gameMode = GameMode.DailyChallenge;
			break;
		}
	}

	// Use this for initialization
	void Start () {
        transitions.TransitionEnter();
            
    }
	
	// Update is called once per frame
	void Update () {

        // Moves 1% of the way to zero each frame rather than each second, so 1 becomes 0.99, then
        // 0.9801, and so on.
        healthOverlay.Amount = Mathf.Lerp(healthOverlay.Amount, 0, 0.01f);
    }

    public bool IsTraining(){
        return gameMode == GameMode.Training ? true : false;
    }

	public GameMode GetGameMode(){
		return gameMode;
	}

	public void ShakeCam(int preset){
		camShake.Shake (preset);
	}

	public void ShakeStop(){
		camShake.StopShaking ();
	}

	/// <summary>
	/// Stopping and clearing first means the cinematic plays this one target only, not targets
	/// queued by earlier calls.
	/// </summary>
	public void DoCinematicFocus(Transform Target, float EaseInDur, float holdDur, float zoom){
		cinematics.Stop ();
		cinematics.CinematicTargets.Clear ();
		cinematics.AddCinematicTarget (Target, EaseInDur, holdDur, zoom, EaseType.EaseOut, string.Empty, string.Empty, 0);
		cinematics.Play ();
	}

	public void EndCinematicFocus(){
		cinematics.Stop ();
	}

	public void SetNewCameraTarget(Transform newTarget){
		// Needs at least one camera target to exist, because the first entry is read before the
		// list is cleared.
		prevCamTarget = proCam.CameraTargets [0].TargetTransform;
		proCam.CameraTargets.Clear ();
		proCam.AddCameraTarget (newTarget, 1, 1, -1, new Vector2 ());
	}

	public void ReturnToPrevCamTarget(){
		// Does nothing until SetNewCameraTarget has saved a target. The saved target is not
		// cleared afterwards, so calling this again re-adds the same transform.
		if (prevCamTarget == null)
			return;

		proCam.CameraTargets.Clear ();
		proCam.AddCameraTarget (prevCamTarget, 1, 1, -1, new Vector2 ()); 
	}
}
