using UnityEngine;

/// <summary>
/// Drives a brightness flash that fades back towards zero every frame.
/// </summary>
public class PostProcessManager : MonoBehaviour {

    public Colorful.BrightnessContrastGamma brightness;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Frame-rate dependent decay: each frame closes 0.4% of the remaining gap, so it
        // approaches 0 without exactly reaching it.
        brightness.Brightness = Mathf.Lerp(brightness.Brightness, 0, 0.004f);
	}

    public void SetBrightness(float f) {
        brightness.Brightness = f;
    }
}
