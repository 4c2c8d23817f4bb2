/*
 * Tracks whether a player has been knocked down. Damage sets the Damaged state for DamageTime
 * seconds, pauses the beat, and dims an overlay for an input-controlled player. Update then counts
 * down and damps velocity until the state returns to Fine. Other components such as BallFinder and
 * ObjectAI check healthState and skip their work while Damaged.
 */
using UnityEngine;
using System.Collections;

public class Health : MonoBehaviour
{
	public HealthState healthState;
    float damageCount;
    public float DamageTime = 3f; // seconds
	
	public BodyHolder ourBodyHolder;
	public Rigidbody ourRigidbody;
	public GameObject DamagedFX;
	
	// Use this for initialization
	void Start ()
	{
	}	
	
	// Update is called once per frame
	void Update ()
	{
        if (healthState == HealthState.Damaged) {
            HandleDamage();
        }
	}
	
    public void Damage(Vector3 currentVel) {
        healthState = HealthState.Damaged;
        // Calling Damage again while damaged restarts the full countdown.
        damageCount = DamageTime;
		
		// Bump the velocity in the opposite direction.
		ourRigidbody.velocity = new Vector3(currentVel.x *- 1f, 0f, currentVel.z * -1f);	
		
		ourBodyHolder.controller.mother.bulletTimeManager.PauseBeat(0.15f);
		
		if (DamagedFX != null) {
			DamagedFX.SetActive(true);
		}
		
		if (ourBodyHolder.controller.UnderInputControl) {
			ourBodyHolder.controller.mother.healthOverlay.Amount = 0.3f;
		}
    }
	
    void HandleDamage() {
		
        damageCount -= 1f * Time.deltaTime;

        if (damageCount < 0) {
		    RemoveDamagedState();
        }
		
		// Each frame moves 2.5% of the way toward rest, so the slowdown depends on frame rate.
		ourRigidbody.velocity = Vector3.Lerp(ourRigidbody.velocity, Vector3.zero, 0.025f);
    }

    void RemoveDamagedState() {
        healthState = HealthState.Fine;
		
		if (DamagedFX != null) {
			DamagedFX.SetActive(false);
		}
    }	
	
	IEnumerator ReturnJerseyColour() {
		yield return new WaitForSeconds(0.1f);
		ourBodyHolder.SetColours(ourBodyHolder.controller.jerseyColour, ourBodyHolder.controller.skinColour, ourBodyHolder.controller.hairColour);
	}
}
