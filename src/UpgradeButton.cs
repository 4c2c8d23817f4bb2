/*
 * One upgrade choice. Setup links it to the manager, labels it by upgrade type and records its
 * scale; hover and click events are forwarded to the manager.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour{

	public UpgradeType ourUpgradeType;
	public TMPro.TextMeshProUGUI ourText;
	public UnityEngine.UI.Button ourButton;
	UpgradeManager upgradeMgr;
	public string ourDescription;
	Vector3 initialScale;
	public bool mouseIsOver;


	public void Setup(UpgradeManager um)
	{
		upgradeMgr = um;
		ourText.text = ourUpgradeType.ToString ();
		initialScale = transform.localScale;
	}

	void Update()
	{
		if (ourButton.interactable == false)
			return;

		float bigScale = 1.25f;
		// While enabled, the button grows toward 1.25 at 4% a frame when hovered or selected, and
		// shrinks back at 20%, so it enlarges slowly and settles quickly.
		transform.localScale = Vector3.Lerp (transform.localScale, (mouseIsOver == false ? initialScale : new Vector3(bigScale, bigScale, bigScale)), (mouseIsOver == false ? 0.2f : 0.04f));
	}

	public void OnClick()
	{
		upgradeMgr.UpgradeSelected (this);
	}

	public void HoverOn()
	{
		mouseIsOver = true;
		upgradeMgr.HoverOn (this);
	}

	public void HoverOff()
	{
		upgradeMgr.HoverOff ();
		mouseIsOver = false;
	}

	public void Select(bool on)
	{
		mouseIsOver = on;

	}
}
