/*
 * Fills in the goal banner, unlocks achievements and loads scenes by name. DoGoal picks the
 * subtitle by whether team matches the player team, unlocking "GotUmp" and, at goalCount 3,
 * "HatTrick" when it does not. An own goal, where lastOwnerTeam equals team, overrides the
 * subtitle and prefixes "OWN" to the main text. The banner then shows as the "GOAL" element for 3
 * seconds.
 */
using UnityEngine;
using MEC;
using UnityEngine.Rendering;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour 
{

    public TeamManager teamManager;
    public EMOpenCloseMotion GoalScored;
    public TextMeshProUGUI GoalText;
    public TextMeshProUGUI GoalTextAdditional;

    public EMOpenCloseMotion ScoreHolder;


    public Mother mother;
	// Use this for initialization

	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
        
    }

    public void DoLoadScene(string s)
    {
        SceneManager.LoadScene(s);
    }

    public void DoGoal(int team, int goalCount, int lastOwnerTeam)
    {

        if(team!=teamManager.playerTeam)
        {
            GoalTextAdditional.text = "CONGRATULATIONS YOU'VE DONE";

            AchievementManager.UnlockAchievement("GotUmp");

            if (goalCount == 3)
            {
                AchievementManager.UnlockAchievement("HatTrick");
            }
        }
        else
        {
            GoalTextAdditional.text = "OH NO THE ENEMY HAS DONE";
        }

        // Checked after the first branch so that its text replaces the one set there.
        if(lastOwnerTeam==team)
        {
            if(team!=teamManager.playerTeam)
            {
                GoalTextAdditional.text = "HA HA, THEY DONE AN";
            }
            else
            {
                GoalTextAdditional.text = "YOU FOOL THAT WAS AN";
            }
            Debug.Log("OWN GOAL");
        }

        if (goalCount==1)
        {
            if(team!=teamManager.playerTeam)
            {
                GoalText.text = "A GOAL!";
            }
            else
            {
                GoalText.text = "A GOAL!";
            }

            if(lastOwnerTeam==team)
            {
                 GoalText.text = "OWN GOAL";
            }
        }
        else
        {
            // For example, goalCount 2 gives "2 GOALS!", or "OWN 2 GOALS" for an own goal.
            GoalText.text = goalCount + " GOALS!";

            if(lastOwnerTeam ==team)
            {
                GoalText.text = "OWN " +goalCount + " GOALS";
            }
        }
        mother.camStateMgr.DisplayElement("GOAL", 3f);
    }

    public void HighlightScoreHolder()
    {
        ScoreHolder.OpenClose(true);
    }
}
