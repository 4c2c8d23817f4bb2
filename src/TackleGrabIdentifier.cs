/*
 * Shows a ring that follows a tackler. The ring shrinks from scale 6 at moveSpeed per unscaled
 * second until it falls below 0.5 and enters the "zone", where a countdown starts. Running out of
 * time, or shrinking to 0.3 or less, ends the tackle through the tackler's controller and calls
 * Failed. Success and Failed are also called from outside. Failed fades the ring out through the
 * Hide coroutine, which ends in SwitchOff, and GoTackle restarts the sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TackleGrabIdentifier : MonoBehaviour 
{
	public Mother mother;
	public Transform ourTransform;
	public Image theRing;
	public CanvasGroup ourCanvasGroup;
	public Color normalColour;
	public Color inZoneColour;
	public Color failedColour;
	public Color successColour;
	public bool isInZone;
	private ObjectController target;
	public ParticleSystem TackleGoodFX;

	private float zoneCount;

	Vector3 vel;

	bool shouldMove = true;

	public float moveSpeed = 5.0f;

	float zoneCountMax = 1.0f;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(target == null)
		{
			ourCanvasGroup.alpha = 0;
			return;
		}

		ourTransform.position = target.ourTransform.position;

		if(shouldMove)
		{
			ourCanvasGroup.alpha = 1;
			float v = ourTransform.localScale.x;
			// Unscaled time keeps the shrink speed the same when the game's time scale is changed.
			v -= moveSpeed * Time.unscaledDeltaTime;
			
			// Entering the zone stops further shrinking. Reaching 0.3 in the same frame takes a
			// single step over 0.2, which at moveSpeed 5 means a frame longer than 0.04 s.
			if(v < 0.5f)
			{
				if(!isInZone)
				{
					theRing.color = inZoneColour;
				}

				isInZone = true;
				shouldMove = false;
			}
			
			if(v <= 0.3f)
			{
				target.tackleController.EndTackleBT();
				Failed(true);
			}

			ourTransform.localScale = new Vector3(v,v,1);
		}

		if(isInZone)
		{
			// zoneCount is the time window in seconds for the tackle, set by GoTackle.
			zoneCount -= 1 * Time.unscaledDeltaTime;

			if(zoneCount <= 0)
			{
				target.tackleController.EndTackleBT();
				Failed(true);
			}
		}
	}

	public void GoTackle(ObjectController theTackler,float TackleEvadeSkill)
	{
		target = theTackler;
		theRing.color = normalColour;
		shouldMove = true;
		// A fade-out still running from an earlier tackle is stopped so it cannot call SwitchOff
		// mid-tackle.
		StopCoroutine("Hide");
		// The stopped fade-out never reaches SwitchOff, so the ring is put back to 6 here.
		ourTransform.localScale = new Vector3(6,6,1);
		
		isInZone = false;
		// Sums two mapped values: the evade skill and the tackler team's TackleFear, each mapped
		// from 0–1 to the range given by 1 and 0.2. The sum is then mapped from 0.4–2 into the
		// window range given by 0.7 and 0.05.
		float specificTackleSkill = 
			Maths.GetFloatAsBetween(TackleEvadeSkill,0,1,1,0.2f) + Maths.GetFloatAsBetween(mother.teamManager.teams[theTackler.ourTeam].ourTeamProfile.TackleFear,0,1,1,0.2f);

		zoneCount = Maths.GetFloatAsBetween(specificTackleSkill,0.4f,2,0.7f,0.05f);
	}
	
	public void SwitchOff()
	{
		ourTransform.localScale = new Vector3(6,6,1);
		ourCanvasGroup.alpha = 0;

		target = null;
	}
	
	public void Failed(bool DidNotComplete)
	{
		AudioController.Play("TackleFail");
		// An incomplete attempt turns the ring fully transparent. An explicit fail shows
		// failedColour instead.
		theRing.color = DidNotComplete ? new Color(0,0,0,0) : failedColour;
		shouldMove = false;
		StartCoroutine("Hide");
		
		isInZone = false;
	}
	
	public void Success()
	{
		Instantiate(TackleGoodFX,target.ourTransform.position,Quaternion.identity);
		AudioController.Play("TackleSuccess");
		mother.ShakeCam(0);
		theRing.color = successColour;
		shouldMove = false;
		ourTransform.localScale = new Vector3(0.4f,0.4f,1);
		SwitchOff();
		isInZone = false;

		if(mother.GetGameMode() != GameMode.Training)
			AchievementManager.UnlockAchievement("LovelyTackle");
	}
	
	/// <summary>
	/// Each frame the alpha eases 10% toward 0 and the scale eases toward 1.5× its starting size.
	/// Once alpha is 0.05 or less, SwitchOff resets the ring.
	/// </summary>
	IEnumerator Hide()
	{
		Vector3 ScaleAtHide = ourTransform.localScale;

		while(ourCanvasGroup.alpha > 0.05f)
		{
			ourCanvasGroup.alpha = Mathf.Lerp(ourCanvasGroup.alpha,0,0.1f);
			ourTransform.localScale = Vector3.Lerp(ourTransform.localScale,ScaleAtHide * 1.5f, 0.01f);

			yield return null;
		}
		
		SwitchOff();
	}
}
