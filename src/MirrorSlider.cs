/*
 * Copies the mirrored slider's value into this slider every frame, one way only.
 */
using UnityEngine;
using UnityEngine.UI;

public class MirrorSlider : MonoBehaviour {

    public Slider thisSlider;
    public Slider mirroredSlider;

    void Start () {
	
	}
	
	void Update () {
        thisSlider.value = mirroredSlider.value;
	}
}
