/*
 * Highlights one body part of a figure and shows one matching info text at a time. Highlight turns
 * an attribute name into a body-part sprite name. Update then eases the image with that sprite
 * toward highlightCol and eases all others back toward the first part's starting colour. It also
 * shows only the text whose GameObject name matches the attribute.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GymMan : MonoBehaviour
{
    public List<Image> parts;
    public string currentHighlight;
    public string currentElement;
    public Color highlightCol = Color.white;
    Color standardCol;

    public List<TextMeshProUGUI> infoTexts;

    // Use this for initialization
    void Start()
    {
        // Every part fades back to this one colour, taken from the first image.
        standardCol = parts[0].color;
    }

    // Update is called once per frame
    void Update()
    {
        foreach (Image im in parts)
        {
            if (im.sprite.name == currentHighlight)
            {
                im.color = Color.Lerp(im.color, highlightCol, 0.1f);
            }
            else
            {
                im.color = Color.Lerp(im.color, standardCol, 0.05f);
            }
        }

        //Update active texts
        foreach (TextMeshProUGUI t in infoTexts)
        {
            if (t.gameObject.name == currentElement)
            {
                t.alpha = 1;
            }
            else
            {
                t.alpha = 0;
            }
        }



    }

    public void Highlight(string element)
    {
        currentElement = element;

        // The names match the KMTeamAttribute members, and BallSkills and TackleSkill share the
        // legs. An unknown name still sets currentElement but keeps the previous highlight.
        switch (element)
        {
            case "BallSkills":
                currentHighlight = "gym_man_legs";
                break;

            case "TackleSkill":
                currentHighlight = "gym_man_legs";
                break;

            case "Stamina":
                currentHighlight = "gym_man_torso";
                break;

            case "GoldkeeperSkill":
                currentHighlight = "gym_man_arms";
                break;

            case "TeamSkill":
                currentHighlight = "gym_man_hair";
                break;
            default:
                break;
        }
      
    }

    public void Deselect()
    {
        currentHighlight = "None";
        currentElement = "None";
    }
}
