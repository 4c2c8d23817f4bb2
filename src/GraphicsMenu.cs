/*
 * Lets the player step through the screen's supported resolutions and apply one with a fullscreen
 * choice, then saves the result. Start builds the labels and picks the current resolution's index,
 * ResChange moves it, Update shows it, and ApplyChanges applies and stores it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GraphicsMenu : MonoBehaviour
{
    public Resolution[] resolutions;
    public List<string> resList;
    int resolutionOption;
    public TextMeshProUGUI resolutionText;

    public Toggle fullscreenToggle;

    // Use this for initialization
    void Start()
    {
        resolutions = Screen.resolutions;
        resList = new List<string>();
        for (int i = 0; i < resolutions.Length; i++)
        {
            resList.Add(resolutions[i].width + "x" + resolutions[i].height);

            // If several entries share the current width and height, the last one wins; if none
            // match, the index stays 0.
            if (resolutions[i].width == Screen.currentResolution.width)
            {
                if (resolutions[i].height == Screen.currentResolution.height)
                {
                    resolutionOption = i;
                }
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        resolutionText.text = resList[resolutionOption];
    }

    public void ResChange(int dir)
    {
        resolutionOption += dir;

        // Clamped at both ends rather than wrapping, so stepping -1 from index 0 stays at 0.
        if(resolutionOption < 0)
        {
            resolutionOption = 0;
        }

        if(resolutionOption > resList.Count - 1)
        {
            resolutionOption = resList.Count - 1;
        }

    }

    public void ApplyChanges()
    {
        Debug.Log("gfx save");
        Screen.SetResolution(resolutions[resolutionOption].width, resolutions[resolutionOption].height, fullscreenToggle.isOn);
        // Saves the chosen size, as Screen.width and height may not yet reflect SetResolution within
        // the same frame.
        ES2.Save(resolutions[resolutionOption].width, "SaveData.txt?tag=ResX");
        ES2.Save(resolutions[resolutionOption].height, "SaveData.txt?tag=ResY");
        ES2.Save(fullscreenToggle.isOn, "SaveData.txt?tag=isFullscreen");
    }
}
