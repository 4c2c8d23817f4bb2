/*
 * Prices a training button from its linked attribute slider's hard value, mapping 0 to 1 onto min
 * to max, and shows EXPERT once the value reaches 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainButton : MonoBehaviour {

	public Slider ourSlider;
	public AttributeSlider ourAttributeSlider;
	public TMPro.TextMeshProUGUI ourText;
	public int ourCost;
	public int min = 1000, max = 9999;

	void Update()
	{
		if (ourAttributeSlider == null)
			return;

		//use attribute to find correct value
		ourCost = (int)Maths.GetFloatAsBetween (ourAttributeSlider.hardValue, 0, 1, min, max);
		// Example: a hard value of 0.5 gives 1000 + 4499.5, truncated to 5499.
		ourText.text = "£" + ourCost;

		if (ourAttributeSlider.hardValue >= 1f)
			ourText.text = "EXPERT";
	}
}
