/*
 * Holds the squad screen's player buttons in roster order, plus a map from each button to its
 * pitch marker; SquadMgmtManager fills both.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;

public class TeamList : MonoBehaviour 
{
	public List<Button> playerButtons;
	public Dictionary<Button, DraggableObject> playerMap;
}
