using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trigger on a player that tracks colliders inside it and decides ball pickup, steals and goalie
/// fumbles or dives.
/// </summary>
public class BallFinder : MonoBehaviour
{
	
	public ObjectController controller;
	public CapsuleCollider ourCollider;
	public List<Collider> collidersInTrigger;
	public bool ballInFinder;
	public ParticleSystem snagBallFX;
	
	public float kickPressTime;
	
	public float maxGoalieIneptitude;
	public float goalieIneptitudeActual;
	float returnToFullIneptitudeCount;
	bool shouldReturnToFullIneptitude;

	void Start() {
		// A profile value of 0.8 gives a 0.2 chance per pickup that the goalie fumbles.
		maxGoalieIneptitude = 1f - controller.mother.teamManager.teams[controller.ourTeam].ourTeamProfile.GetAIValue("GoalieIneptitude");
		goalieIneptitudeActual = maxGoalieIneptitude;
	}

	void Update () {
		
		if (controller.ourHealth.healthState == HealthState.Damaged) {
			return;
		}
		
		// Counts down in scaled time, so it pauses along with the game; the counter keeps falling
		// past zero and is clamped only when the reset fires.
		returnToFullIneptitudeCount -= 1f * Time.deltaTime;
		
		if (returnToFullIneptitudeCount <= 0f && shouldReturnToFullIneptitude) {
			returnToFullIneptitudeCount = 0f;
			goalieIneptitudeActual = maxGoalieIneptitude;
			shouldReturnToFullIneptitude = false;
		}
		
		// Check whether the ball is inside the finder
		if (collidersInTrigger.Contains(controller.mother.ball.ourCollider)) {
			ballInFinder = true;
		} else {
			ballInFinder = false;
		}
		
		// Ownership is re-enabled only once no collider on the Ball layer is still inside the
		// finder, so the ball cannot be re-grabbed while it is still touching.
		if (!controller.ballManager.CanOwnBall) {
			
			// make sure it's not in a trigger area with the ball
			bool newVal = true;
			
			foreach(Collider c in collidersInTrigger) {
				if (c.gameObject.layer == LayerMask.NameToLayer("Ball")) {
					newVal = false;
				}
			}
			
			controller.ballManager.CanOwnBall = newVal;
		}
	}
	
