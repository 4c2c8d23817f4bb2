/*
 * Match clock that counts speedMultiplier game seconds per real second and shows them as MM:SS.
 * StartTimer and StopTimer gate the counting. At 30 minutes the clock moves the game state manager
 * from first to second half and stops, and at 60 it ends the match the same way. A helper
 * countdown fades in during the five minutes before each break.
 */
using TMPro;
using UnityEngine;
using HalfState = GameStateManager.HalfState;

public class TheTimer : MonoBehaviour {

    public Mother mother;

    private float timer = 0;
    public float minutes = 0;
    private float seconds = 0;
    public TextMeshProUGUI theText;

    private bool timerIsGoing;

    public GameStateManager gameStateMgr;

    public CanvasGroup TimeHelperGroup;
    public TextMeshProUGUI TimeHelperHT;
    public TextMeshProUGUI TimeHelperText;
    public float speedMultiplier = 10.0f;

	// Use this for initialization
	void Start () {
		if(mother.GetGameMode() == GameMode.Leagues)
        {
            // In Leagues the league timer speed is mapped inversely: 10 gives a multiplier of 25
            // and 25 gives 10.
            speedMultiplier = Maths.GetFloatAsBetween(mother.theLeagues.timerSpeed, 10.0f, 25f, 25.0f, 10.0f);
        }
	}
	
	// Update is called once per frame
	void Update () {

        //fuck OFF
        if (mother.IsTraining())
        {
            return;
        }

        if (timerIsGoing)
        {
            timer += Time.deltaTime * speedMultiplier;
        }

        minutes = Mathf.Floor(timer / 60);
        // e.g. timer 1835 gives 30 minutes and 35 seconds.
        seconds = Mathf.Floor(timer % 60);

        theText.text = minutes.ToString("00")+":"+seconds.ToString("00");

        CheckForGameStateChange();

        DoHelper();
	}

    private void DoHelper()
    {
        if (minutes >= 25 && minutes < 30)
        {
            TimeHelperGroup.alpha = Mathf.Lerp(TimeHelperGroup.alpha, 1f, 0.01f);

            // Counts down to the break: at 27:15, reverseMins 2 and reverseSecs 45 show 02:45. At
            // an exact minute such as 27:00, reverseSecs is 60, so the floor term carries a minute
            // and the display reads 03:00.
            float reverseMins = 29 - minutes;
            float reverseSecs = 60 - seconds;

            TimeHelperHT.text = "HALF-TIME IN";

            TimeHelperText.text = (reverseMins + Mathf.Floor(reverseSecs / 60)).ToString("00") + ":" + (reverseSecs % 60).ToString("00");
        }
        else if(minutes >= 55 && minutes < 60)
        {
            TimeHelperGroup.alpha = Mathf.Lerp(TimeHelperGroup.alpha, 1f, 0.01f);

            float reverseMins = 59 - minutes;
            float reverseSecs = 60 - seconds;

            TimeHelperHT.text = "HOME-TIME IN";

            TimeHelperText.text = (reverseMins + Mathf.Floor(reverseSecs / 60)).ToString("00") + ":" + (reverseSecs % 60).ToString("00");

        }
        else if (mother.gameStateMgr.currentGameState == GameState.HalfTime)
        {
            TimeHelperGroup.alpha = 0f;
        }
        else
        {
            TimeHelperGroup.alpha = 0f;
        }
    }

    private void CheckForGameStateChange()
    {
        // Each switch needs the matching current half as well, so later frames past the boundary
        // do not trigger it again.
        if (minutes >= 30 && gameStateMgr.halfState == HalfState.FirstHalf)
        {
            gameStateMgr.SetHalfState(HalfState.SecondHalf);
            StopTimer();
        }

        if (minutes >= 60 && gameStateMgr.halfState == HalfState.SecondHalf)
        {
            gameStateMgr.SetHalfState(HalfState.EndHalf);
            StopTimer();
        }
    }

    public void StartTimer()
    {
        timerIsGoing = true;
    }

    public void StopTimer()
    {
        timerIsGoing = false;
    }

    public void AddTime(float t)
    {
        // Subtracts, winding the clock back, and clamps at zero so the display never goes
        // negative.
        timer -= t;

        if(timer < 0)
        {
            timer = 0;
        }
    }

    public void EndMatch()
    {
        gameStateMgr.SetHalfState(HalfState.EndHalf);
        StopTimer();
    }
}
