using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using TMPro;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using Fungus;

public class CreditsScreen : MonoBehaviour {

	public TextMeshProUGUI theText;
	public CanvasGroup cg;
	public Transform jobsText;

	private float timeBetweenChange = 9f;

	public void StopCredits()
	{
		SceneManager.LoadScene ("TitleScreen");
	}

	IEnumerator Start()
	{
		CameraManager c = FindObjectOfType<CameraManager> ();

		if (c != null) {
			c.ScreenFadeTexture = null;
		}

		yield return new WaitForSeconds (timeBetweenChange * 3f);

		ChangeText ("YOU WERE REALLY GOOD AT THE FOOTBALL");

		yield return new WaitForSeconds (timeBetweenChange);

		ChangeText ("YOU DID SO MANY LOVELY BIG KICKS AND GOALS");

		yield return new WaitForSeconds (timeBetweenChange);

		ChangeText ("YOU WERE REALLY, REALLY GOOD AT THE FOOTBALL");

		yield return new WaitForSeconds (timeBetweenChange);

		ChangeText ("SO WELL DONE YOU");

		yield return new WaitForSeconds (timeBetweenChange);

		ChangeText ("NOW IT IS THE END");

		yield return new WaitForSeconds (timeBetweenChange);

		ChangeText ("OF THE FOOTBALL");

		yield return new WaitForSeconds (timeBetweenChange);

		ChangeText ("(END)");
	}

	public void ChangeText(string t)
	{
		cg.alpha = 0;
		theText.text = t;
	}

	void Update()
	{
		// The fade advances per frame, so its duration depends on frame rate; at 0.006 per frame,
		// alpha reaches one half after about 115 frames.
		cg.alpha = Mathf.Lerp (cg.alpha, 1f, 0.006f);

		if (jobsText.localPosition.y > 1640) {
			StopCredits ();
		}
	}
}
