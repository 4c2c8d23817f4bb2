/*
 * Keeps the drawn body in step with the controller's facing and state. Each frame
 * UpdateBodyManagers shows the body managers whose TestDir accepts the current direction, and
 * mirrors BodyHolder on x for left-facing directions. When the object state differs from last
 * frame's, StartNewAnimation puts the matching animation on track 0 of every body manager.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;

public class ObjectAnimationController : MonoBehaviour
{
	
	public ObjectController ourController;
	
	public List<ObjectBodyManager> bodyManagers;
	
	public Transform BodyHolder;
	
	ObjectState prevObjectState;

	void Start() {
	}
	
	public void UpdateBodyManagers() {
		// Sets the active states of all the body managers based on the current animation direction.
		foreach(var objAnim in bodyManagers) {
			if (objAnim.TestDir(ourController.ourDir)) {
				objAnim.Show(true);
			} else {
				objAnim.Show(false);
			}
		}
		
		if (ourController.ourDir == ObjectDir.Left || ourController.ourDir == ObjectDir.UpLeft || ourController.ourDir == ObjectDir.DownLeft) {
			// The number animation on track 2 changes only on the frame the scale flips, keeping
			// numbers readable when mirrored. Up and Down leave the scale as it was.
			if (BodyHolder.localScale.x == 1) {
				// Flip the numbers to point to the left
				foreach(ObjectBodyManager obm in bodyManagers) {
					obm.ourAnim.state.SetAnimation(2, "NumberFlipped", true);
				}
			}
			BodyHolder.localScale = new Vector3(-1, 1, 1);
		} 
		
		if (ourController.ourDir == ObjectDir.Right || ourController.ourDir == ObjectDir.UpRight || ourController.ourDir == ObjectDir.DownRight) {
			if (BodyHolder.localScale.x == -1) {
				// Un-flip the numbers to point to the right
				foreach(ObjectBodyManager obm in bodyManagers) {
					obm.ourAnim.state.SetAnimation(2, "NumberUnflipped", true);
				}
			}
			BodyHolder.localScale = new Vector3(1, 1, 1);
		}
	}
	
	void Update () {
		
		UpdateBodyManagers();
		
		// prevObjectState is stored after the check, so each change starts animations once. On the
		// first frame the comparison is against the field's default value.
		if (ourController.GetObjectState() != prevObjectState) {
			StartNewAnimation();
		}
		
		prevObjectState = ourController.GetObjectState();
	}
	
	void StartNewAnimation() {
		
		foreach(ObjectBodyManager objAnim in bodyManagers) {
								
			switch(ourController.GetObjectState()) {
			
			case ObjectState.Running:
				objAnim.ourAnim.state.SetAnimation(0, "Run_01", true);	
				break;
			
			case ObjectState.Idle:
				objAnim.ourAnim.state.SetAnimation(0, "Idle_01", true);
				break;
				
			case ObjectState.Tackling:
				objAnim.ourAnim.state.SetAnimation(0, "Tackle_01", true);
				break;
				
			case ObjectState.ChargingKick:
				// The charging states play once instead of looping, and ChargingTackle reuses the
				// kick charge animation.
				objAnim.ourAnim.state.SetAnimation(0, "ChargeKick", false);
				break;
				
			case ObjectState.ChargingTackle:
				objAnim.ourAnim.state.SetAnimation(0, "ChargeKick", false);
				break;

			case ObjectState.Kissing:
				objAnim.ourAnim.state.SetAnimation(0, "DoKiss", false);
				break;

			case ObjectState.Celebrating:
				objAnim.ourAnim.state.SetAnimation(0, "Celebrate", true);
				break;

			case ObjectState.Dejected:
				objAnim.ourAnim.state.SetAnimation(0, "Dejected", true);
				break;
				
			case ObjectState.Damaged:
				// Facing is forced to Down inside the loop. Since UpdateBodyManagers runs first in
				// Update, the Down body is shown from the next frame.
				ourController.SetDirDirectly(ObjectDir.Down);
				objAnim.ourAnim.state.SetAnimation(0, "Dazzled", true);
				break;
				
			case ObjectState.Confused:
				ourController.SetDirDirectly(ObjectDir.Down);
				objAnim.ourAnim.state.SetAnimation(0, "Confused", true);
				break;

			case ObjectState.Diving:
				objAnim.ourAnim.state.SetAnimation(0, "Dive", true);
				break;
				
			case ObjectState.DivingLeft:
				objAnim.ourAnim.state.SetAnimation(0, "DiveLeft", true);
				break;
				
			// DiveRecover reuses the idle loop. States with no case here, such as
			// ImpotentTackling, leave the current animation playing.
			case ObjectState.DiveRecover:
				objAnim.ourAnim.state.SetAnimation(0, "Idle_01", true);
				break;				
			}
		}
	}
}
