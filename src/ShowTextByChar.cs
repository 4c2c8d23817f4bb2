using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Types a string into a Text one character per frame.
/// </summary>
public class ShowTextByChar : MonoBehaviour 
{
	public Text theText;
	public string prevText;
	private string storedString;
	private bool doingText;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	IEnumerator GoText ()
	{
		Debug.Log("DOING TEXT");

		doingText = true;

		// The text must end up exactly equal to storedString, so it is typed from empty.
		theText.text = "";
		while(theText.text != storedString)
		{
			for(int i = 0; i  < storedString.Length;i++)
			{
				theText.text += storedString[i];
				yield return null;
			}
		}
		
		Debug.Log("STOPPED DOING TEXT");

		doingText = false;
	}
}
