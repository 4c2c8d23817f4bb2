/*
 * Draws the marker for the currently controlled player. When any enabled body renderer is visible,
 * the panel follows the player on screen. Otherwise the panel hides and a team-coloured arrow sits
 * at the screen edge, pointing from the camera toward the player. Update also fades the panel by
 * game state, shows dash indicators when dash is unlocked and the player can dash with the ball,
 * fills the arrow by sprint boost, and names the player in Story mode.
 */
using UnityEngine;

using TMPro;
using UnityEngine.UI;

public class CurrentPlayerOffscreen : MonoBehaviour {

	public Mother mother;

	public Image ArrowBit;
	public Image ArrowColour;
	public CanvasGroup ArrowColourGroup;

	public CanvasGroup ourCanvasGroup;
	public TextMeshProUGUI theText;
	public TextMeshProUGUI playerName;

	public RectTransform ourTransform;
	public RectTransform arrowLocator;

	public CanvasGroup arrowLocatorCanvasGroup;
	public Image arrowLocTeamCol;

	public Team ourTeam;

	public CanvasGroup leftDashIndicator;
	public CanvasGroup rightDashIndicator;

	private bool hasResetColours;

	private float zRotOnScreen;

	public float scale;
	public float speed;
	public float magnitude;
	public float startMagnitude;
	public float arrowRotOffset;

	public float RawDistMultiplier = 150;

	// Use this for initialization
	void Start () 
	{

	}

	public void Setup(Team t)
	{
		ourTeam = t;
		ArrowColour.color = t.ourTeamProfile.teamColour;
		arrowLocTeamCol.color = t.ourTeamProfile.teamColour;
	}

	// Update is called once per frame
	void Update () 
	{
		if (mother.teamManager.currentControlledPlayer == null)
		{
			ourCanvasGroup.alpha = 0f;
			return;
		}

		ArrowColour.color = mother.teamManager.currentControlledPlayer.jerseyColour;

		bool isVisible = false;

		foreach (ObjectBodyManager b in mother.teamManager.currentControlledPlayer.bodyHolder.allBodyManagers)
		{
			if (b.ourRenderer.enabled)
				isVisible = b.ourRenderer.isVisible;
		}

		if (mother.gameStateMgr.currentGameState == GameState.Gameplay || mother.gameStateMgr.currentGameState == GameState.WaitingForKickOff || mother.gameStateMgr.currentGameState == GameState.Penalty_waitingForInput) {
			ourCanvasGroup.alpha = Mathf.Lerp (ourCanvasGroup.alpha, 1f, 0.1f);
		} else {
			ourCanvasGroup.alpha = Mathf.Lerp (ourCanvasGroup.alpha, 0f, 0.1f);
		}

		if (isVisible) {
			HandlePlayerOnscreen ();
		} else {
			HandlePlayerOffscreen ();
		}

		// This runs after the offscreen handler, so outside Gameplay the locator arrow stays
		// hidden even when the player is offscreen.
		if (mother.gameStateMgr.currentGameState != GameState.Gameplay) {
			arrowLocatorCanvasGroup.alpha = 0f;
		}

		if (mother.teamManager.currentControlledPlayer.ballManager.ourBall != null) {
			if (mother.teamManager.currentControlledPlayer.objectDash.canDash) {
				leftDashIndicator.alpha = 1f;
				rightDashIndicator.alpha = 1f;
			} else {
				leftDashIndicator.alpha = 0f;
				rightDashIndicator.alpha = 0f;
			}
		} else {
			leftDashIndicator.alpha = 0f;
			rightDashIndicator.alpha = 0f;
		}

		if (!mother.skillsManager.DashUnlocked())
		{
			leftDashIndicator.alpha = 0f;
			rightDashIndicator.alpha = 0f;
		}

		if (mother.skillsManager.SprintUnlocked ()) {
			// Passes the sprint boost with the range 1 to sprintSpeedMax and the target range 0 to
			// 1 for the fill amount; without sprint the arrow is always full.
			ArrowColour.fillAmount = Maths.GetFloatAsBetween (mother.teamManager.currentControlledPlayer.objectSprint.GetSprintBoostAmount (), 1f, mother.teamManager.currentControlledPlayer.objectSprint.sprintSpeedMax, 0, 1);
		} else {
			ArrowColour.fillAmount = 1f;
		}

		if (mother.GetGameMode () == GameMode.Story) {
			int team = mother.teamManager.currentControlledPlayer.ourTeam;
			int index = mother.teamManager.currentControlledPlayer.ourNumber;

			// ourNumber is 1-based: number 3 reads the third name and shows it as NAME [3].
			playerName.text = mother.teamManager.teams [team].ourTeamProfile.AllPlayerNames[index - 1].ToUpper () + " [" + index + "]";
		}
	}

