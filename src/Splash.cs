/*
 * Plays a timed splash: the canvas fades in for 3 s and fades out for 3.5 s, then TitleScreen
 * loads. Meanwhile Update eases the logo's scale toward 0.3 each frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour 
{
	public Transform logo;
	public CanvasGroup canvasGroup;
	public Image logoImg;
	private float size;

	public AudioSource theChant;

	private Material theMaterial;
	private bool fadeIn = true;
	private float cphase = 1.0f;
	public float transitionTime = 1.0f;

	IEnumerator Start()
	{
		Application.targetFrameRate = 60;
		
		Cursor.lockState = CursorLockMode.Locked;
		
		size = logo.localScale.x;

		fadeIn = true;

		yield return new WaitForSeconds(3);

		fadeIn = false;

		yield return new WaitForSeconds(3.5f);

		SceneManager.LoadScene("TitleScreen");

	}

	void Update()
	{
		// Easing moves the scale 0.1% of the remaining gap per frame, so the shrink speed depends
		// on frame rate; Start targets 60 fps.
		size = Mathf.Lerp(size, 0.3f, 0.001f);

		logo.localScale = new Vector3(size,size,size);

		canvasGroup.alpha = Mathf.Lerp(canvasGroup.alpha, fadeIn ? 1 : 0, 0.1f);

	} 
}
