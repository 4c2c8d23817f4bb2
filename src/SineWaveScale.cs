/*
 * Pulses the object's local scale by adding a sine-driven multiple of an axis to the scale it had
 * at Start.
 */
using UnityEngine;

public class SineWaveScale : MonoBehaviour {

	public Vector3 axis = Vector3.right;
	public float speed = 5.0f;
	public float magnitude = 1.0f;
	public float startMagnitude;
	private Vector3 startScale;
	public bool ignoreTimeScale;

	void Start () {
		startScale = transform.localScale;
	}

	void Update () {
		Vector3 scale = axis * (Mathf.Sin(Time.time * speed) * magnitude + startMagnitude);
		if(ignoreTimeScale)
			scale = axis * (Mathf.Sin(Time.unscaledTime * speed) * magnitude + startMagnitude);
		// The scale is replaced each frame, not accumulated, so it stays bounded around the start
		// scale.
		transform.localScale = startScale + scale;

	}
}