	void HandlePlayerOnscreen()
	{
		// Only in the states the panel fades in for; in others the fade above leads.
		if (mother.gameStateMgr.currentGameState == GameState.Gameplay || mother.gameStateMgr.currentGameState == GameState.WaitingForKickOff || mother.gameStateMgr.currentGameState == GameState.Penalty_waitingForInput)
			ourCanvasGroup.alpha = 1f;
		arrowLocatorCanvasGroup.alpha = 0f;

		Vector3 offset = new Vector3 (0, 0, -1.5f);

		// Beyond 3 units the marker closes 40% of the gap each frame; within 3 it snaps to the
		// player, offset 1.5 back on z.
		if (Vector3.Distance (ourTransform.position, mother.teamManager.currentControlledPlayer.ourTransform.position) > 3f) {
			ourTransform.position = Vector3.Lerp (ourTransform.position, mother.teamManager.currentControlledPlayer.ourTransform.position + offset, 0.4f);
		} else {
			ourTransform.position = mother.teamManager.currentControlledPlayer.ourTransform.position + offset;
		}
	}

	void HandlePlayerOffscreen()
	{
		ourCanvasGroup.alpha = 0f;
		arrowLocatorCanvasGroup.alpha = 1f;

		Vector3 currentPos = mother.teamManager.currentControlledPlayer.ourTransform.position;
		Vector3 camPos = mother.proCam.transform.position;

		// Flattening y keeps the direction in the ground plane, so only x and z steer the arrow.
		currentPos.y = 0;
		camPos.y = 0;

		Vector3 dir = currentPos - camPos;
		Vector3 normDir = dir.normalized;

		// Clamping each component to ±0.95 trims only near-axis directions: straight right (1,0,0)
		// becomes 0.95, while a diagonal at 0.707 is unchanged.
		float showingBoarder = 0.95f;

		if (normDir.x < -showingBoarder)
			normDir.x = -showingBoarder;
		if (normDir.x > showingBoarder)
			normDir.x = showingBoarder;
		if (normDir.y < -showingBoarder)
			normDir.y = -showingBoarder;
		if (normDir.y > showingBoarder)
			normDir.y = showingBoarder;
		if (normDir.z < -showingBoarder)
			normDir.z = -showingBoarder;
		if (normDir.z > showingBoarder)
			normDir.z = showingBoarder;

		// The camera's x and z become the locator's x and y, pushed along the direction by
		// RawDistMultiplier; at 150, straight right places it 142.5 units over.
		Vector3 goalPos = new Vector3(mother.proCam.transform.position.x, mother.proCam.transform.position.z, 0) + new Vector3 (normDir.x, normDir.z, 0) * RawDistMultiplier;
		goalPos.z = 0;

		arrowLocator.localPosition = goalPos;

		// The angle is measured in the ground plane, so a player straight ahead on +z gives 90
		// degrees before arrowRotOffset is added.
		float angle = Mathf.Atan2(currentPos.z - camPos.z, currentPos.x - camPos.x);
		angle = angle * (180 / (float) System.Math.PI);

		arrowLocator.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, angle + arrowRotOffset));
	}
}
