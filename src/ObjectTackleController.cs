/*
 * Runs a player's sliding tackle: the Tackle button charges it, and the charge is launched as a
 * velocity. Update is the hub. Each frame it resolves tackle-grab presses, turns held or released
 * input into ChargeTackle or DoChargedTackle, decays the slide, and handles any ball the Sensor
 * trigger reports. ChargeTackle builds TackleStrength and the aim angle while bullet time, camera
 * shake and a rotated charge bar run. DoChargedTackle and DoChargedTackleAtVector turn an angle
 * and a strength into the vector given to StartTackle. EndTackle and EndInputControlledElements
 * reset the shared charge and slide state. Stripping a ball can open a timed bullet-time grab
 * window, and a second press during it resolves the grab.
 */
using System.Collections;
using System.Collections.Generic;
using Rewired;
using UnityEngine;

public class ObjectTackleController : MonoBehaviour
{
	public ObjectController controller;

	private Vector3 prevNonZeroVelocity;

	public ParticleSystem skidMark;

	public Sensor sensor;

	public tk2dClippedSprite clippedTackleFXprefab;

	public SpriteRenderer aiTackleSprite;

	public ParticleSystem localChargeFX;

	public ParticleSystem tackleGOfx;

	public ParticleSystem tackleTinyFx;

	public bool tacklingLocked;

	public float recentTackleMeter;

	/// <summary>
	/// Set when an input-controlled tackle hits an owner while tackle possession is unlocked. While
	/// true, a fresh Tackle press in Update resolves the grab. EndTackleGrabBT or EndTackleBT
	/// clears it.
	/// </summary>
	public bool inRecentTackle;

	public GameObject tackleRainFX;

	public bool inAIChargeTackle;

	private float recentTackleMax = 0.2f;

	private float chargeTime;

	public bool chargingTackle;

	/// <summary>
	/// Launch speed built up by ChargeTackle and capped at maxTackleStrength. AIChargeTackle and
	/// DoChargedTackleAtVector overwrite it, and EndInputControlledElements zeroes it.
	/// </summary>
	private float TackleStrength;

	private float minTackleStrength;

	/// <summary>
	/// Unscaled seconds the tackle-grab bullet time lasts before EndTackleGrabBT ends it.
	/// </summary>
	private float tackleSlowDuration = 1.5f;

	public float maxTackleStrength = 60f;

	/// <summary>
	/// Aim angle in degrees about z from the latest ChargeTackle frame; it is read when the button
	/// is released.
	/// </summary>
	private float angle;

	private float lastMouseAngle;

	private tk2dClippedSprite currentClippedTackleSprite;

	/// <summary>
	/// Stops StartTackle from running twice. For AI it is cleared straight away; for
	/// input-controlled players EndInputControlledElements clears it.
	/// </summary>
	private bool inTackle;

	/// <summary>
	/// Divisor for the charge bar. For example, full strength 60 gives 60 / 1500 = 0.04.
	/// </summary>
	private float TackleMeterMultiplier = 1500f;

	private void Start()
	{
	}

	/// <summary>
	/// Started by name in Update so that EndTackleBT can stop it by name. It waits in real time
	/// because the bullet time it ends slows scaled time.
	/// </summary>
	private IEnumerator EndTackleGrabBT()
	{
		yield return WaitForRealSeconds(tackleSlowDuration);
		controller.mother.bulletTimeManager.TryEndBulletTime(controller, "TackleGrab");
		inRecentTackle = false;
	}

	/// <summary>
	/// Counts down by the unscaled frame time, clamped to at most 0.2 s per frame, so a long hitch
	/// uses up no more than 0.2 s. A 1.5 s wait therefore takes at least 8 frames.
	/// </summary>
	public IEnumerator _WaitForRealSeconds(float aTime)
	{
		while (aTime > 0f)
		{
			aTime -= Mathf.Clamp(Time.unscaledDeltaTime, 0f, 0.2f);
			yield return null;
		}
	}

	public Coroutine WaitForRealSeconds(float aTime)
	{
		// Runs the countdown as its own coroutine, so a caller that yields this Coroutine waits
		// until it finishes.
		return StartCoroutine(_WaitForRealSeconds(aTime));
	}

	/// <summary>
	/// Ends the grab window early once the second press is resolved, ending the same "TackleGrab"
	/// bullet time the coroutine would have ended.
	/// </summary>
	public void EndTackleBT()
	{
		StopCoroutine("EndTackleGrabBT");
		controller.mother.bulletTimeManager.TryEndBulletTime(controller, "TackleGrab");
		inRecentTackle = false;
	}

