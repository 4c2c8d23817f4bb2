/*
 * Drives the team-setup screen. It shows the typed name with " UNITED" appended, opens a
 * confirmation panel, and writes the chosen name, colour and league settings to SaveData.txt. It
 * then loads a cutscene scene picked from the saved skin mode. BAM_enteredText and ChangeTeamName
 * open and close the confirmation step in turn.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlayerNameInput : MonoBehaviour 
{
	public InputField theInputField;
	public TextMeshProUGUI bigName;
	public CanvasGroup invalidNameAttempt;
	public TextMeshProUGUI confirmName;
	public CanvasGroup confirmGroup;
	public CanvasGroup loadingGroup;
	public Text inputText;
	public Button confirmButton;
	public ColorPicker colourPicker;
	public Slider TeamsPerLeagueSlider;
	public Slider MatchLengthSlider;
	public Slider DifficultySlider;
	public EMOpenCloseMotion ConfirmDetailsOpenClose;
	public TextMeshProUGUI starStrikerName;
	public GameObject canvas;

	private string inputTextInitial;
	private bool prevFocus;
	private bool inputChanged;

	// Use this for initialization
	void Start () 
	{
		inputTextInitial = inputText.text;
		inputChanged = true;

		colourPicker.CurrentColor = Color.red;
	}
	
	// Update is called once per frame
	void Update () 
	{
		invalidNameAttempt.alpha = Mathf.Lerp(invalidNameAttempt.alpha,0,0.01f);

		// Runs only on the frame the field gains focus, because prevFocus holds last frame's
		// state.
		if(theInputField.isFocused && !prevFocus)
		{
			inputText.text += " UNITED";
			bigName.text = " UNITED";
		}

		prevFocus = theInputField.isFocused;
	

		// The flag is only ever set to true, so the big name is rebuilt from the field text every
		// frame once Start has run.
		if(inputChanged)
		{
			bigName.text = theInputField.text.ToUpper() + " UNITED";
		}
	}

	public void OnInputChange()
	{
		inputChanged = true;
	}

	public void BAM_enteredText()
	{
		// The empty check reads the displayed Text, not theInputField.text. Failing it flashes the
		// warning group, which Update fades back out at 1% per frame.
		if(inputText.text == string.Empty)
		{
			invalidNameAttempt.alpha = 1;
		}
		else
		{
			theInputField.enabled = false;
			confirmName.text = bigName.text;
			ConfirmDetailsOpenClose.Open(false);

			confirmGroup.interactable = true;
			confirmGroup.blocksRaycasts = true;
			FirstSelectedButton.DoFirstSelect(confirmGroup);
		}
	}

	public void ConfirmTeamName()
	{
		using (ES2Writer writer = ES2Writer.Create("SaveData.txt"))
		{
			writer.Write<string>(confirmName.text, "PlayerTeamName");
			writer.Write<Color>(colourPicker.CurrentColor, "PlayerTeamColour");
			int teamsPerLeague = (int)TeamsPerLeagueSlider.value;
			writer.Write<int>(teamsPerLeague, "TeamsPerLeague");
			writer.Write<float>(MatchLengthSlider.value, "TimerSpeed");
			// The difficulty slider's 0–4 range and a 0–1 target range are passed to
			// Maths.GetFloatAsBetween.
			writer.Write<float>(Maths.GetFloatAsBetween(DifficultySlider.value, 0, 4, 0, 1), "Difficulty");

			writer.Save();
		}
		
		ES2.Save<string>("IntroSequence", "SaveData.txt?tag=NextCutsceneTypeToPlay");
		
		ES2.Save<int>(0, "SaveData.txt?tag=NextCutscene");
		ES2.Save<bool>(false, "SaveData.txt?tag=NeverDoPlot");
		// A slider value of 4 stores 4 × 5 − 1 = 19.
		ES2.Save<int>((int)(TeamsPerLeagueSlider.value*5)-1, "SaveData.txt?tag=BestPosInLeague");
		
		ES2.Save<string>(starStrikerName.text, "SaveData.txt?tag=StarStrikerName");
		
		loadingGroup.alpha = 1;

		string sceneToLoad = "Cutscenes";
		
		// The skin mode saved earlier picks the DeathBall cutscene scene instead of the default
		// one.
		SkinMode ourSkinMode = ES2.Load<SkinMode>("SaveData.txt?tag=SkinMode");
		
		if(ourSkinMode == SkinMode.DeathBall)
		{
			sceneToLoad = "CutscenesDB";
		}

		Application.LoadLevel(sceneToLoad);
	}

	/// <summary>
	/// Reverses BAM_enteredText: it closes the panel, re-enables typing and moves selection back to
	/// the main canvas.
	/// </summary>
	public void ChangeTeamName()
	{
		ConfirmDetailsOpenClose.Close(false);
		confirmGroup.interactable = false;
		theInputField.enabled = true;
		confirmGroup.blocksRaycasts = false;
		FirstSelectedButton.DoFirstSelect(canvas);
	}
}
