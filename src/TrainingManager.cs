/*
 * Runs a scripted football tutorial. GoTraining prepares the arena and spawns the player, then a
 * chain of coroutines teaches moving, sprinting, getting the ball, kicking, aftertouch, passing,
 * tackling and dashing, and finally saves a completion flag and loads the title screen. Each
 * lesson coroutine ends by assigning the next TrainingPhase, and Update's call to HandlePhases
 * starts the matching coroutine on the next frame. Popups come from DoText, which freezes game
 * time, and Update lets Kick or Tackle close them after one real second. Because WaitForSeconds
 * counts scaled time, each lesson's timed waits stall until the popup is gone. Update also hands
 * input, camera and physics to whichever of the player or teammate holds the ball.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Lesson order. Start has no coroutine of its own because GoTraining launches StartTraining
/// directly. HandlePhases maps each other value to a coroutine it starts by its string name, so
/// renaming one of those methods stops its lesson from starting.
/// </summary>
public enum TrainingPhase
{
	Start,
	GetBall,
	BigKick,
	Passing,
	Tackling,
	Dashing,
    AOB
}

public class TrainingManager : MonoBehaviour
{
    /// <summary>
    /// Gates Update entirely and stays false until GoTraining runs, so the manager does nothing in
    /// a scene until training is begun.
    /// </summary>
    private bool inTraining;
    public Mother mother;
    public KickBar kickBar;
    public KickBar tackleBar;
    public ObjectController playerPrefab;
    public ObjectController thePlayer;
    public ObjectController teammate;
    public ObjectController enemyMan;
	/// <summary>
	/// Deactivated by GoTraining, while objectToActivate is switched on in the same call.
	/// </summary>
	public List<GameObject> objectsToRemove;
	public List<GameObject> objectToActivate;
    public Color jerseyCol1;
	public Color skinCol1;
	public Color hairCol1;
    public TextMessage textMessage;
    public Transform parentCanvas;
	public Color StandardPopupColour;
    public Color bigRingColour;
    public List<tk2dBaseSprite> pitchLines;

    /// <summary>
    /// prevPhase is copied from phase at the end of every Update. HandlePhases therefore sees a
    /// difference for exactly one frame after a coroutine assigns a new phase, so each lesson
    /// coroutine is started once.
    /// </summary>
    private TrainingPhase phase;
	private TrainingPhase prevPhase;
    public FadeManager fadeManager;

	//FactList
	public EMOpenCloseMotion factListOpenClose;
	public TextMeshProUGUI factListText;
	public List<EMOpenCloseMotion> factoidList;
	/// <summary>
	/// Index of the next factoid to open. The lessons call ShowNextFactoid nine times in all, so
	/// factoidList needs at least nine entries (indices 0 to 8).
	/// </summary>
	private int factoidNumber = 0;

	/// <summary>
	/// TextUp marks a popup on screen. TextCanBeClosed becomes true once closeWait has gathered one
	/// second of unscaled time, and DoText resets both.
	/// </summary>
	public bool TextUp;
	public bool TextCanBeClosed;
	public float closeWait;
	private bool fadeToggle;
    /// <summary>
    /// Multiplier for most lesson waits; at 1 they run at their written length. Some waits are
    /// written without it and are unaffected.
    /// </summary>
    private float quickness = 1f;
	private bool usedAftertouch;
	/// <summary>
	/// Counts changes of possession between the player and the teammate, which the Passing loop
	/// treats as passes received.
	/// </summary>
	private int passesReceived = 0;
	private ObjectController currentBallOwner;
	private ObjectController prevBallOwner;
	private int tackles = 0;
	private int dashes = 0;

    /// <summary>
    /// Shows a popup and stops game time. Any kick being charged is ended first so the charge does
    /// not carry across the pause. With timeScale at 0, every WaitForSeconds in the lesson
    /// coroutines halts, so code after a DoText and a wait only runs once the popup has been
    /// closed, while loops yielding null still run each frame. Resetting closeWait restarts the
    /// one-second lockout even when one popup replaces another.
    /// </summary>
    private void DoText(string s)
	{
		if(thePlayer != null && thePlayer.ballManager.kicking)
		{
            thePlayer.ballManager.EndKicking();
		}

        textMessage.DoText(s, StandardPopupColour);	
		Time.timeScale = 0f;
		TextUp = true;
		TextCanBeClosed = false;
		closeWait = 0f;
	}

	/// <summary>
	/// Opens the next factoid and closes the one two places back, but only when factoidNumber minus
	/// 2 is above zero. On the third call (factoidNumber 2) nothing closes. On the fourth call
	/// factoidNumber is 3, so index 1 closes and index 3 opens. Index 0 is never closed here.
	/// </summary>
	private void ShowNextFactoid()
	{
		if(factoidNumber -2 > 0)
		{
			RemoveFactoid(factoidNumber -2);
		}

		factoidList[factoidNumber].Open(false);
		factoidNumber ++;
	}

	private void RemoveFactoid(int number)
	{
		factoidList[number].Close(false);
	}

	/// <summary>
	/// Closes the popup only when both flags allow it. Update calls this on every Kick or Tackle
	/// press, so presses during the lockout or with no popup showing are ignored. Game time resumes
	/// at once, but TextUp stays true for one more second through RemoveTextUp.
	/// </summary>
	public void CloseText()
	{
		if(!TextCanBeClosed)
		{
			return;
		}

		if(!TextUp)
		{
			return;
		}

		textMessage.Close();
		Time.timeScale = 1f;
		TextCanBeClosed = false;
		closeWait = 0f;
		StartCoroutine("RemoveTextUp");
	}

	/// <summary>
	/// Clears TextUp one scaled second after a close. The wait runs on game time, so if another
	/// popup freezes time first, the rest of the wait only continues after that popup closes.
	/// </summary>
	private IEnumerator RemoveTextUp()
	{
		yield return new WaitForSeconds(1f);
		TextUp = false;	
	}

    private void Update()
    {
        if (!inTraining)
        {
            return;
        }

		// Counts only while the popup has time stopped, not in the second after it closes, so a
		// press then (in slow motion that second is longer than one real second) closes nothing.
		if(TextUp && Time.timeScale == 0f)
		{
			if(closeWait < 1f)
			{
			  closeWait += 1f * Time.unscaledDeltaTime;	
			}
			else
			{
				TextCanBeClosed = true;
				textMessage.ShowButton();
			}
		}

		// Control follows the ball. While the teammate holds it, input, camera and a non-kinematic
		// body move to the teammate, and the player is made kinematic and idle. Otherwise control
		// returns to the player. This runs every frame, so it reapplies these settings
		// continuously.
		if(teammate != null && teammate.ballManager.ourBall != null)
		{
			mother.teamManager.currentControlledPlayer = teammate;
			teammate.UnderInputControl = true;
			thePlayer.UnderInputControl = false;
			thePlayer.ourRigidbody.isKinematic = true;
			teammate.ourRigidbody.isKinematic = false;
			mother.SetNewCameraTarget(teammate.ourTransform);
			thePlayer.SetObjectState(ObjectState.Idle);
		}
		else
		{
			mother.SetNewCameraTarget(thePlayer.ourTransform);
			mother.teamManager.currentControlledPlayer = thePlayer;
			thePlayer.UnderInputControl = true;

			if(teammate != null)
			{
				teammate.UnderInputControl = false;
				teammate.ourRigidbody.isKinematic = true;
				thePlayer.ourRigidbody.isKinematic = false;
				teammate.SetObjectState(ObjectState.Idle);
			}
		}

		// Must come after the control block, which re-enables the player's input every frame.
		// Clearing MoveVector stops any movement left over from before input was taken away during
		// the fade.
		if(fadeManager.inFade)
		{
			thePlayer.UnderInputControl = false;
			thePlayer.MoveVector = Vector2.zero;
		}

		// Dashing is switched off every frame outside the Dashing phase, so only the Dashing
		// coroutine can enable it, by setting canDash itself.
		if(phase != TrainingPhase.Dashing)
		{
			thePlayer.objectDash.canDash = false;

			if(teammate != null)
			{
				teammate.objectDash.canDash = false;
			}
		}

		// Kicking stays locked on every frame of the GetBall phase. GetBall unlocks it only after
		// moving to BigKick, when this line no longer applies.
		if(phase == TrainingPhase.GetBall)
		{
			thePlayer.ballManager.kickingLocked = true;
		}

		if(mother.inputManager.thisRewiredPlayer.GetButtonDown("Kick") || mother.inputManager.thisRewiredPlayer.GetButtonDown("Tackle"))
		{
			CloseText();
		}

		// HandlePhases must run before prevPhase is updated, or a phase change would never be
		// seen.
		HandlePhases();
		prevPhase = phase;
    }
	
	/// <summary>
	/// Entry point; Update does nothing before this is called. It switches the scene into training
	/// mode, spawns the player at the origin with tackling locked and goalie behaviour off,
	/// disables team AI and starts the opening lesson. The phase is set to Start, which equals
	/// prevPhase's default, so HandlePhases starts nothing until a lesson assigns a later phase.
	/// </summary>
	public void GoTraining()
	{
		inTraining = true;
		mother.ball.SetBallType(0);
		foreach(GameObject g in objectsToRemove)
		{
			g.SetActive(false);
		}
		foreach(GameObject g in objectToActivate)
		{
			g.SetActive(true);
		}
            mother.pitchManager.SetPitchValue(5);
		foreach(tk2dBaseSprite s in pitchLines)
        {
            s.color = bigRingColour;
        }

		thePlayer = Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);

        thePlayer.Setup(mother, kickBar, tackleBar, 0, Color.red, PlayerType.Striker, mother.teamManager, mother.teamManager.skinTones[0], mother.teamManager.hairColours[0]);
		thePlayer.tackleController.tacklingLocked = true;
		thePlayer.GetComponentInChildren<GoalieSlider>().NotAGoalie();

		mother.SetNewCameraTarget(thePlayer.ourTransform);
		mother.teamManager.aiActive = false;
			FindObjectOfType<MusicManager>().PlayTrack("training");
		phase = TrainingPhase.Start;
        StartCoroutine("StartTraining");
    }

    /// <summary>
    /// After four seconds this gives the player input and enters Gameplay. It then waits for any
    /// movement, opens the fact list and waits for Sprint to be held. Only after that does the
    /// ball's rigidbody become non-kinematic, and the phase moves to GetBall.
    /// </summary>
    private IEnumerator StartTraining()
    { 
        yield return new WaitForSeconds(4f * quickness);
		thePlayer.UnderInputControl = true;
		mother.gameStateMgr.currentGameState = GameState.Gameplay;

			DoText
			(
"<u>WELCOME TO THE TRAINING:</u>\n" +
"Can you feel it? The wind in your hair, the rush of blood to your groin? You're a KICKMAN now. " +
"Above the law, beyond the grasp of the clamouring masses." +
"You don't owe the world a Goddamned thing, you're here for one reason and one reason only: to kick a ball about and pretend like it's an important job." +
"\nUse [LeftStick] or [DirectionKeys] to move your Kickman around the Football Arena.");

		// Yields null, so it polls every frame even while a popup has time frozen.
		while(thePlayer.MoveVector.magnitude == 0)
		{
			yield return null;
		}
		factListOpenClose.Open(false);
		yield return new WaitForSeconds(2f * quickness);
		ShowNextFactoid();
		yield return new WaitForSeconds(4f * quickness);

			DoText
			(
			"<u>WOW, TOP RUNNING</u>\n"+
			"Running is great. It makes you feel important and helps get you around the Football Arena so you can do the goals.\n" +
			"Let's do that again, but this time try SPRINTING by holding " + InputManager.I.GetFriendlyInputString("Sprint"));
		yield return new WaitForSeconds(0.5f * quickness);
		factListText.text += "\n[R2] - Hold to SPRINT";
		// The axis must read exactly 1, so a partly pressed analogue trigger does not count.
		while(mother.inputManager.thisRewiredPlayer.GetAxis("Sprint") != 1f)
		{
			yield return null;
		}
	
            mother.ball.ourRigidbody.isKinematic = false;
		yield return new WaitForSeconds(3f * quickness);

			DoText
			(
"<u>THE BALL:</u>\n"+
"The most important part of football is without-a-doubt the ball. Without it, football is just loads of men running around an arena looking silly, but you throw a ball in there and WOW suddenly they're GODS.\n" +
"A 'foot ball' has been added at the centre of the arena - go and get it");
		phase = TrainingPhase.GetBall;
    }

	private void HandlePhases()
	{
		if(phase == prevPhase)
		{
			return;
		}
		if(phase == TrainingPhase.GetBall)
		{
			StartCoroutine("GetBall");
		}
		if(phase == TrainingPhase.BigKick)
		{
			StartCoroutine("BigKick");
		}
		if(phase == TrainingPhase.Passing)
		{
			StartCoroutine("Passing");
		}
		if(phase == TrainingPhase.Tackling)
		{
			StartCoroutine("Tackling");
		}
		if(phase == TrainingPhase.Dashing)
		{
			StartCoroutine("Dashing");
		}
		if(phase == TrainingPhase.AOB)
		{
			StartCoroutine("AOB");
		}
	}

	/// <summary>
	/// Waits for the player to take the ball and keeps kicking locked through the dribbling popups.
	/// It then moves to BigKick, unlocks kicking and adds the kick control to the fact list.
	/// </summary>
	private IEnumerator GetBall()
	{
		while(thePlayer.ballManager.ourBall == null)
		{
			yield return null;
		}
		thePlayer.ballManager.kickingLocked = true;
		yield return new WaitForSeconds(1f * quickness);

			DoText
			(
"<u>BALL SKILLS:</u>\n" +
"Excellent work; having the 'foot ball' is one of the core components to doing a goal, so you're well on your way to being the finest Kickman the country has ever seen." +
"\nFirst though, we need to learn what to do. Start with some light dribbling- it's exactly the same as Running Around, except slower because you have the ball to contend with now." +
"GIVE IT A TRY, whether you want to or not. Don't do any kicking yet, we'll deal with that in a bit.");
		yield return new WaitForSeconds(5f * quickness);
		ShowNextFactoid();
		yield return new WaitForSeconds(5f * quickness);

			DoText
			(
"<u>BALL SKILLS:</u>\n"+
"That's it! Good 'dribbling'. Dribbling is a key part of Football- arguably the most-important part, so you're doing really really super well.");
		yield return new WaitForSeconds(3f * quickness);

			DoText
			(
"<u>KICKING:</u>\n" +
"Sounds a little scary, doesn't it? Well it is; doing a Big Kick is the most-important part of Football, and it's a skill you'll need to learn through-and-through if you want to do any Goals and win the big game.\n" +
"To KICK the ball, hold down " + (InputManager.I.usingMouseControls ? "LeftMouse" : InputManager.I.GetFriendlyInputString("Kick")) + ". This charges your kick - the longer you hold it the more welly your player will give it when you let go, but it'll be less accurate.\n" +
"Have a little go at doing some Big Kicks now!" + (InputManager.I.usingMouseControls ? " Move the mouse LEFT and RIGHT to aim!" : string.Empty));
		yield return new WaitForSeconds(0.5f * quickness);

		phase = TrainingPhase.BigKick;
		thePlayer.ballManager.kickingLocked = false;
		factListText.text += "\n" + (InputManager.I.usingMouseControls ? "LeftMouse" : InputManager.I.GetFriendlyInputString("Kick")) + " - Hold and Release for a BIG KICK";
	}

	/// <summary>
	/// First waits for the ball to leave the player, which is taken as a kick, then asks for
	/// aftertouch. usedAftertouch latches once the ball is seen in aftertouch, and the next loop
	/// waits until that aftertouch ends. If the player no longer holds the ball, a popup asks them
	/// to fetch it. The phase changes to Passing only once they have it, so Passing starts with the
	/// player in possession.
	/// </summary>
	private IEnumerator BigKick()
	{
		mother.ball.ourRigidbody.isKinematic = false;
		
		while(thePlayer.ballManager.ourBall != null)
		{
			yield return null;
		}
		yield return new WaitForSeconds(10f * quickness);
		ShowNextFactoid();
		yield return new WaitForSeconds(5f * quickness);

			DoText
			(
"<u>KICKING:</u>\n" +
"That's it! That's it! WHAT A RUSH. Big Kicks really are KEY to doing a goal, so make sure you get the hang of some Big Kicks." +
"\nWhile I realise Big Kicks are amazing enough as-is, you should know that it's possible to CURVE the ball using aftertouch." +
"\nTo use AFTERTOUCH, " + (InputManager.I.usingMouseControls ? "hold [KICK] again and use [Direction Keys]" : "[RightStick]") + " to influence where the ball goes after you've kicked it." +
"\nTry doing a BIG KICK to CURVE the ball left or right.");

        thePlayer.ballManager.kickingLocked = false;
		yield return new WaitForSeconds(1f * quickness);

		factListText.text += "\n" + (InputManager.I.usingMouseControls ? "[Direction Keys]" : "[RightStick]") + " - Curve the ball";

		while(!usedAftertouch)
		{
			if(mother.ball.isInAftertouch)
			{
				usedAftertouch = true;
			}
			yield return null;
		}

		while(mother.ball.isInAftertouch)
		{
			yield return null;
		}
		yield return new WaitForSeconds(5f * quickness);

			DoText
			(
"<u>KICKING:</u>\n" +
"Next up we should do some PASSING which is kind of like doing a Big Kick but it's smaller and more accurate and HOPEFULLY ends with the ball being with one of your teammates\n");
		yield return new WaitForSeconds(0.5f);

		if(thePlayer.ballManager.ourBall == null)
		{
				DoText
				(
			"<u>PASSING:</u>\n" +
			"You'll need the ball first. GO AND GET THE BALL");
		}
		yield return new WaitForSeconds(0.5f * quickness);
		while(thePlayer.ballManager.ourBall == null)
		{
			yield return null;
		}

		phase = TrainingPhase.Passing;
	}

	private IEnumerator Passing()
	{
		// The fade brackets the teleport so the move happens while the screen is faded, and Update
		// blocks player input while inFade is set.
		fadeManager.StartFade(10f);
		yield return new WaitForSeconds(0.5f);
        thePlayer.ourTransform.position = mother.pitchManager.CentrePoint.position;
        thePlayer.ballManager.kickingLocked = false;
        yield return new WaitForSeconds(1.5f);
        fadeManager.EndFade(10f);
		yield return new WaitForSeconds(1f);

			DoText
			(
"<u>PASSING:</u>\n" +
"To PASS the ball, you'll need to be in range of a team mate. A line is drawn between you and your target - this is determined by the direction you're running." +
"\nIf there's no one to pass to in the direction you're running, you can instead do a Quick Pass to anyone nearby, even if they're behind you!" +
"\nTO PASS THE BALL, just tap " + (InputManager.I.usingMouseControls ? "LeftMouse" : InputManager.I.GetFriendlyInputString("Kick")) + " when the Passing Line is visible.");
		yield return new WaitForSeconds(0.5f * quickness);
		// Spawned 10 units along x and 2 along z from the player, with coach AI off and tackling
		// locked.
		teammate = Instantiate(playerPrefab, thePlayer.transform.position + new Vector3(10f,0f,2f), Quaternion.identity);
            teammate.Setup(mother, kickBar, tackleBar, 0, Color.red, PlayerType.Striker, mother.teamManager, mother.teamManager.skinTones[0], mother.teamManager.hairColours[0]);
		teammate.aiControl.UseCoach = false;
		teammate.tackleController.tacklingLocked = true;
		teammate.GetComponentInChildren<GoalieSlider>().NotAGoalie();
        yield return new WaitForSeconds(2f * quickness);

			DoText
			(
"<u>PASSING:</u>\n" +
"Okay so let's increase your PASSING skill: keep doing passes, back and forth.\n" +
"Don't forget to pretend like it's fun!");
		yield return new WaitForSeconds(0.5f * quickness);
		factListText.text += "\n" + InputManager.I.GetFriendlyInputString("Kick") + " - Tap to Pass";

		// currentBallOwner keeps its last value while the ball is loose, so a pass in flight adds
		// nothing and the count only rises when the other man takes the ball. Example: the player
		// passes and the teammate receives (1), then the teammate passes back and the player
		// receives (2). The factoid opens on that second change, and the seventh change ends the
		// lesson.
		prevBallOwner = thePlayer;

		while(passesReceived < 7)
		{
			if(thePlayer.ballManager.ourBall != null)
			{
				currentBallOwner = thePlayer;
			}
			if(teammate.ballManager.ourBall != null)
			{
				currentBallOwner = teammate;
			}

			if(currentBallOwner != prevBallOwner)
			{
				if(passesReceived == 1)
				{
					ShowNextFactoid();
				}
				passesReceived ++;
			}

			prevBallOwner = currentBallOwner;
			yield return null;
		}

			DoText
			(
"<u>PASSING:</u>\n" +
"That's it! That's passing!\n" +
"Passing really is one of the key important parts of Football, so make sure you do it lots." +
"\nNOTE how you always control the player with the ball? That's important, that's one of the most important bits, so do your best to remember that.");
		yield return new WaitForSeconds(3f * quickness);

		teammate.ballManager.DisownBall();
		teammate.gameObject.SetActive(false);

			phase = TrainingPhase.Tackling;
	}

	/// <summary>
	/// Shows two rule popups, then behind a fade returns the player to the centre and spawns a blue
	/// enemy at the same offset used for the teammate. The player drops the ball and it is placed
	/// on the enemy. Tackling then unlocks and the lesson waits for the player to win the ball.
	/// </summary>
	private IEnumerator Tackling()
	{
			DoText
			(
"<u>TACKLING:</u>\n" +
"One of the most-important parts of football is that there's an Enemy Team, and sometimes they have possession of the ball and ideally the idea is that YOU want possession of the ball." +
"\nThe main way to snag the ball from an enemy man is to do a TACKLING." +
"\nHold down " + (InputManager.I.usingMouseControls ? "RightMouse" : InputManager.I.GetFriendlyInputString("Tackle")) + " to charge, point yourself in the right direction with " + (InputManager.I.usingMouseControls ? " the mouse" : "the Left Stick") + ", and release to perform THE TACKLE" +
(InputManager.I.usingMouseControls ? "\nRemember: you just move the mouse LEFT and RIGHT to aim around in a circle!" : string.Empty));
		yield return new WaitForSeconds(0.5f * quickness);

			DoText
			(
"<u>TACKLING [ADDENDUM]:</u>\n" +
"BEWARE: a tackle will only be successful if you hit the BALL, not the enemy man's legs." +
"\nFURTHERMORE it is ILLEGAL to tackle someone without the ball. Tackling someone without the ball will invoke a PENALTY which stops the game which makes things more boring, so don't do it." +
"\nWe haven't got onto Goldkeepers yet, but they're the ones in yellow next to the goal. NEVER mess up a tackle on them, or you're in big trouble. They're special.");
		yield return new WaitForSeconds(0.5f * quickness);
		fadeManager.StartFade(10);
		yield return new WaitForSeconds(0.5f * quickness);
            thePlayer.ourTransform.position = mother.pitchManager.CentrePoint.position;
        yield return new WaitForSeconds(2f * quickness);

		enemyMan = Instantiate(playerPrefab, thePlayer.transform.position + new Vector3(10, 0, 2), Quaternion.identity);
        enemyMan.Setup(mother, kickBar, tackleBar, 0, Color.blue, PlayerType.Striker, mother.teamManager, mother.teamManager.skinTones[0], mother.teamManager.hairColours[0]);
		enemyMan.aiControl.UseCoach = false;
		// Setup was given team 0, as for the teammate; this line then moves the enemy to team 1.
		enemyMan.ourTeam = 1;
		enemyMan.GetComponentInChildren<GoalieSlider>().NotAGoalie();

		thePlayer.ballManager.DisownBall();
		mother.ball.ourTransform.position = enemyMan.ourTransform.position;
		yield return new WaitForSeconds(0.5f * quickness);

		fadeManager.EndFade(10);
		yield return new WaitForSeconds(2.5f * quickness);
	
		ShowNextFactoid();
		yield return new WaitForSeconds(1.5f * quickness);

			DoText
			(
"<u>TACKLING:</u>\n" +
"THE ENEMY MAN HAS THE BALL. This is the opposite of what we want, so do a tackle and get the ball.\n" +
"REMEMBER: it's " + (InputManager.I.usingMouseControls ? "RightMouse" : InputManager.I.GetFriendlyInputString("Tackle")) + " to charge your tackle.");		
		factListText.text += "\n" + InputManager.I.GetFriendlyInputString("Tackle") + " - Hold and release to TACKLE";

		thePlayer.tackleController.tacklingLocked = false;
		while(thePlayer.ballManager.ourBall == null)
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.5f * quickness);

		DoText
		(
"<u>TACKLING:</u>\n" +
"WHAT WAS THAT? That big circle. Did you see it? That was the Tackle Possession Identifier!" +
"\nWhen you tackle someone, you'll get the ball out from under them but you're committed to the tackle so it'll go just anywhere. " +
"If you press the TACKLE button again (" + (InputManager.I.usingMouseControls ? "RightMouse" : InputManager.I.GetFriendlyInputString("Tackle")) + ") when the Tackle Possession Identifier is ORANGE you'll snap out of your slide and gain access to the ball. " +
"And access to the ball means GOALS which is what we want.");

	yield return new WaitForSeconds(0.5f * quickness);

		DoText
		(
"<u>TACKLING:</u>\n" +
"Now, let's do tackling some more times, just to make sure it wasn't all just some awful fluke." +
"\nThis time, try to retain POSESSION by pressing TACKLE when the Tackle Possession Identifier is ORANGE!");
		yield return new WaitForSeconds(0.5f * quickness);

		// Asks for four more tackles. Each round puts the ball back at the enemy's position and
		// waits for possession, and factoids open after the second and fourth rounds.
		while(tackles < 4)
		{
			thePlayer.ballManager.DisownBall();
			mother.ball.ourTransform.position = enemyMan.ourTransform.position;
			while(thePlayer.ballManager.ourBall == null)
			{
				yield return null;
			}

			if(tackles == 1 || tackles == 3)
			{
				ShowNextFactoid();
			}
			tackles ++;
			yield return new WaitForSeconds(1f);
		}

		DoText
		(
"<u>TACKLING</u>\n" +
"Okay that's quite enough of that. While it's important for a KICKMAN to show off as much as possible so everyone knows how AMAZING he is, there are limits you know." +
"\nTackling is an advanced technique for TOP KICKMEN only.");
		enemyMan.gameObject.SetActive(false);
		// As at the end of Dashing: the next lesson's popup would otherwise replace this one at once.
		yield return new WaitForSeconds(1f);
		phase = TrainingPhase.Dashing;

	}

	/// <summary>
	/// Enables the dash and waits for the player to enter the Dashing state, then asks for five
	/// more dashes, resetting canDash before each one. Factoids open after the second and fourth of
	/// those.
	/// </summary>
	private IEnumerator Dashing()
	{
			DoText
			(
"<u>DASHING:</u>\n" +
"One of the most important parts of football is getting yourself out of a pickle. If you have the ball, your KICKMEN will be able to DASH left or right." +
"\nYour kickman can only use this special power-up ONCE, but don't worry it resets if he loses posession of the ball." +
"\nSo it's best to save it for special last-minute dives away from enemy men." +
"\nLET'S GIVE IT A GO! When you have the ball, use " + InputManager.I.GetFriendlyInputString("DashLeft") + " or " + InputManager.I.GetFriendlyInputString("DashRight") + " to DASH");
		yield return new WaitForSeconds(0.5f * quickness);
		factListText.text += "\n[" + InputManager.I.GetFriendlyInputString("DashLeft") + " / " + InputManager.I.GetFriendlyInputString("DashRight") + "] - Dash";
		thePlayer.objectDash.canDash = true;

		while(thePlayer.GetObjectState() != ObjectState.Dashing)
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.5f * quickness);

			DoText
			(
"<u>DASHING:</u>\n" +
"That's it! That's a DASH. Let's do some more of those because they're quite tricky, aren't they? Bit of a skill to master.\n" +
"(because Tutorials are boring, I'll reset the Dash every time for you, but in a Game that won't happen)");

		while(dashes < 5)
		{
			thePlayer.objectDash.canDash = true;
			while(thePlayer.GetObjectState() != ObjectState.Dashing)
			{
				yield return null;
			}
			if(dashes == 1)
			{
				ShowNextFactoid();
			}
			if(dashes == 3)
			{
				ShowNextFactoid();
			}
			dashes ++;
			// Gives the detected dash time to finish, so a dash still in progress does not satisfy
			// the next state check.
			yield return new WaitForSeconds(2f);
		}

			DoText
			(
"<u>DASHING:</u>\n" +
"MASTERFUL. Incredible, spot-on dashing. Don't forget to do it when you're on the real pitch facing an enemy team, because GET THIS: " +
"immediately after a DASH you're immune to being TACKLED for a short time. That's right! It's like a special move INSIDE a special move. Use it to your advantage.");
		yield return new WaitForSeconds(1f);

		phase = TrainingPhase.AOB;
	}

	/// <summary>
	/// Final lesson. The achievement unlocks as the first closing popup appears, and the
	/// PlayedTutorial tag is saved to the ES2 user data file as the second popup appears. The fade
	/// and the scene load wait until that popup is closed, then the TitleScreen scene is loaded by
	/// name five seconds into the fade.
	/// </summary>
	private IEnumerator AOB()
	{
		DoText
		(
		"<u>OTHER BUSINESS:</u>\n" +
		"That's the basics of running around and interacting with the various objects and items in the Football Arena, so you've got a solid foundation." +
		"\nThe rest of Football I expect you'll already know, after all it's only football." +
		"\n");

		AchievementManager.UnlockAchievement("DevsFav");
		yield return new WaitForSeconds(2f);

		DoText
		(
		"<u>THE END:</u>\n" +
		"Well done for making it all the way through to the end of the tutorial. Hopefully we've all learned something about Football today.");

		ES2.Save(true, "UserData.txt?tag=PlayedTutorial");
		yield return new WaitForSeconds(0.1f);

		fadeManager.StartFade(5);
		yield return new WaitForSeconds(5f);

		        Application.LoadLevel("TitleScreen");
	}
}
