/*
 * A panel that lists purchasable items for a body section. A section button calls ClickedButton,
 * which destroys the current item objects, sets the header and instantiates a fixed number of
 * fresh items under shopHolder. Open shows or hides the whole panel through its CanvasGroup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

public class Shop : MonoBehaviour 
{
	public List<ShopItem> shopItems;
	public TextMeshProUGUI SectionHeader;
	public CanvasGroup ourCanvasGroup;
	public ShopItem shopItemPrefab;
	public Transform shopHolder;
	private string currentData;
	
	public void Open(bool on)
	{
		ourCanvasGroup.alpha = on ? 1 : 0;
		ourCanvasGroup.interactable = on ? true : false;
		ourCanvasGroup.blocksRaycasts = on ? true : false;
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		MaintainShopItems();
	}

	void SetListTo(string data)
	{
		// The old items are destroyed before the list is cleared, so their objects do not stay in
		// the scene.
		foreach(ShopItem si in shopItems)
		{
			Destroy(si.gameObject);
		}

		shopItems.Clear();

		currentData = data;
		
		// An unmatched string leaves the list empty and the header unchanged, though currentData
		// still records it.
		switch(data)
		{
		case "Torso":
			SectionHeader.text = "CORE STRENGTH";
			CreateShopItems(2);
			break;
		case "Head":
			SectionHeader.text = "MENTAL PROWESS";
			CreateShopItems(3);
			break;
		case "Heart":
			SectionHeader.text = "FITNESS TRAINING";
			CreateShopItems(2);
			break;
		case "Legs":
			SectionHeader.text = "LEGS";
			CreateShopItems(2);
			break;
		}
	}

	void CreateShopItems(int count)
	{
		for(int i = 0; i < count; i++)
		{
			// Each item is spawned with a 90° X rotation and then parented. Its scale is reset to
			// one because SetParent keeps the world scale by default.
			ShopItem newSI = Instantiate(shopItemPrefab,shopHolder.position,Quaternion.Euler(new Vector3(90,0,0)));
			newSI.transform.SetParent(shopHolder);
			newSI.transform.localScale = Vector3.one;
			shopItems.Add(newSI);
		}
	}

	void MaintainShopItems()
	{

	}

	public void ClickedButton(string data)
	{
		SetListTo(data);

	}
}
