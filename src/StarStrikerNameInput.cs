using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Mirrors the striker name input in upper case and clears the placeholder on the first click.
/// </summary>
public class StarStrikerNameInput : MonoBehaviour 
{
	public InputField theInputField;
	public TextMeshProUGUI bigName;
	private string StartingText;

	// Use this for initialization
	void Start () 
	{
		StartingText = theInputField.text;
	}
	
	// Update is called once per frame
	void Update () 
	{
		bigName.text = theInputField.text.ToUpper();
	}

	public void ClickedOnInputField()
	{
		// The field is cleared only while it still holds its starting text, so an edited name is
		// kept.
		if(theInputField.text == StartingText)
		{
			theInputField.text = string.Empty;
		}
	}
}
