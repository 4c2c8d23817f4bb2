/*
 * Shows a one-time upgrade choice panel when the flowchart flag is set, and records the pick.
 * Start disables upgrades already saved and captures the bloom and vignette baselines. Update
 * fades the panel and, without mouse controls, steps a highlighted selection that Kick confirms.
 * UpgradeSelected closes the panel, saves the choice, unlocks an achievement once every upgrade is
 * saved, and starts a coroutine that flashes bloom and a message, restores the effects, then
 * clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Colorful;
using UnityStandardAssets.ImageEffects;
using Fungus;

public class UpgradeManager : MonoBehaviour {

	public List<UpgradeButton> upgradeButtons;
	public CanvasGroup ourCanvasGroup;
	public Flowchart theFlowchart;
	/// <summary>
	/// True while the panel accepts a choice; set when the flag is up and the panel is fully
	/// hidden, cleared by UpgradeSelected.
	/// </summary>
	bool isOn;
	public BloomOptimized bloomFX;
	public float initialBloomIntensity;
	public float initialBloomThreshold;
	public ContrastVignette vignette;
	public float initialDarkness;
	public AudioSource audioSource;
	public CanvasGroup skillAcquiredCanvasGroup;
	public TMPro.TextMeshProUGUI description;
	public CanvasGroup descriptionCanvasGroup;
	public InputManager inputMgr;
	/// <summary>
	/// The highlighted button's index; prevSelection copies it while input is neutral, so a held
	/// direction moves only one step.
	/// </summary>
	private int currentSelection;
	private int prevSelection;

	void Start()
	{
		foreach (UpgradeButton u in upgradeButtons) {
			u.Setup (this);

			// A save entry for an upgrade type means it was already chosen, so that button is
			// disabled.
			string name = "SaveData.txt?tag=" + u.ourUpgradeType.ToString ();
			if (ES2.Exists (name)) {
				u.ourButton.interactable = false;
			} else {
				u.ourButton.interactable = true;
			}
		}

		// Baselines that FlashyUpgradeActual returns the effects to after the flash.
		initialBloomIntensity = bloomFX.intensity;
		initialBloomThreshold = bloomFX.threshold;
		initialDarkness = vignette.Darkness;

		if(ES2.Exists("SaveData.txt?tag=soundVol")) audioSource.volume = ES2.Load<float> ("SaveData.txt?tag=soundVol");

	}

	// Update is called once per frame
	void Update () {
		// Requiring alpha exactly 0 means the panel reopens only after the previous choice's
		// coroutine has finished.
		if(theFlowchart.GetBooleanVariable ("WaitingForUpgradeChoice") == true && ourCanvasGroup.alpha == 0)
		{
			ourCanvasGroup.interactable = true;
			ourCanvasGroup.blocksRaycasts = true;
			isOn = true;
		}

		// Each frame closes 10% of the gap toward shown or hidden.
		ourCanvasGroup.alpha = Mathf.Lerp (ourCanvasGroup.alpha, (isOn == false ? 0 : 1), 0.1f);
		if (isOn == false)
			return;

		//navigate upgrades if not using mouse controls
		if (InputManager.I.usingMouseControls == false)
		{
			if(inputMgr.GetHorizontalValue () > 0){
				// Steps only on the first frame of a push, while the two indices still match.
				// Example: with 3 buttons at index 2, right goes to 3 and wraps to 0.
				if (currentSelection == prevSelection)
					currentSelection += 1;
				if (currentSelection >= upgradeButtons.Count)
					currentSelection = 0;


				// All buttons are reset to unselected at scale 1 before the new one is enlarged to
				// 1.18 and its description is shown.
				for (int i = 0; i < upgradeButtons.Count; i++) {
					upgradeButtons [i].Select (false);
					upgradeButtons [i].transform.localScale = Vector3.one;
				}
					
				HoverOn(upgradeButtons [currentSelection]);
				upgradeButtons [currentSelection].Select (true);
				float bigScale = 1.18f;
				upgradeButtons [currentSelection].transform.localScale = new Vector3 (bigScale, bigScale, bigScale);


			}else if(inputMgr.GetHorizontalValue () < 0){
				if (currentSelection == prevSelection)
					currentSelection -= 1;
				if (currentSelection < 0)
					currentSelection = upgradeButtons.Count - 1;

				for (int i = 0; i < upgradeButtons.Count; i++)
				{
					upgradeButtons [i].Select (false);
					upgradeButtons [i].transform.localScale = Vector3.one;
				}

				HoverOn(upgradeButtons [currentSelection]);

				upgradeButtons [currentSelection].Select (true);
				float bigScale = 1.18f;
				upgradeButtons [currentSelection].transform.localScale = new Vector3 (bigScale, bigScale, bigScale);

			}else{
				prevSelection = currentSelection;
			}

			// Kick confirms only an enabled button; already-owned upgrades ignore it.
			if(inputMgr.thisRewiredPlayer.GetButtonDown("Kick"))
			{
				if(upgradeButtons[currentSelection].ourButton.interactable)
				{
					UpgradeSelected(upgradeButtons [currentSelection]);
					HoverOff ();
				}


			}

		}


	}

	/// <summary>
	/// Shows the description panel; owned upgrades show a fixed message instead of their own
	/// description.
	/// </summary>
	public void HoverOn(UpgradeButton u)
	{
		descriptionCanvasGroup.alpha = 1;
		if(u.ourButton.interactable)
			description.text = u.ourDescription;
		else
			description.text = "WE ALREADY KNOW THIS SKILL, we're brilliant at it.";
	}

	public void HoverOff()
	{
		descriptionCanvasGroup.alpha = 0;
	}

	public void UpgradeSelected(UpgradeButton u)
	{
		// Prevents a second selection while the panel is closing.
		if (isOn == false)
			return;

		

		ourCanvasGroup.interactable = false;
		ourCanvasGroup.blocksRaycasts = false;
		isOn = false;

		audioSource.Play ();



		SaveUpgradeChoice (u);


		//unlock achievement
		bool hasUnlockedPairTrainersAchievement = true;
		// Runs after the save so the upgrade just picked counts; the achievement needs a save
		// entry for every button.
		foreach (UpgradeButton v in upgradeButtons) {
			string name = "SaveData.txt?tag=" + v.ourUpgradeType.ToString ();
			if (ES2.Exists (name) == false)
				hasUnlockedPairTrainersAchievement = false;
		}

		if (hasUnlockedPairTrainersAchievement == true)
			AchievementManager.UnlockAchievement ("PairTrainers");

		StartCoroutine ("FlashyUpgradeActual");

	}

	void SaveUpgradeChoice(UpgradeButton u)
	{

		//save that upgrade has been purchased
		string name = "SaveData.txt?tag=" + u.ourUpgradeType.ToString ();
		ES2.Save (true, name);
	}

	/// <summary>
	/// Phase one eases bloom intensity toward 2 until it passes 1.97 (from 1, about 57 frames at 6%
	/// a frame) while threshold and darkness fall toward 0 and the message appears. After 0.4 s,
	/// phase two eases everything back until intensity is within 0.05 of its baseline.
	/// </summary>
	IEnumerator FlashyUpgradeActual()
	{
		float speed = 0.06f;
		float otherSpeed = speed * 1.5f;

		while (bloomFX.intensity < 1.97f) {
			bloomFX.intensity = Mathf.Lerp (bloomFX.intensity, 2.0f, speed);
			bloomFX.threshold = Mathf.Lerp (bloomFX.threshold, 0f, otherSpeed);

			vignette.Darkness = Mathf.Lerp (vignette.Darkness, 0f, otherSpeed);

			skillAcquiredCanvasGroup.alpha = Mathf.Lerp (skillAcquiredCanvasGroup.alpha, 1, 0.2f);
			yield return null;
		}
		yield return new WaitForSeconds (0.4f);


		speed = 0.02f;
		otherSpeed = speed * 1.5f;
		while (bloomFX.intensity > initialBloomIntensity + 0.05f) {
			bloomFX.intensity = Mathf.Lerp (bloomFX.intensity, initialBloomIntensity, speed);
			bloomFX.threshold = Mathf.Lerp (bloomFX.threshold, initialBloomThreshold, otherSpeed);

			vignette.Darkness = Mathf.Lerp (vignette.Darkness, initialDarkness, otherSpeed);

			skillAcquiredCanvasGroup.alpha = Mathf.Lerp (skillAcquiredCanvasGroup.alpha, 0f, otherSpeed * 1.5f);
			yield return null;
		}


		skillAcquiredCanvasGroup.alpha = 0f;
		// The panel's fade toward 0 never quite reaches it, so it is set to 0 for Update to reopen it.
		ourCanvasGroup.alpha = 0f;

		// Clearing the flag keeps Update from reopening the panel now that alpha is 0.
		theFlowchart.SetBooleanVariable ("WaitingForUpgradeChoice", false);

	}
}
