/*
 * Types out a child TextMeshPro text letter by letter. Awake stores and clears the text; the
 * coroutine then waits WaitBeforeStart seconds and appends one character each time a per-frame
 * counter passes delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class WriteOutText : MonoBehaviour {

	public string storedString;
	TextMeshProUGUI theText;
	public float WaitBeforeStart;
	public float delay;
	float count;
	bool doingText;

	// Use this for initialization
	void Awake ()
	{

		theText = GetComponentInChildren<TextMeshProUGUI> ();
		storedString = theText.text;
		theText.text = string.Empty;

		StartCoroutine ("GoText");

	}

	IEnumerator GoText()
	{
		yield return new WaitForSeconds (WaitBeforeStart);
		doingText = true;

		while(theText.text != storedString)
		{
			int i = 0;
			while(i < storedString.Length)
			{
				// The count rises by 1 each frame, so a delay of 2 adds a character every fourth
				// frame.
				if(count++ > delay)
				{
					theText.text += storedString [i];
					i += 1;
					count = 0;
					yield return null;
				}else{
					yield return null;
				}
				
			}
		}
		
		doingText = false;
	}
}
