/*
 * Coloured message panel. DoText sets the text and image colour, hides the button group and opens
 * through the open/close motion. ShowButton reveals the button afterwards, and Close hides it
 * again before closing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextMessage : MonoBehaviour {

    public Image ourImage;
    public TextMeshProUGUI ourText;
    public CanvasGroup ourCanvasGroup;
    public EMOpenCloseMotion openClose;

    public CanvasGroup buttonGroup;

    private bool isClosing;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void DoText(string s, Color c)
    {
        ourText.text = s;
        ourImage.color = c;
        buttonGroup.alpha = 0;
        openClose.Open(false);
    }

    public void Close()
    {
        isClosing = true;
        buttonGroup.alpha = 0;
        openClose.Close(false);
    }

    public void ShowButton()
    {
        buttonGroup.alpha = 1;
    }
}
