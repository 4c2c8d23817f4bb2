/*
 * Freezes a player for a set time. Confuse starts a countdown and shows the effect. Each frame,
 * Update counts it down while bleeding off rigidbody velocity, and the state returns to Fine once
 * it drops below zero.
 */
using UnityEngine;

public class Confusion : MonoBehaviour
{
	
	public ObjectController ourController;
	public GameObject ConfusedFX;
	
	public ConfusionState confusionState;
	float confusionCount;
	
	void Update() {
		if (confusionState == ConfusionState.Confused) {
			HandleConfusion();
		}
	}
	
	public void Confuse(float time) {
		
		// A second Confuse while already confused is ignored, so it neither extends nor restarts
		// the timer.
		if (confusionState == ConfusionState.Confused) {
			return;
		}
		
		confusionState = ConfusionState.Confused;
		confusionCount = time;
		
		ourController.mother.bulletTimeManager.PauseBeat(0.15f);
		
		if (ConfusedFX != null) {
			ConfusedFX.SetActive(true);
		}
	}
	
	void HandleConfusion() {
		confusionCount -= 1f * Time.deltaTime;
		
		if (confusionCount < 0) {
			RemoveConfusedState();
		}
		
		ourController.ourRigidbody.velocity = Vector3.Lerp(ourController.ourRigidbody.velocity, Vector3.zero, 0.03f);
	}
	
	void RemoveConfusedState() {
		confusionState = ConfusionState.Fine;
		
		if (ConfusedFX != null) {
			ConfusedFX.SetActive(false);
		}
	}
}
