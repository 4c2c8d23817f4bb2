/*
 * Runs a training screen where club funds buy random stat increases for the player's team. Start
 * loads the saved balance; Update eases warning feedback back to normal, mirrors slider values
 * from the first league team display, and links train buttons to attribute sliders. Train checks
 * the cost, raises one random stat below 1 within the chosen discipline by 0.1 to 0.2, shows a
 * popup, deducts the cost, and saves both funds and teams. IncreaseAStat picks the stat and
 * IncreaseActual writes it to the shared TeamProfile.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a stat name with its current value so IncreaseAStat can collect candidates and pick one by
/// index.
/// </summary>
[System.Serializable]
public class Stat
{
	public string name;
	public float amount;
	public Stat(string s, float a)
	{
		name = s;
		amount = a;
	}
}

public class TheGym : MonoBehaviour {

	public List<Slider> allSliders;
	public List<Button> allButtons;
	public List<TrainButton> allTrainButtons;
	public TheLeagues leagues;
	public TeamProfileDataDisplay playerTeamProfileDisplay;
	public StatIncrease statPrefab;
	public TMPro.TextMeshProUGUI goalsToSpendText;
	public TMPro.TextMeshProUGUI clubFunds;
	/// <summary>
	/// Spendable balance shown with a £ prefix; Start replaces the initial 10 with the saved value,
	/// or 0 when no save entry exists.
	/// </summary>
	int GoalsToSpend = 10;
	/// <summary>
	/// Bounds for the random increase, reset on every IncreaseActual call.
	/// </summary>
	private float MinStatIncrease = 0.1f;
	private float MaxStatIncrease = 0.2f;
	/// <summary>
	/// Baseline font size and background colour are captured in Start so Update can ease back to
	/// them after Train flashes its red warning.
	/// </summary>
	private float initialGoalsFontSize;
	public Transform statSpawnPos;
	public UnityEngine.UI.Image availableFundsBG;
	private Color availableFundsCol;

	void Start()
	{
		int val = 0;
		if(ES2.Exists("TeamProfiles.txt?tag=GoalsToSpend")) val = ES2.Load<int> ("TeamProfiles.txt?tag=GoalsToSpend");
		GoalsToSpend = val;

		initialGoalsFontSize = goalsToSpendText.fontSize;
		availableFundsCol = availableFundsBG.color;
	}

	// Update is called once per frame
	void Update () 
	{

		// Each frame closes 7% of the remaining gap; for example, a size of 20 easing toward 30
		// becomes 20.7 on the first frame.
		goalsToSpendText.fontSize = Mathf.Lerp (goalsToSpendText.fontSize, initialGoalsFontSize, 0.07f);
		goalsToSpendText.color = Color.Lerp (goalsToSpendText.color, Color.black, 0.07f);

		availableFundsBG.color = Color.Lerp (availableFundsBG.color, availableFundsCol, 0.07f);

		// Waits until the leagues hold at least one team display, since GetTeamData reads index 0.
		if(leagues.TeamProfileDisplays.Count > 0)
			GetTeamData ();

		// The "#,###" format gives an empty string for 0, which is why zero gets its own text
		// below.
		goalsToSpendText.text = "£" + GoalsToSpend.ToString ("#,###");
		if (GoalsToSpend == 0)
			goalsToSpendText.text = "£0,000,000";

		//player team
		if (playerTeamProfileDisplay != null) {
			TeamProfile profile = playerTeamProfileDisplay.currentTeamProfile;

			//go through the attribute sliders
			for(int i = 0; i < playerTeamProfileDisplay.sliders.Count; i ++)
			{
				// Sliders, buttons and train buttons are matched by index; a hard value of 1 or
				// more disables the matching button.
				if (playerTeamProfileDisplay.sliders [i].hardValue >= 1f)
					allButtons [i].interactable = false;

				// Links each train button to its slider once, so TrainButton can price itself from
				// the slider's hard value.
				if(allTrainButtons[i].ourAttributeSlider == null) allTrainButtons[i].ourAttributeSlider = playerTeamProfileDisplay.sliders[i];
			}
			
		}
	}

	/// <summary>
	/// Falls back to the first league team display as the player's team, then copies its slider
	/// values into this screen's sliders, index by index.
	/// </summary>
	void GetTeamData()
	{
		//grab the actual stats from the main team
		if (playerTeamProfileDisplay == null) {
			playerTeamProfileDisplay = leagues.TeamProfileDisplays [0];
		}


		for (int i = 0; i < allSliders.Count; i ++) 
			allSliders [i].value = playerTeamProfileDisplay.sliders [i].ourSlider.value;


	}

	/// <summary>
	/// Called with the pressed train button; the button's GameObject name selects the discipline in
	/// IncreaseAStat.
	/// </summary>
	public void Train(TrainButton g)
	{
		// With no funds or too little, flashes the text and background red and enlarges the font,
		// which Update then eases back.
		if(GoalsToSpend <= 0 || g.ourCost > GoalsToSpend)
		{
			goalsToSpendText.color = Color.red;
			availableFundsBG.color = Color.red;
			goalsToSpendText.fontSize = 20f;
			return;
		}




		string discipline = g.name;
		// The popup is parented here and moved over the pressed button; Setup receives the raised
		// stat's name plus a suffix.
		StatIncrease currentStat = Instantiate(statPrefab, transform.position, Quaternion.Euler(new Vector3(90,0,0)));
		currentStat.transform.SetParent (transform);
		currentStat.transform.localScale = Vector3.one;
		currentStat.transform.position = g.transform.position;
		currentStat.Setup (IncreaseAStat(discipline) + " INCREASED");

		GoalsToSpend -= g.ourCost;

		// "#,##0" shows zero as 0; for example, 12500 becomes "£12,500".
		clubFunds.text = "£" + GoalsToSpend.ToString ("#,##0");

		// The balance is saved under the same key Start reads, then the teams are saved so the
		// raised stat persists.
		ES2.Save (GoalsToSpend, "TeamProfiles.txt?tag=GoalsToSpend");

		leagues.teamGenerator.SaveTeams ();
	}

	/// <summary>
	/// Collects the discipline's stats that are still below 1, picks one uniformly, applies the
	/// raise through IncreaseActual, and returns its name for the popup.
	/// </summary>
	string IncreaseAStat(string discipline)
	{
		Debug.Log (discipline);
		List<Stat> availableSkills = new List<Stat> ();

		TeamProfile profile = playerTeamProfileDisplay.currentTeamProfile;

		// Example: "BallSkills" with KickStrength 1.0, Aftertouch 0.4 and Accuracy 0.9 offers only
		// Aftertouch and Accuracy.
		switch (discipline) {
		case "TeamSkill":
			if(profile.Teamplay < 1f)
				availableSkills.Add(new Stat("Teamplay", profile.Teamplay));
			if(profile.Spread < 1f)
				availableSkills.Add(new Stat("Spread", profile.Spread));
			if(profile.StrikerResponse < 1f)
				availableSkills.Add(new Stat("StrikerResponse", profile.StrikerResponse));
			if(profile.BlockerResponse < 1f)
				availableSkills.Add(new Stat("BlockerResponse", profile.BlockerResponse));
			if(profile.Cool < 1f)
				availableSkills.Add(new Stat("Cool", profile.Cool));
			if(profile.Aggression < 1f)
				availableSkills.Add(new Stat("Aggression", profile.Aggression));
			break;
		case "Stamina":
			if(profile.Speed < 1f)
				availableSkills.Add(new Stat("Speed", profile.Speed));
			break;
		case "BallSkills":
			if(profile.KickStrength < 1f)
				availableSkills.Add(new Stat("KickStrength", profile.KickStrength));
			if(profile.Aftertouch < 1f)
				availableSkills.Add(new Stat("Aftertouch", profile.Aftertouch));
			if(profile.Accuracy < 1f)
				availableSkills.Add(new Stat("Accuracy", profile.Accuracy));
			break;
		case "TackleSkill":
			if(profile.TacklePossessionSkill < 1f)
				availableSkills.Add(new Stat("TacklePossessionSkill", profile.TacklePossessionSkill));
			if(profile.TacklePossessionEvade < 1f)
				availableSkills.Add(new Stat("TacklePossessionEvade", profile.TacklePossessionEvade));
			if(profile.TackleFear < 1f)
				availableSkills.Add(new Stat("TackleFear", profile.TackleFear));
			if(profile.BaseMarkResponsiveness < 1f)
				availableSkills.Add(new Stat("BaseMarkResponsiveness", profile.BaseMarkResponsiveness));
			if(profile.Intimidation < 1f)
				availableSkills.Add(new Stat("Intimidation", profile.Intimidation));
			break;
		case "GoldkeeperSkill":
			if(profile.GoalieRetrieveDist < 1f)
				availableSkills.Add(new Stat("GoalieRetrieveDist", profile.GoalieRetrieveDist));
			if(profile.GoalieSpeedMultiplier < 1f)
				availableSkills.Add(new Stat("GoalieSpeedMultiplier", profile.GoalieSpeedMultiplier));
			if(profile.GoalieBallFinderSkill < 1f)
				availableSkills.Add(new Stat("GoalieBallFinderSkill", profile.GoalieBallFinderSkill));
			if(profile.GoalieIneptitude < 1f)
				availableSkills.Add(new Stat("GoalieIneptitude", profile.GoalieIneptitude));
			if(profile.GoalieResponse < 1f)
				availableSkills.Add(new Stat("GoalieResponse", profile.GoalieResponse));
			break;
		
		}

		Debug.Log (availableSkills.Count);
		//pick a random one
		int i = UnityEngine.Random.Range (0, availableSkills.Count);
		IncreaseActual (availableSkills [i].name);
		return availableSkills [i].name;
	}

	/// <summary>
	/// Adds a random 0.1 to 0.2 to the named field of the shared TeamProfile; a stat can end above
	/// 1 (0.95 + 0.15 = 1.1), which keeps it out of later picks. A name matching no case changes
	/// nothing.
	/// </summary>
	void IncreaseActual(string s)
	{
		MinStatIncrease = 0.1f;
		MaxStatIncrease = 0.2f;

		TeamProfile profile = playerTeamProfileDisplay.currentTeamProfile;

		float rnd = UnityEngine.Random.Range (MinStatIncrease, MaxStatIncrease);

		switch (s) {
		case "Aggression":
			profile.Aggression += rnd;
			break;
		case "Intimidation":
			profile.Intimidation += rnd;
			break;
		case "Cool":
			profile.Cool += rnd;
			break;
		case "Teamplay":
			profile.Teamplay += rnd;
			break;
		case "Spread":
			profile.Spread += rnd;
			break;
		case "TackleFear":
			profile.TackleFear += rnd;
			break;
		case "Speed":
			profile.Speed += rnd;
			break;
		case "KickStrength":
			profile.KickStrength += rnd;
			break;
		case "Aftertouch":
			profile.Aftertouch += rnd;
			break;
		case "Accuracy":
			profile.Accuracy += rnd;
			break;
		case "TacklePossessionSkill":
			profile.TacklePossessionSkill += rnd;
			break;
		case "TacklePossessionEvade":
			profile.TacklePossessionEvade += rnd;
			break;
		case "StrikerResponse":
			profile.StrikerResponse += rnd;
			break;
		case "BlockerResponse":
			profile.BlockerResponse += rnd;
			break;
		case "GoalieResponse":
			profile.GoalieResponse += rnd;
			break;
		case "BaseMarkResponsiveness":
			profile.BaseMarkResponsiveness += rnd;
			break;
		case "GoalieRetrieveDist":
			profile.GoalieRetrieveDist += rnd;
			break;
		case "GoalieSpeedMultiplier":
			profile.GoalieSpeedMultiplier += rnd;
			break;
		case "GoalieBallFinderSkill":
			profile.GoalieBallFinderSkill += rnd;
			break;
		case "GoalieIneptitude":
			profile.GoalieIneptitude += rnd;
			break;

		default:
			
			break;

		}
	}
}
