using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Shows the exact figure as text and eases the bar toward a value.
/// </summary>
public class ResultSlider : MonoBehaviour 
{
	public Slider ourSlider;
	public TextMeshProUGUI theText;

	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void SetTo(float amount,string realFigure)
	{
		theText.text = realFigure;
		// Each call moves the bar only 5% of the way, so it must be called repeatedly to arrive.
		ourSlider.value = Mathf.Lerp(ourSlider.value, amount, 0.05f);
	}
}
