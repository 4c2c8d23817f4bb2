using UnityEngine;
using TMPro;

/// <summary>
/// Periodically opens an offside zone. When its timer runs out, any non-goalie inside the sensor
/// who holds the ball gets a red card.
/// </summary>
public class OffsideManager : MonoBehaviour {

    public Mother mother;

    
    public tk2dBaseSprite theSprite;

    public tk2dBaseSprite edgeBarSprite;

    public bool isActive;

    public CanvasGroup UIgroup;

    float timer;
    float minutes;
    float seconds;
    float milliseconds;

    public TextMeshProUGUI timerText;

    public Sensor ourSensor;


    public float timeToNextOffside;
    public float speed = 8f;       // Oscillation speed
    public float magnitude = 0.2f;  // Oscillation magnitude
    public float startMagnitude = 0.5f;

    float nextOffsideMin = 60;
    float nextOffsideMax = 200;

    public void Start()
    {
        SetActive(false);

        // The first zone waits twice the minimum, 120 to 200 seconds. Later zones wait 60 to 200.
        timeToNextOffside = Random.Range(nextOffsideMin * 2, nextOffsideMax);
    }

    void Update()
    {

        // Training never runs offsides.
        if (mother.GetGameMode() == GameMode.Training)
            return;

        // Leaving gameplay closes an open zone, and the countdown is frozen until gameplay
        // resumes.
        if (mother.gameStateMgr.currentGameState != GameState.Gameplay){
            if (isActive)
                SetActive(false);

            return;
        }

        if (!isActive)
        {
            // The countdown only runs while no zone is open.
            timeToNextOffside -= 1 * Time.deltaTime;
        }

        if (timeToNextOffside <= 0 )
        {
            SetActive(true);
            timeToNextOffside = Random.Range(nextOffsideMin, nextOffsideMax);
        }

        // This check runs before ReduceTimer, so it fires on the frame after the timer crosses
        // zero.
        if (timer <= 0 && isActive)
            CheckForOffsides();




        if (isActive){
            Flash(); // flash the offside gubbins
            ReduceTimer(); // reduce the time until the manager is shut off
        }
        else {
            theSprite.color = new Color(1, 0, 0, 0f);
        }

        edgeBarSprite.color = theSprite.color;
    }
    
    void CheckForOffsides(){

        foreach (Team t in mother.teamManager.teams){
            // A copy, as a red card takes the man off the list.
            foreach (ObjectController o in t.players.ToArray()){

                    if (o.ourPlayerType != PlayerType.Goalie)
                    //check for any other players in the trigger (at the time of the event spawning)
                    if (ourSensor.ListContains(o.ourCollider))
                    {
                        //if this player is the one with the ball, then they get a red card automatically
                        if (mother.ball.ourOwner != null && mother.ball.ourOwner.ourCollider == o.ourCollider)
                        {
                            mother.gameStateMgr.DoRedCard(o);
                        }
                        //otherwise, this message is just so people know what's going on
                        o.aiControl.LogMessage("OFFSIDE!!!!!");
                    }
            }
        }

        SetActive(false);

    }

    void Flash(){
        // Calculate the current opacity using a sine wave
        float opacity = Mathf.Sin(Time.unscaledTime * speed) * magnitude + startMagnitude;

        // Update the sprite's color
        Color newColor = theSprite.color;
        newColor.a = opacity;
        theSprite.color = newColor;
    }

    void ReduceTimer(){
        timer -= Time.deltaTime;
        //set the text values of each box in the UI
        minutes = Mathf.Floor(timer / 60);
        // Example: a timer of 75.25 shows as 01:15:25.
        seconds = Mathf.Floor(timer % 60); ;
        float fraction = (timer * 100);
        milliseconds = Mathf.Floor(fraction % 100);

        timerText.text = minutes.ToString("00") + ":" + seconds.ToString("00") + "<size=-12>:" + milliseconds.ToString("00") + "</size>";
    }

    public void SetActive(bool on){

        // A random sign mirrors the zone to one side of the pitch. Every player is given the same
        // sign.
        int rando = Random.value > 0.5f ? -1 : 1;

        transform.localScale = new Vector3(rando, 1, 1);

        // Cleared on close so the next zone starts with an empty sensor list.
        if (on == false)
        { ourSensor.collidersInTrigger.Clear(); }
        // The zone only senses while open, so whoever is in it when it opens is listed again.
        ourSensor.GetComponent<Collider>().enabled = on;

        isActive = on;

        UIgroup.alpha = !on ? 0 : 1;

        // Re-rolled on close as well as on open; the integer Range gives 3 to 14 seconds.
        timer = Random.Range(3, 15);

        foreach (Team t in mother.teamManager.teams)
        {
            foreach (ObjectController o in t.players)
            {

                o.aiControl.offside = rando;

                o.aiControl.offsideTime = timer;      

                // Every player is notified both when a zone opens and when it closes.
                o.aiControl.NotifyEvent("OFFSIDE");
            }
        }

        if (on == false)
        {
            Color col = theSprite.color;
            col.a = 0;
            theSprite.color = col;
            AudioController.Stop("OffsideKlaxon");
        }
        else {
            AudioController.Play("OffsideKlaxon");
        }

           edgeBarSprite.color = theSprite.color;

    }

}