	public void OnTriggerEnter(Collider other) {
		
		if (controller.ourHealth.healthState == HealthState.Damaged) {
			return;
		}
		
		if (controller.tackleController.chargingTackle) {
			return;
		}
		
		if (controller.mother.gameStateMgr.currentGameState != GameState.Gameplay
			&& controller.mother.gameStateMgr.currentGameState != GameState.Penalty_waitingForInput) {
			return;
		}
		
		// If we're tackling end the tackle
		if (controller.GetObjectState() == ObjectState.Tackling || controller.GetObjectState() == ObjectState.ImpotentTackling) {			
			Vector3 vel = controller.ourRigidbody.velocity;
			// Above 3 units per second the tackle is still travelling, so the trigger is ignored
			// and the collider is not recorded either.
			if (vel.magnitude > 3f) {
				// The player is currently tackling, so this doesn't affect them.
				return;
			}
			controller.tackleController.EndTackle();
		}
		
		// Determine if the other is in our current collider array
		if (!collidersInTrigger.Contains(other)) {
			collidersInTrigger.Add(other);
		}
		
		// If we already have the ball just get outta here now
		if (controller.ballManager.ourBall) {
			return;
		}
				
		// If the ball is close to the other goal, its ownership will be ignored.
		if (!controller.ballManager.CanOwnBall) {
			return;
		}
		
		
		if (other.gameObject.layer == LayerMask.NameToLayer("Ball")) {
			
			
			
			Ball theBall = other.gameObject.GetComponent<Ball>();
						
			// ball finder skills			
			float chanceToObtain = 0f;
			if (theBall.ourOwner != null && controller.mother.GetGameMode() == GameMode.Normal) { 
				float evade = theBall.ourOwner.aiControl.teamProfile.GetAIValue("TacklePossessionEvade");
				float fear = theBall.ourOwner.aiControl.teamProfile.GetAIValue("TackleFear");
				float kick = theBall.ourOwner.ballManager.kicking ? 1f : 0f;
				float response = theBall.ourOwner.aiControl.teamProfile.ResponseMultiplier(this.controller.ourPlayerType);
				float goalie = controller.aiControl.teamProfile.GoalieResponse;
				float goalieIneptitude = controller.aiControl.teamProfile.GoalieIneptitude;
				// Six terms, each expected to be 0..1, so the sum maps from 0..6 onto a 0..1
				// chance; a sum of 3 gives 0.5.
				float totalPossessionFactor = evade + kick + fear + response + (1f - goalie) + (1f - goalieIneptitude);
				chanceToObtain = Maths.GetFloatAsBetween(totalPossessionFactor, 0f, 6f, 0f, 1f);
			}	
			
			bool appeared2BTooHigh = false;
			
			// A skill of 0 gives a reach of 1.5 and a skill of 1 gives 2.1; a higher ball counts
			// as too high for every player type.
			if (controller.mother.GetGameMode() == GameMode.Normal && theBall.height > Maths.GetFloatAsBetween(controller.aiControl.teamProfile.GoalieBallFinderSkill, 0f, 1f, 1.5f, 2.1f)) { 
				
				if (!theBall.GetIsOwned() && controller.ourPlayerType == PlayerType.Goalie) {
					Debug.Log("Ball is Too High at :" + theBall.height);
				}
				
				appeared2BTooHigh = true;
			}
			
			if (!theBall.GetIsOwned() && controller.ourPlayerType == PlayerType.Goalie && !appeared2BTooHigh) {
				
				bool skipIneptitudeUpdate = false;
				
				// the goalie can mess up
				if (Random.value < goalieIneptitudeActual) {
					
					// If the ball is in the air dive for it - possible assist from opponent
					Vector3 vel = theBall.ourRigidbody.velocity;
					if (vel.magnitude > 5f) {
												
						// Dive towards the ball
						if (controller.mother.ball.lastOwner != null) {
							if (controller.mother.ball.lastOwner.ourTeam != controller.ourTeam) {
								ObjectDir dir;
								
								if (theBall.ourTransform.position.x < controller.ourTransform.position.x) {
									dir = ObjectDir.DiveLeft;
								} else {
									dir = ObjectDir.DiveRight;
								}
								controller.objectDive.Dive(dir);
								
								// Get confused so you don't do anything else for a bit
								controller.confusion.Confuse(Random.Range(1f, 1f + controller.aiControl.teamProfile.GoalieIneptitude * 1.5f));
								
								// A dive raises ineptitude by 10 to 20 percent, but never above
								// the team's starting value.
								goalieIneptitudeActual *= Maths.GetFloatAsBetween(chanceToObtain, 0f, 1f, 1.2f, 1.1f);
								if (goalieIneptitudeActual > maxGoalieIneptitude) {
									goalieIneptitudeActual = maxGoalieIneptitude;
								}
								
								return;
							}					
						}
						
						skipIneptitudeUpdate = true;
					}
				}			
				
				if (!skipIneptitudeUpdate) {
					// A save lowers ineptitude to between 92 and 70 percent of its value; with
					// full Cool it returns to the maximum after 22.5 seconds, and with no Cool
					// after 13.5.
					goalieIneptitudeActual *= Maths.GetFloatAsBetween(chanceToObtain, 0f, 1f, 0.92f, 0.7f);
									
					returnToFullIneptitudeCount = 15 * (1.5f - Maths.GetFloatAsBetween(controller.mother.teamManager.teams[controller.ourTeam].ourTeamProfile.GetAIValue("Cool"), 0f, 1f, 0.6f, 0f));
					shouldReturnToFullIneptitude = true;
				}
			}			
			
			
			
			
			
			// If the ball is neither owned and within the acceptable distance then we own it
			if (theBall != null && !theBall.GetIsOwned()) {
				// && binds tighter than ||, so outfield players need a collectible ball and
				// goalies need any ball they did not last own.
				if (theBall.IsCollectible && controller.ourPlayerType != PlayerType.Goalie || controller.ourPlayerType == PlayerType.Goalie && theBall.lastOwner != controller) {
					if (theBall.height <= 2f) {
						OwnBall(theBall);
						return;
					}
				}
			}
			
			// If the goalie failed the test and got damaged, then they will bobble the ball. A
			// confused goalie cannot own it, so he leaves it with its owner.
			if (theBall != null && theBall.GetIsOwned() && controller.ourPlayerType == PlayerType.Goalie && controller.confusion.confusionState != ConfusionState.Confused && Random.value > chanceToObtain) {
				if (theBall.ourOwner.ballManager.kicking) {
					theBall.ourOwner.ballManager.EndKicking();
				}
				
				// The current owner must let go before OwnBall reassigns the ball.
				theBall.ourOwner.ballManager.DisownBall();

				OwnBall(theBall);
				snagBallFX.Emit(5);
				
				goalieIneptitudeActual *= Maths.GetFloatAsBetween(chanceToObtain, 0f, 1f, 0.92f, 0.7f);
				returnToFullIneptitudeCount = 15 * (1.5f - Maths.GetFloatAsBetween(controller.mother.teamManager.teams[controller.ourTeam].ourTeamProfile.GetAIValue("Cool"), 0f, 1f, 0.6f, 0f));
				shouldReturnToFullIneptitude = true;
			}
		}
	}
	
	public void OnTriggerExit(Collider other) {
		if (collidersInTrigger.Contains(other)) {
			collidersInTrigger.Remove(other);	
		}
	}
	
	public void OwnBall(Ball b) {
		
		if (controller.ourHealth.healthState == HealthState.Damaged) {
			return;
		}
		
		// Can't own the ball if you're confused
		if (controller.confusion.confusionState == ConfusionState.Confused) {
			return;
		}		
		
		controller.ballManager.ourBall = b;
		controller.ballManager.ourBall.SetAsOwned(controller);
		if (controller.ourTeam == controller.mother.teamManager.playerTeam) {
			ChainManager.I.AddLink(controller.ourTransform.position);
		}

		AudioController.Play("TakePosession");
	}
}
