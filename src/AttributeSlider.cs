/*
 * Shows one team attribute as a labelled slider. Setup stores the attribute and the profile
 * display, sets a readable label and recolours for the DeathBall skin. SetValueTo keeps the exact
 * target in hardValue and eases the slider toward it, and the pointer handlers show this slider in
 * the display's drill-down info or hide it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;
using TMPro;

public class AttributeSlider : MonoBehaviour {

	public KMTeamAttribute ourAttribute;
	public Slider ourSlider;
	public TextMeshProUGUI label;

	public TeamProfileDataDisplay ourTeamProfileDisplay;

	public Image bgSlider;
	public Image fillSlider;

	public Color bgSliderCol;

	public float hardValue;

	void Start ()
    {

    }

	void Update ()
    {
	}

	public void Setup(KMTeamAttribute attribute, TeamProfileDataDisplay d, Mother m)
	{
		ourAttribute = attribute;

		label.text = GetHumanReadableAttribute (attribute);

		ourTeamProfileDisplay = d;

		if(m.skinMgr.ourSkinMode == SkinMode.DeathBall)
		{
			label.color = Color.black;
			bgSlider.color = bgSliderCol;
			fillSlider.color = Color.red;
		}
	}

	public void SetValueTo(float f)
	{
		hardValue = f;
		// Each call covers only 1% of the remaining gap (0 toward 1 gives 0.01), so the slider
		// reaches f only after many calls.
		ourSlider.value = Mathf.Lerp (ourSlider.value, f, 0.01f);
	}

	public string GetHumanReadableAttribute(KMTeamAttribute a)
	{
		switch (a) 
		{
		case KMTeamAttribute.TackleSkill:
			return "Tackle Skill";
		case KMTeamAttribute.GoldkeeperSkill:
			return "Goldkeeper Skill";
		case KMTeamAttribute.BallSkills:
			return "Ball Skills";
		case KMTeamAttribute.TeamSkill:
			return "Teamplay Skill";
		case KMTeamAttribute.Stamina:
			return "Stamina";
		}

		// Attributes without a case fall back to the enum name.
		return a.ToString ();
	}

	public void PointerOver()
	{
		ourTeamProfileDisplay.drillDownInfo.Display (this);
	}

	public void PointerOff()
	{
		ourTeamProfileDisplay.drillDownInfo.Hide ();
	}

}
