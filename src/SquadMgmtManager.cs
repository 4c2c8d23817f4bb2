/*
 * Shows a squad screen where the player team's positions appear as draggable markers on a pitch
 * diagram, next to faded markers for the next opponent. Once league data exists, Update builds the
 * markers once. Every frame it then rebuilds the name list and records which marker is being
 * dragged. ClickedBack converts the marker positions back into pitch offsets, saves the teams and
 * closes the screen. TeamList's buttons are mapped one-to-one onto the player markers.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using Vectrosity;

public class SquadMgmtManager : MonoBehaviour 
{
	public Mother mother;
	public Canvas myCanvas;
	public CanvasGroup canvasGroup;
	private bool createdDraggables;
	public List<DraggableObject> playerTeamDraggables;
	public List<DraggableObject> enemyTeamDraggables;
	public DraggableObject draggablePrefab;
	public Transform pitchDiagram;
	public TextMeshProUGUI teamList;
	public TextMeshProUGUI frontPageTeamList;
	public VectorObject2D theHighlightLine;
	public TeamList teambuttonList;
	public Button squadButton;
	private DraggableObject currentDrag;

	// Use this for initialization
	void Start () 
	{
		SetTo(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Nothing is built until the league has a player team, which can happen some frames after
		// Start.
		if(mother.theLeagues.playerTeamInfo == null)
		{
			return;
		}

		if(!createdDraggables)
		{
			createdDraggables = true;
			CreateDraggables();
		}

		SetupTeamList();

		// If several markers report being dragged, the last one in the list wins.
		currentDrag = null;

		foreach(DraggableObject doo in playerTeamDraggables)
		{
			if(doo.beingDragged)
			{
				currentDrag = doo;
			}
		}
	}
	
	private void CreateDraggables()
	{
		SetupDraggables(mother.theLeagues.playerTeamInfo.ourTeamProfile,playerTeamDraggables,true, true);
		SetupDraggables(mother.theLeagues.nextEnemyTeamInfo.ourTeamProfile, enemyTeamDraggables, false, false);
		
		foreach(DraggableObject doo in enemyTeamDraggables)
		{
			Color c = doo.ourImage.color;
			c.a = 0.25f;
			doo.ourImage.color = c;
		}
	}

	/// <summary>
	/// Makes playersPerTeam − 1 markers. The last slot, which the list labels as goalkeeper (G),
	/// gets no marker. When isActive is true, this also replaces TeamList's button-to-marker map.
	/// </summary>
	private void SetupDraggables(TeamProfile tp, List<DraggableObject> addToList,bool isActive, bool flipy)
	{
		if(isActive)
		{
			teambuttonList.playerMap = new Dictionary<Button, DraggableObject>();
		}
		
		for(int i = 0; i  < mother.teamManager.playersPerTeam-1; i++)
		{
			DraggableObject newDoo = Instantiate(draggablePrefab,transform.position,Quaternion.identity);
			
			newDoo.transform.SetParent(pitchDiagram);
			
			Vector3 pos;
			pos = tp.PlayerPosOffsets[i];
			// Pitch X and Z become diagram X and Y, scaled by 2.75. For example, offset (1, 0, 2)
			// becomes (2.75, 5.5, 0).
			Vector3 diaPos = new Vector3(pos.x, tp.PlayerPosOffsets[i].z,0) * 2.75f;

			diaPos.z = 0;

			if(flipy)
			{
				// The player team's diagram Y is negated, so for example (2.75, 5.5) becomes
				// (2.75, -5.5).
				diaPos.y = diaPos.y * -1;
			}

			newDoo.transform.localPosition = diaPos;
			
			newDoo.myCanvas = myCanvas;
			
			newDoo.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		
			newDoo.transform.localScale = Vector3.one;
			
			newDoo.ourImage.color = tp.teamColour;
			
			newDoo.ourText.text = (i+1).ToString();

			newDoo.isActive = isActive;
			newDoo.AnchorPoint = pitchDiagram.position;

			newDoo.StartStoringSafePos();
			newDoo.positionInList = i;
		
			if(isActive)
			{
				// Needs playerButtons to hold at least playersPerTeam − 1 buttons. Button i maps
				// to marker i.
				teambuttonList.playerMap.Add(teambuttonList.playerButtons[i],newDoo);
			}

			addToList.Add(newDoo);
		}
	}


	/// <summary>
	/// Needs playerButtons and AllPlayerNames to hold at least playersPerTeam entries. Index 0 is
	/// tagged captain and the last index goalkeeper.
	/// </summary>
	private void SetupTeamList()
	{
		TeamProfile tp = mother.theLeagues.playerTeamInfo.ourTeamProfile;

		teamList.text = "<u>" + tp.TeamName.ToUpper() + " (" + tp.TinyTeamName.ToUpper() + ")</u>\n";

		for(int i = 0; i < mother.teamManager.playersPerTeam; i++)
		{
			string cap = i == 0 ? " (C)" : string.Empty;
			string gk = i == mother.teamManager.playersPerTeam - 1 ? " (G)" : string.Empty;

			// The row whose index matches the dragged marker's positionInList is wrapped in bold
			// tags.
			string bpre = currentDrag == null ? string.Empty : currentDrag.positionInList == i ? "<b>  " : string.Empty;
			string bpost = currentDrag == null ? string.Empty : currentDrag.positionInList == i ? "</b>" : string.Empty;

			// Each button's label is written first and then appended to the full list, so both
			// show the same text.
			teambuttonList.playerButtons[i].GetComponentInChildren<TextMeshProUGUI>().text = bpre + (i + 1).ToString() + ". " + tp.AllPlayerNames[i].ToUpper() + cap + gk + bpost;
			teamList.text += teambuttonList.playerButtons[i].GetComponentInChildren<TextMeshProUGUI>().text + "\n";
		}

		frontPageTeamList.text = teamList.text;
	}

	public void SetTo(bool on)
	{
		canvasGroup.alpha = on ? 1 : 0;
		canvasGroup.interactable = on ? true : false;
		canvasGroup.blocksRaycasts = on ? true : false;

		if(on)
		{
			FirstSelectedButton.DoFirstSelect(gameObject);
		}
	}

	public void Open()
	{
		SetTo(true);
	}

	/// <summary>
	/// Reverses the mapping in SetupDraggables. For example, diagram (2.75, -5.5) gives z = 5.5 and
	/// y = 0, and multiplying by 0.3636… (about 1/2.75) gives back (1, 0, 2).
	/// </summary>
	public void ClickedBack()
	{
		for(int i = 0; i  < mother.teamManager.playersPerTeam-1; i++)
		{
			Vector3 mapPos = playerTeamDraggables[i].transform.localPosition;
		
			mapPos.z = mapPos.y;

			mapPos.z = mapPos.z * -1;

			mapPos.y = 0;
			
			mother.theLeagues.playerTeamInfo.ourTeamProfile.PlayerPosOffsets[i] = convertMapToPitchCoords(mapPos);
		}

		// The offsets are written into the player team's profile first, so the save includes them.
		mother.theLeagues.teamGenerator.SaveTeams();
		SetTo(false);

		EventSystem.current.SetSelectedGameObject(squadButton.gameObject);
	}

	private Vector3 convertMapToPitchCoords(Vector3 mapPos)
	{
		return mapPos * 0.3636363636f;
	}

	private void HandleHighlightLine()
	{
		if(currentDrag == null)
		{
			theHighlightLine.enabled = false;
			return;
		}

		theHighlightLine.enabled = true;

		Vector3 pos = teamList.transform.localPosition;
		
		Vector3 otherPos = currentDrag.transform.localPosition;
		Vector2 dif = new Vector2(pos.x,pos.z) - new Vector2(otherPos.x,otherPos.z);
		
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
		
		// Draws from the line's origin to the dragged marker's local X and Y.
		theHighlightLine.vectorLine.points2[0] = Vector2.zero;
		theHighlightLine.vectorLine.points2[1] = new Vector2(otherPos.x,otherPos.y);
		
		theHighlightLine.vectorLine.Draw();
	}
}
