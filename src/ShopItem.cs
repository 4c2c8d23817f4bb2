using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One shop row showing a name, a cost and a progress value.
/// </summary>
public class ShopItem : MonoBehaviour 
{

	public TextMeshProUGUI itemName;
	public TextMeshProUGUI itemCost;
	public Button theBuyButton;
	public Slider theSlider;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// nextIncrement is accepted but not used here.
	/// </summary>
	public void DoUpdate(string name, int cost, float theValue, float nextIncrement)
	{
		itemName.text = name;
		itemCost.text = "$" + cost.ToString();
		theSlider.value = theValue;
	}

}
