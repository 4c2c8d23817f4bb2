/*
 * Shows a team profile's name and its grouped attribute bars. Start creates one AttributeSlider
 * under Holder for each KMTeamAttribute value, and it tints the background in the DeathBall skin.
 * While currentTeamProfile is set, Update rewrites the name and recomputes every slider's value
 * each frame. When the profile is null, the display keeps what it last showed.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class TeamProfileDataDisplay : MonoBehaviour {

    public TeamProfile currentTeamProfile;

    public TextMeshProUGUI teamName;

    public AttributeSlider sliderPrefab;
    public List<AttributeSlider> sliders;

    public Transform Holder;

    public Mother mother;

    public DrillDownInfo drillDownInfo;

    public CanvasGroup ourCanvasGroup;

    public Image ourBg;
    public Color bgColDB;

	// Use this for initialization
	void Start () {

        // Enumerates every enum value, so a new attribute gets a slider, but SetAttributeSliders
        // never sets its value unless it has a case there.
        List<KMTeamAttribute> allAttributes = Enum.GetValues(typeof(KMTeamAttribute)).Cast<KMTeamAttribute>().ToList();

        for (int i = 0; i < allAttributes.Count; i++)
        {
            AttributeSlider tempSlider = Instantiate(sliderPrefab, transform.position, Quaternion.identity);
            // SetParent keeps the world position by default, so each slider starts at this
            // object's position inside Holder.
            tempSlider.transform.SetParent(Holder);
            // Initialization, so we always reset euler angles in case the prefab is skewed somehow.
            tempSlider.transform.localRotation = Quaternion.Euler(Vector3.zero);
            // The slider is given this display, which lets it reach currentTeamProfile.
            tempSlider.Setup(allAttributes[i], this, mother);
            sliders.Add(tempSlider);
        }

        if (mother.skinMgr.ourSkinMode == SkinMode.DeathBall)
        {
            //Deathball version
            ourBg.color = bgColDB;
        }
	}
	
	// Update is called once per frame
	void Update () {

        if(currentTeamProfile == null)
        {
            return;
        }

        // Rebuilt every frame, so a change to currentTeamProfile shows on the next frame.
        teamName.text = "> " + currentTeamProfile.TeamName.ToUpper();

        SetAttributeSliders();
	}

    //where we actually put the numbers in the sliders
    private void SetAttributeSliders()
    {
        foreach(AttributeSlider s in sliders)
        {
            float correctV = 0;
            switch (s.ourAttribute)
            {
                case KMTeamAttribute.TeamSkill:

                    // Six values are summed and spread over 0 to 6, so a total of 3 becomes 0.5 on
                    // the slider.
                    correctV = currentTeamProfile.Aggression;
                    correctV += currentTeamProfile.Teamplay;
                    correctV += currentTeamProfile.Spread;
                    correctV += currentTeamProfile.StrikerResponse;
                    correctV += currentTeamProfile.BlockerResponse;
                    correctV += currentTeamProfile.Cool;
                    //this is to get it onto a 0-1 scale
                    correctV = Maths.GetFloatAsBetween(correctV, 0, 6,0,1);

                    s.SetValueTo(correctV);
                    break;
                case KMTeamAttribute.Stamina:
                    // Speed goes to the slider directly, with no remapping, unlike the summed
                    // groups.
                    correctV = currentTeamProfile.Speed;
                    s.SetValueTo(correctV);
                    break;
                case KMTeamAttribute.BallSkills:
                    // Three values are summed here against a 0 to 3 range; the tackle and
                    // goalkeeper groups each sum five against 0 to 5, so every range matches its
                    // count.
                    correctV = currentTeamProfile.KickStrength;
                    correctV += currentTeamProfile.Aftertouch;
                    correctV += currentTeamProfile.Accuracy;
                    //this is to get it onto a 0-1 scale
                    correctV = Maths.GetFloatAsBetween(correctV, 0, 3, 0, 1);
                    s.SetValueTo(correctV);
                    break;
                case KMTeamAttribute.TackleSkill:
                    correctV = currentTeamProfile.TacklePossessionSkill;
                    correctV += currentTeamProfile.TacklePossessionEvade;
                    correctV += currentTeamProfile.BaseMarkResponsiveness;
                    correctV += currentTeamProfile.TackleFear;
                    correctV += currentTeamProfile.Intimidation;
                    //this is to get it onto a 0-1 scale
                    correctV = Maths.GetFloatAsBetween(correctV, 0, 5, 0, 1);
                    s.SetValueTo(correctV);
                    break;
                case KMTeamAttribute.GoldkeeperSkill:
                    correctV = currentTeamProfile.GoalieRetrieveDist;
                    correctV += currentTeamProfile.GoalieResponse;
                    correctV += currentTeamProfile.GoalieSpeedMultiplier;
                    correctV += currentTeamProfile.GoalieBallFinderSkill;
                    correctV += currentTeamProfile.GoalieIneptitude;
                    //this is to get it onto a 0-1 scale
                    correctV = Maths.GetFloatAsBetween(correctV, 0, 5, 0, 1);
                    s.SetValueTo(correctV);
                    break;
            }
        }
    }
}