	private void Update()
	{
		// When locked, the whole frame is skipped, including slide decay and ball contact.
		if (tacklingLocked)
		{
			return;
		}
		if (controller.GetObjectState() == ObjectState.Tackling || controller.GetObjectState() == ObjectState.ImpotentTackling)
		{
			// The grab is decided only on the frame the button goes down while the window is open
			// and the player is under input control.
			if (inRecentTackle && controller.UnderInputControl && controller.mother.inputManager.thisRewiredPlayer.GetButtonDown("Tackle"))
			{
				if (controller.mother.tackleGrabIdentifier.isInZone)
				{
					controller.mother.tackleGrabIdentifier.Success();
					controller.mother.XPmgr.AddXP(controller, 25, controller.ourTransform.position);
					EndTackle();
					// Any current owner releases the ball before this player takes it.
					if (controller.mother.ball.GetIsOwned())
					{
						controller.mother.ball.ourOwner.ballManager.DisownBall();
					}
					controller.ballManager.ourBallFinder.OwnBall(controller.mother.ball);
					EndTackleBT();
				}
				else
				{
					controller.mother.tackleGrabIdentifier.Failed(DidNotComplete: false);
					EndTackleBT();
				}
			}
		}
		else if (InputManager.I.usingMouseControls && controller.mother.inputManager.thisRewiredPlayer.GetButtonDown("Tackle"))
		{
			controller.mouseLook.SetToStartRot();
		}
		if (currentClippedTackleSprite != null && controller.GetObjectState() == ObjectState.Tackling)
		{
			// The trail sprite stays where the tackle began. Its visible width follows the
			// distance slid, passed through GetFloatAsBetween with the ranges 0–30 and 0–1.
			float slideDistance = Vector3.Distance(controller.ourTransform.position, currentClippedTackleSprite.transform.position);
			float clipWidth = Maths.GetFloatAsBetween(slideDistance, 0f, 30f, 0f, 1f);
			currentClippedTackleSprite.ClipRect = new Rect(0f, 0f, clipWidth, 1f);
		}
		// Charging needs no ball, an Idle or ChargingTackle state, input control and a zero
		// right-stick horizontal value.
		if (controller.ballManager.ourBall == null && (controller.GetObjectState() == ObjectState.Idle || controller.GetObjectState() == ObjectState.ChargingTackle) && controller.UnderInputControl && controller.mother.inputManager.GetRSHorizontalValue() == 0f)
		{
			if (controller.mother.inputManager.thisRewiredPlayer.GetButton("Tackle"))
			{
				ChargeTackle();
			}
			if (chargingTackle && controller.mother.inputManager.thisRewiredPlayer.GetButtonUp("Tackle"))
			{
				// On release, a gamepad player with no move input cancels instead of launching,
				// because the angle would have no direction.
				if (!InputManager.I.usingMouseControls && Mathf.Approximately(controller.MoveVector.magnitude, 0f))
				{
					chargingTackle = false;
					EndTackle();
					AudioController.Stop("ChargeKick");
				}
				else
				{
					DoChargedTackle(angle);
					AudioController.Stop("ChargeKick");
				}
			}
		}
		// Gaining the ball mid-slide ends the tackle.
		if (controller.ballManager.ourBall != null && controller.GetObjectState() == ObjectState.Tackling)
		{
			EndTackle();
		}
		if (controller.GetObjectState() == ObjectState.Tackling || controller.GetObjectState() == ObjectState.ImpotentTackling)
		{
			// Rain halves the decay rate, so slides run longer. Lerp by rate × deltaTime keeps
			// about 95% of the speed per frame at 60 fps with rate 3, and the tackle ends at speed
			// 1 or below.
			float slideDecay = ((!controller.mother.weatherManager.IsRaining()) ? 3f : 1.5f);
			controller.ourRigidbody.velocity = Vector3.Lerp(controller.ourRigidbody.velocity, Vector3.zero, slideDecay * Time.deltaTime);
			if (controller.ourRigidbody.velocity.magnitude <= 1f)
			{
				EndTackle();
			}
			if (controller.GetObjectState() == ObjectState.Tackling)
			{
				// Iterates over a copy because the loop may remove the collider from the sensor's
				// list.
				Collider[] colliders = sensor.collidersInTrigger.ToArray();
				foreach (Collider collider in colliders)
				{
					if (collider.gameObject.layer != LayerMask.NameToLayer("Ball"))
					{
						continue;
					}
					Ball ball = collider.GetComponent<Ball>();
					if (ball != null)
					{
						// A loose, collectible ball is shoved away from the tackler and XP is
						// awarded. The state becomes ImpotentTackling, so later frames skip ball
						// contact for this slide.
						if (!ball.GetIsOwned() && ball.IsCollectible)
						{
							Vector3 toTackler = controller.ourTransform.position - ball.ourTransform.position;
							// The negated offset points from the tackler toward the ball. For
							// example, tackler at the origin, ball at (0,0,2) and speed 20 give a
							// shove of (0,0,20).
							Vector3 shove = toTackler.normalized * -1f * controller.ourRigidbody.velocity.magnitude;
							ball.Kick(new Vector2(shove.x, shove.z), 0f, ball.ourTransform.position, tempPreventCollection: false);
							controller.mother.XPmgr.AddXP(controller, 30, ball.ourTransform.position);
							controller.SetObjectState(ObjectState.ImpotentTackling);
							ball.lastOwner = controller;
						}
						if (!ball.GetIsOwned())
						{
							continue;
						}
						if (ball.GetIsOwned() && ball.ourOwner.objectDash.hasDashImmunity)
						{
							continue;
						}
						// A goalie is stripped only when the speed exceeds 40 and a random roll
						// falls below the goalie team's GoalieIneptitude value; otherwise the
						// goalie is skipped.
						if (ball.ourOwner.ourPlayerType == PlayerType.Goalie)
						{
							if (!(controller.ourRigidbody.velocity.magnitude > 40f) || !(Random.value < controller.mother.teamManager.teams[ball.ourOwner.ourTeam].ourTeamProfile.GetAIValue("GoalieIneptitude")))
							{
								continue;
							}
						}
						// Opens the grab window: near-frozen bullet time, its timed end, and the
						// grab identifier started with the owner team's TacklePossessionEvade.
						if (controller.UnderInputControl && controller.mother.skillsManager.TacklePossUnlocked())
						{
							controller.mother.bulletTimeManager.StartBulletTime(0.01f, "TackleGrab");
							StartCoroutine("EndTackleGrabBT");
							controller.mother.tackleGrabIdentifier.GoTackle(controller, controller.mother.teamManager.teams[ball.ourOwner.ourTeam].ourTeamProfile.TacklePossessionEvade);
							ball.lastOwner = controller;
							inRecentTackle = true;
						}
						// Tackling a kicking owner cuts the kick short, with the snag effect and
						// the fail sound.
						if (ball.GetIsOwned() && ball.ourOwner.ballManager.kicking)
						{
							controller.ballManager.ourBallFinder.snagBallFX.Emit(5);
							AudioController.Play("TackleFail");
							ball.ourOwner.ballManager.EndKicking();
						}
						DoBallRelease(ball);
						// Removing the collider stops the same ball from being handled again while
						// it is still inside the trigger. The return below stops after the first
						// owned ball handled.
						sensor.collidersInTrigger.Remove(collider);
						controller.mother.XPmgr.AddXP(controller, 22, ball.ourTransform.position);
						controller.mother.teamManager.teams[controller.ourTeam].Tackles++;
						// An AI tackler takes the ball outright when the enemy team's TackleFear
						// is below its own team's TacklePossessionSkill.
						if (!controller.UnderInputControl && controller.mother.teamManager.teams[controller.enemyTeam].ourTeamProfile.TackleFear < controller.mother.teamManager.teams[controller.ourTeam].ourTeamProfile.TacklePossessionSkill)
						{
							EndTackle();
							controller.ballManager.ourBallFinder.OwnBall(controller.mother.ball);
						}
						return;
					}
				}
			}
		}
		if (skidMark.enableEmission && controller.GetObjectState() == ObjectState.Idle)
		{
			skidMark.enableEmission = false;
		}
	}

