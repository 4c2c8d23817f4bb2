/*
 * Drives a footballer not under input control with a state machine of AIState objects. Each frame
 * Update refreshes ClearnessRating and halts a damaged player. HandleMovement_UpdatePos then
 * steers MoveVector toward desiredPosition and reports whether the position timer has expired;
 * only then is the current state ticked, or a ScrambleForBall started if there is none.
 * SuspendState and ResumeState park one state while an interrupting one, such as the offside
 * response, runs. NotifyEvent reacts to OFFSIDE and LOSTBALL messages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectAI : MonoBehaviour
{
	public ObjectController controller;
	public ObjectAwareness awareness;
	/// <summary>
	/// When set, Update returns before any AI work, including the ClearnessRating refresh.
	/// </summary>
	public bool isDisabled;
	
	public Vector3 desiredPosition;
	
	public bool spIsDirty;
	public Vector3 subscribedPosition;
	
	public Goal ourGoal;
	public Goal opponentGoal;
	
	public float lastReposition;
	
	/// <summary>
	/// Seconds left before the state may tick again. It is counted down in HandleMovement_UpdatePos
	/// and reset by SetDesiredPosition and StopWhereYouAre.
	/// </summary>
	public float nextPositionUpdate;
	float nextPosCount;

	public bool LabelCurrentState;
	public GameObject pfbLabel;
	GameObject ourLabel;
	GameObject ourLog;
	
	public bool ReportStateChange;
	public bool isMarked;
	public int markCountStrikers;
	public int markCountDefenders;
	
	public TeamProfile teamProfile;
	public TeamCoach coach;
	[HideInInspector]
	public bool UseCoach;
	
	// AI logic
	public string currentStateName = string.Empty;
	AIState currentState;
	AIState suspendedState;
	/// <summary>
	/// While true, SuggestState refuses changes, but SwitchState ignores it. SuspendState clears it
	/// and ResumeState restores the saved value.
	/// </summary>
	public bool stickyState;
	bool offsideActive;
	public bool ForceTick; // For those even when UnderInputControl is true
	public string log = string.Empty;
	
	// ClearnessRating: this is used by sweepers and forwards to determine weight to
	// weight their response in determining very close ball interference
	public float ClearnessRating;
	void Start()
	{
		nextPositionUpdate = 0.0f;
		
		// Debug text is created only when LabelCurrentState is set. SwitchState and ResumeState
		// update ourLabel later, but ourLog's text is set here.
		if (LabelCurrentState) {
			ourLabel = Instantiate(pfbLabel);
			ourLabel.transform.parent = transform;
			ourLabel.transform.localPosition = new Vector3(2, 0, 0);
			ourLabel.GetComponent<TextMesh>().text = currentStateName;
			
			ourLog = Instantiate(pfbLabel);
			ourLog.transform.parent = transform;
			ourLog.transform.localPosition = new Vector3(2, 0, -1);
			ourLog.GetComponent<TextMesh>().text = log;
			ourLog.GetComponent<TextMesh>().fontSize = 80;
			ourLog.GetComponent<TextMesh>().color = new Color(1, 1, 1, 0.5f);
		}
	}
	
	public void LogMessage(string msg) {
		// Overwrites rather than appends, so only the latest message is kept.
		log = msg;
	}
	
	public void SubscribedPositionUpdate(Vector3 pos) {
		subscribedPosition = pos;
		spIsDirty = true;
	}

	// time: in seconds between this and the nextPossiblePositionUpdate. The calculated time will
	// be a random value between timeMin and timeMax
	public void SetDesiredPosition(Vector3 pos, float timeMin, float timeMax)
	{
		desiredPosition = pos;
		// For example, timeMin 1 and timeMax 3 hold the state for a random 1 to 3 seconds before
		// Update ticks it again.
		nextPositionUpdate = UnityEngine.Random.Range(timeMin, timeMax);
	}
	
	public void StopWhereYouAre(float minWait, float maxWait) {
		desiredPosition = controller.ourTransform.position;
		nextPositionUpdate = UnityEngine.Random.Range(minWait, maxWait);
	}
	
	public bool isDesiredPositionAheadOfBall() {
		
		if (ourGoal == null || opponentGoal == null)
			return false;
		
		// When the ball is unowned, the short-circuit avoids reading a null ourOwner.
		bool ballFreeOrOurs = 
			!controller.mother.ball.GetIsOwned() || controller.mother.ball.ourOwner.ourTeam == controller.ourTeam;

		Vector3 ballPos = controller.mother.ball.ourTransform.position;

		// The desired position is nearer the opponents goal than the ball and the ball is free or ours, OR
		if (ballFreeOrOurs &&
			Mathf.Abs(desiredPosition.z - opponentGoal.ourTransform.position.z)
		    < Mathf.Abs(ballPos.z - opponentGoal.ourTransform.position.z)) {
			return true;
		}

		// The desired position is nearer our goal than the ball and the opponents own the ball
		if (!ballFreeOrOurs &&
			Mathf.Abs(desiredPosition.z - ourGoal.ourTransform.position.z)
		    < Mathf.Abs(ballPos.z - ourGoal.ourTransform.position.z)) {
			return true;
		}
		
		return false;
	}
	
	public void KickBall(Vector3 targetPos) {
		
	}
	
	// Predict if these two are moving away from each other
	public bool TravellingInOppositeDirection(Rigidbody a, Rigidbody b) {
		// Only the z velocity counts, and zero on either body never counts as opposite.
		if (a.velocity.z > 0 && b.velocity.z < 0) {
			return true;
		}
		
		if (a.velocity.z < 0 && b.velocity.z > 0) {
			return true;
		}
		
		return false;
	}
	
	public Vector2 GetMoveVector(Vector3 from, Vector3 to) {
		// Negating from minus to gives to minus from, so from (0,0,0) to (3,0,4) yields (0.6,
		// 0.8). Equal points give a zero vector.
		Vector3 diff = (from - to).normalized * -1f;
		return new Vector2(diff.x, diff.z);
	}
	
	public bool IsIntimidated() {
		
		// Ties count as intimidated: if both teams have equal Intimidation, the method returns
		// true.
		if (controller.mother.teamManager.teams[controller.enemyTeam].ourTeamProfile.GetAIValue("Intimidation") < teamProfile.GetAIValue("Intimidation")) {
			return false;
		}
		
		return true;
	}
	
	public void CalculateClearnessRating() {
		
		float maxDistance = 40f;
		ObjectController closestEnemy = null;
		
		foreach(ObjectController oc in controller.theTeamManager.teams[controller.enemyTeam].players) {
			if (Vector3.Distance(oc.ourTransform.position, controller.ourTransform.position) < maxDistance) {
				if (closestEnemy == null) {
					closestEnemy = oc;
				} else if (Vector3.Distance(controller.ourTransform.position, oc.ourTransform.position)
					< Vector3.Distance(controller.ourTransform.position, closestEnemy.ourTransform.position)) {
					closestEnemy = oc;
				}
			}
		}
		
		// Nobody close by, so we're completely clear
		if (closestEnemy == null) {
			ClearnessRating = 1f;
			return;
		}
		
		float dist = Vector3.Distance(controller.ourTransform.position, closestEnemy.ourTransform.position);
		// The nearest enemy's distance within 40 units is remapped from the range 0 to 40 onto 0
		// to 1.
		ClearnessRating = Maths.GetFloatAsBetween(dist, 0f, maxDistance, 0f, 1f);
	}
	
	void Update ()
	{
		if (controller.mother.IsTraining()) {
			return;
		}
		
		if (isDisabled) 
			return;
		
		// This runs before the damage and input-control checks, so the rating stays current for
		// damaged and player-controlled players too.
		CalculateClearnessRating();
		
		if (controller.ourHealth.healthState == HealthState.Damaged) {
			LogMessage("Ouch! Tackled.");
			// Zeroing the move keeps a damaged player from steering on toward the old target.
			controller.MoveVector = Vector2.zero;
			return;
		}
		
		if (controller.UnderInputControl) {
			return;
		}
		
		
		// Move first, then update.
		if (HandleMovement_UpdatePos()) {
			
			// While a penalty waits for input, only a TakePenalty state is ticked, and the
			// gameplay check below then returns.
			if (controller.mother.gameStateMgr.currentGameState == GameState.Penalty_waitingForInput) {
				if (currentStateName == "TakePenalty") {
					currentState.Update(this);
				}
			}
			
			if (controller.mother.gameStateMgr.currentGameState != GameState.Gameplay) {
				LogMessage("Not in Gameplay Mode");
				return;
			}
			
			// With UseRenvevikAI off, movement is all this AI does.
			if (AIState.UseRenvevikAI) {
				
				if (currentState != null && !controller.UnderInputControl) {
					LogMessage("Updating AI");
					currentState.Update(this);
					return;
				} else if (!controller.UnderInputControl) {
					// A player with no state starts scrambling. SwitchState ticks the new state
					// right away.
					SwitchState(new ScrambleForBall(0f));
				}
				
				LogMessage("Didn't update the AI");
				return;
			}
		} else {
			LogMessage("Failed the update pos check");
		}
	}
	
	public void SwitchState(AIState next, bool tick = true)
	{
		// While a state is suspended, any switch request resumes it instead and next is dropped,
		// without Enter or Exit being called.
		if (suspendedState != null) {
			ResumeState();
			return;
		}
		
		if (currentState != null)
	    	currentState.Exit(this);
	    next.Enter(this);
		currentState = next;
		currentStateName = currentState.GetType().Name;
		
		if (ourLabel != null) {
			ourLabel.GetComponent<TextMesh>().text = currentStateName;
		}
		
		// Passing false lets PushState restore a state without running it.
		if (tick && !controller.UnderInputControl)
			currentState.Update(this);
	}
	
    public bool SuggestState(AIState next, bool tick = true) {
        if(!stickyState) {
            SwitchState(next, tick);
            return true;
        }
        return false;
    }

	
	
	/// <summary>
	/// Net effect: next is entered, ticked once if the player is not input-controlled, and then
	/// exited, and old is entered again and left current without a tick. If a state is suspended,
	/// the first call resumes it instead.
	/// </summary>
	public void PushState(AIState next) {
	    // make this the current state, send it an enter message, and
	    // re-send the old one an enter message for it's cleanup.
	    var old = currentState;
	    SwitchState(next);
	    SwitchState(old, false);
	}


	
	IEnumerator OffsideResponseTimer() {
		
		float moveTime = UnityEngine.Random.Range(0f, 4f);
		// For example, offsideTime 5 and a roll of 1.5 wait 3.5 seconds. If the roll exceeds
		// offsideTime, the response starts at once.
		for (float t = 0f; t < offsideTime - moveTime; t += Time.deltaTime) {
	        yield return 0;
		}
		
		SuspendState(new OffsideResponse(offside));
		// This blocks NotifyEvent from starting another timer while the response runs.
		offsideActive = true;
		float waitTime = UnityEngine.Random.Range(2.0f, 3.0f);
		for (float t = 0f; t < waitTime; t += Time.deltaTime) {
	        yield return 0;
		}		
		
		offsideActive = false;
		ResumeState();
		
	}
	
	public void NotifyEvent(string notification) {
		
		if (notification == "OFFSIDE" && !offsideActive) {
			StartCoroutine("OffsideResponseTimer");
		}
		
		
		// Players in a sticky state keep it, because this goes through SuggestState.
		if (notification == "LOSTBALL") {

			// Manually find all other players and request a
			// move to the Scramble state. This way you can always expect someone to have the ball after
			// going to scramble.
			
			for (int team = 0; team < controller.theTeamManager.teams.Count; team++) {
				foreach(ObjectController oc in controller.theTeamManager.teams[team].players) {
					if (oc != controller) {
						oc.aiControl.SuggestState(new ScrambleForBall(0f));
					}
				}
			}
		}
	}
	
	public int offside;
	public float offsideTime;
	
	/// <summary>
	/// Swaps states without calling Enter or Exit on either and without refreshing ourLabel. It
	/// also clears stickiness so suggestions can reach the interrupting state.
	/// </summary>
	public void SuspendState(AIState newState) {
		// A second interruption while one runs keeps the state and stickiness saved by the first.
		if (suspendedState == null) {
			suspendedState = currentState;
			stateWasSticky = stickyState;
		}
		stickyState = false;
		currentState = newState;
		currentStateName = currentState.GetType().Name;
	}
	
	bool stateWasSticky;
	
	/// <summary>
	/// With nothing suspended, this only refreshes the state name and label.
	/// </summary>
	public void ResumeState() {
		if (suspendedState != null) {
			currentState = suspendedState;
			suspendedState = null;
			stickyState = stateWasSticky;
		}
		
		currentStateName = currentState.GetType().Name;
		
		if (ourLabel != null) {
			ourLabel.GetComponent<TextMesh>().text = currentStateName;
		}
	}
	
	public int ScoreDifference() {
		
		// Positive when ahead, so 3 to 1 gives 2.
		return controller.theTeamManager.teams[controller.ourTeam].score - controller.theTeamManager.teams[controller.enemyTeam].score;
	}
	
	
	
	bool HandleMovement_UpdatePos() {
		
		// Tackles are left to run without AI steering or state ticks.
		if (controller.GetObjectState() == ObjectState.Tackling || controller.GetObjectState() == ObjectState.ImpotentTackling) {
			return false;
		}
		
		if (controller.mother.gameStateMgr.currentGameState == GameState.Gameplay) {
			desiredPosition = GetClearDesiredPosition();
		}
		
		if (!controller.UnderInputControl) {
			Vector3 diff = (transform.position - desiredPosition).normalized * -1f;
			controller.MoveVector = new Vector2(diff.x, diff.z);
		}
		
		// Within 1 unit of the target the player stops, so the AI does not jitter around the
		// point.
		if (Vector3.Distance(transform.position, desiredPosition) <= 1f) {
			if (controller.GetObjectState() != ObjectState.Tackling && controller.GetObjectState() != ObjectState.ImpotentTackling) {
				controller.MoveVector = Vector2.zero;
			}
		}
		
		// A player who holds the ball while still scrambling has the wait cancelled, so the state
		// ticks this frame and can move on.
		if (nextPositionUpdate > 0f) {
			if (controller.ballManager.ourBall != null) {
				if (currentStateName == typeof(ScrambleForBall).Name) {
					// reset nextPositionUpdate
					nextPositionUpdate = 0f;
				}
			}
		}
		// The timer keeps going negative when not reset, and any value at or below zero lets the
		// state tick every frame.
		nextPositionUpdate -= 1f * Time.deltaTime;
		if (nextPositionUpdate > 0f) {
			// We can't update our position yet even if we want to!
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Seconds for which a spread-out target is held before teammates are checked again.
	/// </summary>
	float ClearDesPosCount;
	
	/// <summary>
	/// If a teammate's target lies within 8 units, our target is shifted by up to 5 units on x and
	/// z and held for 2 seconds, so players stop bunching. Only the first close teammate found
	/// matters.
	/// </summary>
	Vector3 GetClearDesiredPosition() {
		
		if (ClearDesPosCount > 0f) {
			ClearDesPosCount -= 1f * Time.deltaTime;
			return desiredPosition;
		}
		
		// A negative team index has no team list to check, so the target is kept.
		if (controller.ourTeam < 0) {
			return desiredPosition;
		}
		
		foreach(ObjectController oc in controller.theTeamManager.teams[controller.ourTeam].players) {
			
			if (oc == controller) {
				continue;
			}
			
			if (Vector3.Distance(oc.aiControl.desiredPosition, controller.aiControl.desiredPosition) < 8f) {
				ClearDesPosCount = 2f;
				
				return controller.aiControl.desiredPosition + new Vector3(Random.Range(-5f, 5f), 0f, Random.Range(-5f, 5f));
			}
		}
		
		return controller.aiControl.desiredPosition;
	}
}
