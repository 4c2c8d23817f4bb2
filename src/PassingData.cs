/*
 * Each frame, draws a pass-aim line from the controlled player toward that player's current pass
 * candidate and puts a circle image on the candidate. It does this only when passing is unlocked
 * and the controlled player holds the ball and has a candidate. Otherwise both visuals are hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;

public class PassingData : MonoBehaviour 
{
	public VectorObject2D theLine;
	public Mother mother;
	public Image theCircle;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each guard hides both the line and the circle before returning, so neither visual is
		// left over from an earlier frame.
		if(!mother.skillsManager.PassingUnlocked())
		{
			theLine.enabled = false;
			theCircle.enabled = false;
			return;
		}

		if(mother.teamManager.currentControlledPlayer == null)
		{
			theLine.enabled = false;
			theCircle.enabled = false;
			return;
		}

		
		if(mother.teamManager.currentControlledPlayer.ballManager.ourBall == null)
		{
			theLine.enabled = false;
			theCircle.enabled = false;
			return;
		}

		ObjectController newTarget = mother.teamManager.currentControlledPlayer.ballManager.PassCandidate;
		
		if(newTarget == null)
		{
			theLine.enabled = false;
			theCircle.enabled = false;
			return;
		}
		
		theLine.enabled = true;

		Vector3 pos = mother.teamManager.currentControlledPlayer.ourTransform.position;
		// The line object sits at the player, so its second point is an offset from the player
		// rather than a world position.
		theLine.transform.position = pos;


		
		Vector3 otherPos = mother.teamManager.currentControlledPlayer.ballManager.PassCandidate.ourTransform.position;
		Vector2 dif = new Vector2(pos.x,pos.z) - new Vector2(otherPos.x,otherPos.z);
		
		// The four sign checks together turn pos minus otherPos into otherPos minus pos on the XZ
		// plane. For example, with pos.x 0 and otherPos.x 4, dif.x is -4 and is flipped to 4. An
		// axis with equal values stays 0.
		if(otherPos.x > pos.x)
		{
			if(dif.x < 0)
			{
				dif.x = dif.x * -1;
			}
		}

		if(otherPos.x < pos.x)
		{
			if(dif.x > 0)
			{
				dif.x = dif.x * -1;
			}
		}

		if(otherPos.z > pos.z)
		{
			if(dif.y < 0)
			{
				dif.y = dif.y * -1;
			}
		}
		
		if(otherPos.z < pos.z)
		{
			if(dif.y > 0)
			{
				dif.y = dif.y * -1;
			}
		}
		
		// Pitch X and Z become the line's 2D X and Y.
		theLine.vectorLine.points2[1] = dif;

		theLine.vectorLine.Draw();
		
		theCircle.enabled = true;
		theCircle.transform.position = otherPos;

	}
}
