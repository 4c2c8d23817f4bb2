using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Fills a radial image toward a stat value at a speed that differs per instance.
/// </summary>
public class PieChartStat : MonoBehaviour 
{

	public Image image;
	public TextMeshProUGUI text;
	private float ourVal;
	private float ourSpeed;
	// Use this for initialization
	void Start () 
	{
		// A random rate per chart keeps several charts from filling in lockstep.
		ourSpeed = Random.Range(0.03f,0.06f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Lerping by a fixed fraction per frame means the fill only approaches the value, and the
		// speed depends on frame rate.
		image.fillAmount = Mathf.Lerp(image.fillAmount,ourVal,ourSpeed);
	}

	public void Setup(string statName,float value)
	{
		ourVal = value;
		text.text = statName;
	}
}