	/// <summary>
	/// Fires at once with no charge phase. It aims at the ball plus 3 units along the owner's
	/// direction of motion, with strength 60 divided by 1.5–2, which gives 30–40.
	/// </summary>
	public void AIChargeTackle()
	{
		// Runs in every case except one: the tackler is on the player team and the controlled
		// player exists, is alive and is unconfused.
		if (controller.ourTeam != controller.mother.teamManager.playerTeam || controller.mother.teamManager.currentControlledPlayer == null || controller.mother.teamManager.currentControlledPlayer.ourHealth.healthState != HealthState.Alive || controller.mother.teamManager.currentControlledPlayer.confusion.confusionState != ConfusionState.None)
		{
			Vector3 leadOffset = Vector3.zero;
			if (controller.mother.ball.ourOwner != null)
			{
				leadOffset = controller.mother.ball.ourOwner.ourRigidbody.velocity.normalized * 3f;
			}
			Vector2 aimVector = controller.aiControl.GetMoveVector(controller.ourTransform.position, controller.mother.ball.ourTransform.position + leadOffset);
			TackleStrength = maxTackleStrength / Random.Range(1.5f, 2f);
			DoChargedTackleAtVector(aimVector, TackleStrength);
		}
	}

	/// <summary>
	/// Called each frame the button is held. It keeps the state at ChargingTackle and either drops
	/// the charge visuals or advances the charge.
	/// </summary>
	public void ChargeTackle()
	{
		if (controller.GetObjectState() != ObjectState.Idle && controller.GetObjectState() != ObjectState.ChargingTackle)
		{
			return;
		}
		if (controller.GetObjectState() != ObjectState.ChargingTackle)
		{
			controller.SetObjectState(ObjectState.ChargingTackle);
		}
		// A gamepad player with no move input, or any player outside gameplay, loses the bar, the
		// bullet time and the cinematic, but the state stays ChargingTackle.
		if ((Mathf.Approximately(controller.MoveVector.magnitude, 0f) || controller.mother.gameStateMgr.currentGameState != GameState.Gameplay) && !InputManager.I.usingMouseControls)
		{
			controller.mother.cinematics.Stop();
			chargingTackle = false;
			controller.mother.bulletTimeManager.TryEndBulletTime(controller, "Tackle");
			controller.tackleBar.setInUse(false);
		}
		else if (controller.mother.gameStateMgr.currentGameState != GameState.Gameplay)
		{
			controller.mother.cinematics.Stop();
			chargingTackle = false;
			controller.mother.bulletTimeManager.TryEndBulletTime(controller, "Tackle");
			controller.tackleBar.setInUse(false);
		}
		else
		{
			// Degrees from up, negated so that rotating Vector2.up by this angle about z points
			// along the move vector. For example, move (1,0) gives -90.
			angle = Mathf.Atan2(controller.MoveVector.x, controller.MoveVector.y) * Mathf.Rad2Deg * -1f;
			// With the mouse, the aim comes from the player toward the mouse-look nubbin on the
			// x–z plane, shifted by 90 degrees.
			if (InputManager.I.usingMouseControls)
			{
				float mouseHorizontalValue = InputManager.I.GetMouseHorizontalValue();
				if (mouseHorizontalValue != 0f)
				{
					controller.mouseLook.Move(new Vector2(mouseHorizontalValue, 0f).normalized.x, 0f);
				}
				angle = Maths.AngleBetweenVector2(new Vector2(controller.ourTransform.position.x, controller.ourTransform.position.z), new Vector3(controller.mouseLook.nubbin.position.x, controller.mouseLook.nubbin.position.z)) - 90f;
			}
			controller.tackleBar.TrackingInfo.toTrack = controller.ourTransform;
			controller.tackleBar.ourTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
			// Bullet time and the charge sound start only on the first charging frame.
			if (!chargingTackle)
			{
				controller.mother.bulletTimeManager.StartBulletTime(0.05f, "Tackle");
				AudioController.Play("ChargeKick");
			}
			controller.mother.ShakeCam(3);
			chargingTackle = true;
			// Grows 50 per second on a gamepad and 25 per second with the mouse, in unscaled time
			// so bullet time does not slow the charge. From zero, reaching 60 takes 1.2 s or 2.4
			// s.
			TackleStrength += ((!InputManager.I.usingMouseControls) ? 50 : 25) * Time.unscaledDeltaTime;
			if (TackleStrength < minTackleStrength)
			{
				TackleStrength = minTackleStrength;
			}
			// Going over the maximum fires the tackle at once at full strength.
			if (TackleStrength > maxTackleStrength)
			{
				TackleStrength = maxTackleStrength;
				DoChargedTackle(angle);
				AudioController.Stop("ChargeKick");
				return;
			}
			controller.tackleBar.SetAmount(TackleStrength / TackleMeterMultiplier);
			controller.tackleBar.setInUse(true);
			// The cinematic focus starts only if none is already playing.
			if (!controller.mother.cinematics.IsPlaying)
			{
				controller.mother.DoCinematicFocus(controller.ourTransform, 0.1f, -1f, 1.3f);
			}
		}
	}

