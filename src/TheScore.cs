/*
 * Scoreboard header. Once gameplay starts outside training, it fills both team labels with the
 * short names and colours of the team manager's first two teams.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TheScore : MonoBehaviour {

    public TextMeshProUGUI Team1;
    public TextMeshProUGUI Team2;
    
    public Image Team1bg;
    public Image Team2bg;

    public TeamProfile TeamProfile1;
    public TeamProfile TeamProfile2;

    public Mother mother;

    private bool doneNames;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {

        //fuck OFF
        if (mother.IsTraining())
        {
            return;
        }

        // Every other game state is skipped, so the labels keep their existing text until gameplay
        // begins.
        if(mother.gameStateMgr.currentGameState != GameState.Gameplay)
        {
            return;
        }

        //only do this once per match
        if (!doneNames)
        {
            Team1.text = mother.teamManager.teams[0].ourTeamProfile.TinyTeamName;
            Team2.text = mother.teamManager.teams[1].ourTeamProfile.TinyTeamName;
            Team1bg.color = mother.teamManager.teams[0].ourTeamProfile.teamColour;
            Team2bg.color = mother.teamManager.teams[1].ourTeamProfile.teamColour;
            // doneNames is only ever set to true, so the names are written once for the life of
            // this component.
            doneNames = true;
        }
	}
}
