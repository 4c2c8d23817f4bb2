using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class BasicText : MonoBehaviour {

	public CanvasGroup ourCanvasGroup;

	public TextMeshProUGUI ourText;

	private float MoveDelay;
	private float FadeDelay;
	private float FadeSpeed;

	private Vector3 MoveSpeed;

	public Transform ourTransform;

	/// <summary>
	/// Starts independent move and fade coroutines; the object destroys itself once the fade
	/// reaches nearly zero alpha.
	/// </summary>
	public void SetText(string text, Color col, float moveDelay, Vector3 moveSpeed, float fadeDelay, float fadeSpeed)
	{
		ourText.text = text;
		ourText.color = col;

		MoveDelay = moveDelay;
		MoveSpeed = moveSpeed;

		FadeDelay = fadeDelay;
		FadeSpeed = fadeSpeed;

		StartCoroutine ("DoMove");
		StartCoroutine ("DoFade");
	}

	IEnumerator DoMove()
	{
		yield return new WaitForSeconds (MoveDelay);

		while (true) 
		{
			// MoveSpeed is added per frame, not scaled by time, so the drift speed depends on
			// frame rate.
			ourTransform.position += MoveSpeed;

			yield return null;
		}
	}

	IEnumerator DoFade()
	{
		yield return new WaitForSeconds (FadeDelay);

		while (ourCanvasGroup.alpha > 0.01f) 
		{
			// Lerping toward zero only approaches it; the loop ends once alpha is nearly zero.
			ourCanvasGroup.alpha = Mathf.Lerp (ourCanvasGroup.alpha, 0f, FadeSpeed);
			yield return null;
		}

		Destroy (gameObject);


	}

}
