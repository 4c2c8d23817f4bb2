/*
 * Each frame sets a RectTransform's Y rotation to a sine of unscaled time and keeps its X and Z
 * Euler angles.
 */
using UnityEngine;

public class SineWaveRotation : MonoBehaviour {

	public float amount = 1.0f;
	public float speed = 1.0f;
	public float magnitude = 1.0f;
	public float startMagnitude = 1.0f;
	public RectTransform ourRectTransform;

	void Start () {
	}

	void Update () {
		// Example: magnitude 1 and startMagnitude 1 swing Y between 0 and 2 degrees.
		amount = Mathf.Sin (Time.unscaledTime * speed) * magnitude + startMagnitude;

		ourRectTransform.rotation = Quaternion.Euler (new Vector3 (ourRectTransform.rotation.eulerAngles.x, amount ,ourRectTransform.rotation.eulerAngles.z));
	}
}