	public void DoChargedTackleAtVector(Vector2 v, float charge)
	{
		// Uses the same angle convention as ChargeTackle. For example, v = (0,1) gives 0 and v =
		// (1,0) gives -90.
		float tackleAngle = Mathf.Atan2(v.x, v.y) * Mathf.Rad2Deg * -1f;
		TackleStrength = charge;
		DoChargedTackle(tackleAngle);
	}

	private void DoChargedTackle(float theAngle)
	{
		// Rotating up by the angle recovers the unit aim direction, which is then scaled and
		// mapped from (x, y) to (x, 0, z). For example, angle -90 with strength 40 gives (40, 0,
		// 0).
		Vector2 launch = Quaternion.Euler(0f, 0f, theAngle) * Vector2.up;
		launch *= TackleStrength;
		StartTackle(new Vector3(launch.x, 0f, launch.y));
	}

	/// <summary>
	/// Does nothing while inTackle is set. It starts the slide by setting the rigidbody velocity
	/// directly and places the trail sprite rotated to the slide direction. For input-controlled
	/// players it then clears the bar, strength, bullet time and MoveVector, while the velocity
	/// keeps the slide going.
	/// </summary>
	public void StartTackle(Vector3 dir)
	{
		if (!inTackle)
		{
			inTackle = true;
			if (controller.mother.teamManager.currentControlledPlayer == controller)
			{
				Instantiate(tackleGOfx, controller.ourTransform.position, Quaternion.identity);
			}
			if (controller.mother.weatherManager.IsRaining())
			{
				tackleRainFX.SetActive(true);
			}
			float slideAngle = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg * -1f;
			currentClippedTackleSprite = Instantiate(clippedTackleFXprefab, transform.position, Quaternion.Euler(new Vector3(90f, 0f, slideAngle + 90f)));
			controller.MoveVector = new Vector2(dir.x, dir.z);
			controller.SetObjectState(ObjectState.Tackling);
			controller.LookAt(controller.mother.ball.ourTransform.position);
			skidMark.enableEmission = true;
			chargingTackle = false;
			controller.ourRigidbody.velocity = dir;
			if (controller.UnderInputControl)
			{
				EndInputControlledElements();
			}
			else
			{
				inTackle = false;
			}
			AudioController.Play("BodySlide");
		}
	}

