/*
 * Builds a row of pie charts from the player team's lifetime record, in league play only. It waits
 * 2 s, then exits in any other mode. It also exits, disabling itself, when the team's position
 * equals teamsPerLeague × numberOfLeagues − 1; for example 4 × 8 − 1 = 31. Otherwise it waits 3.5
 * s more and works out six ratios from the team profile and saved tallies, then builds one pie per
 * ratio in a fixed order.
 */
using UnityEngine;
using System.Collections;

public class LifetimeStats : MonoBehaviour {
	public Mother mother;
	public PieChartStat pieChartPrefab;
	public Transform gridParent;
	IEnumerator Start () {
		yield return new WaitForSeconds (2f);

		if(mother.GetGameMode() == GameMode.LeaguePlay)
		{
			if(mother.teamManager.teams[mother.teamManager.playerTeam].ourTeamProfile.currentPosInLeague == mother.theLeagues.teamsPerLeague * mother.theLeagues.numberOfLeagues - 1)
			{
				this.gameObject.SetActive(false);

				yield break;
			}
		}
		else
		{
			yield break;
		}

		yield return new WaitForSeconds (3.5f);

		float wins = 0f;
		float goals = 0f;
		float possession = 0f;
		float penalties = 0f;
		// A fresh random value from 0.7 to 1 each time, not a saved stat.
		float flouncing = Random.Range (0.7f, 1f);
		float love = 0f;

		TeamProfile pT = mother.teamManager.teams [mother.teamManager.playerTeam].ourTeamProfile;
		// With no matches played, or no goals or possession, the pie stays at 0 rather than NaN.
		if (pT.Won + pT.Lost + pT.Drawn != 0)
			wins = (float)pT.Won / (float)(pT.Won + pT.Lost + pT.Drawn);

		int totalGoals = ES2.Load<int>("TeamProfiles.txt?tag=LifetimeGoals") + ES2.Load<int>("TeamProfiles.txt?tag=LifetimeGoalsAgainst");
		if (totalGoals != 0)
			goals = (float)ES2.Load<int>("TeamProfiles.txt?tag=LifetimeGoals") / (float)totalGoals;

		int totalPossession = ES2.Load<int>("TeamProfiles.txt?tag=LifetimePossession") + ES2.Load<int>("TeamProfiles.txt?tag=LifetimePossessionAgainst");
		if (totalPossession != 0)
			possession = (float)ES2.Load<int>("TeamProfiles.txt?tag=LifetimePossession") / (float)totalPossession;

		int totalPenalties = ES2.Load<int> ("TeamProfiles.txt?tag=LifetimePenalties") + ES2.Load<int> ("TeamProfiles.txt?tag=LifetimePenaltiesAgainst");
		if (totalPenalties != 0) {
			penalties = (float)ES2.Load<int> ("TeamProfiles.txt?tag=LifetimePenalties") / (float)totalPenalties;
		}

		if (ES2.Exists ("SaveData.txt?tag=Romance")) {
			// A saved Romance of 3 gives 3 / 6 = 0.5. Without that tag, love stays 0.
			love = (float)ES2.Load<int> ("SaveData.txt?tag=Romance") / 6f;
		}
		// Pies are created in this order, so it is the order they take under gridParent.
		CreatePie ("WINS", wins);
		CreatePie ("GOALS", goals);
		CreatePie ("POSSESSION", possession);
		CreatePie ("PENALTIES", penalties);
		CreatePie ("FLOUNCING", flouncing);

		CreatePie ("LOVE", love);
	}

	void Update () {
	
	}

	void CreatePie(string name, float val)
	{
		PieChartStat newStat = Instantiate (pieChartPrefab, transform.position, Quaternion.Euler (new Vector3 (0, 0, 0)), gridParent);
		// Instantiate set the world rotation to identity. Resetting the local rotation aligns the
		// pie with gridParent instead.
		newStat.transform.localRotation	= Quaternion.Euler (Vector3.zero);
		newStat.Setup (name, val);
	}
}