	public void EndTackle()
	{
		// Returns to Idle and stops all motion. For input-controlled players the charge state is
		// reset as well.
		controller.SetObjectState(ObjectState.Idle);
		skidMark.enableEmission = false;
		controller.ourRigidbody.velocity = Vector3.zero;
		if (controller.mother.weatherManager.IsRaining())
		{
			tackleRainFX.SetActive(false);
		}
		if (controller.UnderInputControl)
		{
			EndInputControlledElements();
		}
		else
		{
			controller.MoveVector = Vector2.zero;
			controller.ourRigidbody.velocity = Vector3.zero;
		}
		AudioController.Stop("ChargeKick");
	}

	/// <summary>
	/// Resets everything a charge set up, including inTackle, so the next tackle can start.
	/// </summary>
	public void EndInputControlledElements()
	{
		if (controller.UnderInputControl)
		{
			controller.mother.bulletTimeManager.TryEndBulletTime(controller, "Tackle");
		}
		controller.MoveVector = Vector2.zero;
		controller.tackleBar.setInUse(false);
		TackleStrength = 0f;
		controller.mother.cinematics.Stop();
		chargeTime = 0f;
		chargingTackle = false;
		inTackle = false;
	}

	private void DoBallRelease(Ball b)
	{
		// The ball leaves at a quarter of the tackler's velocity times 1.8, which is 0.45 of it.
		// For example, a tackler at speed 40 sends the ball off at 18.
		Vector3 releaseVelocity = controller.ourRigidbody.velocity / 4f;
		if (b.ourOwner != null)
		{
			// The owner is confused for 2.5 s if alive, has any kick or charge stopped, notifies
			// its AI and is blocked from owning before it is disowned.
			if (b.ourOwner.ourHealth.healthState == HealthState.Alive)
			{
				b.ourOwner.confusion.Confuse(2.5f);
			}
			if (b.ourOwner.ballManager.kicking)
			{
				b.ourOwner.ballManager.EndKicking();
			}
			if (b.ourOwner.tackleController.chargingTackle)
			{
				b.ourOwner.tackleController.EndTackle();
			}
			b.ourOwner.aiControl.NotifyEvent("LOSTBALL");
			b.ourOwner.ballManager.EndKicking();
			b.ourOwner.ballManager.CanOwnBall = false;
			b.ourOwner.ballManager.DisownBall();
			controller.SetObjectState(ObjectState.ImpotentTackling);
		}
		else
		{
			// With no owner, the tackler itself is blocked from owning.
			controller.ballManager.CanOwnBall = false;
		}
		b.Kick(new Vector2(releaseVelocity.x, releaseVelocity.z) * 1.8f, Random.Range(5, 7), b.ourTransform.position, tempPreventCollection: false);
	}
}
