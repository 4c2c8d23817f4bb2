/*
 * Oscillates the object's local position along an axis around the position it had at Start, using
 * the sine of scaled or unscaled game time.
 */
using UnityEngine;

public class SineWaveMovement : MonoBehaviour {

	public Vector3 axis = Vector3.right;
	public float speed = 5.0f;
	public float magnitude = 1.0f;
	public float startMagnitude;
	private Vector3 startPos;
	public bool ignoreTimeScale;

	void Start () {
		startPos = transform.localPosition;
	}

	void Update () {
		// The offset is recomputed each frame rather than accumulated, so it stays bounded.
		Vector3 pos = axis * (Mathf.Sin(Time.time * speed) * magnitude + startMagnitude);
		if(ignoreTimeScale)
			pos = axis * (Mathf.Sin(Time.unscaledTime * speed) * magnitude + startMagnitude);
		transform.localPosition = startPos + pos;

	}
}
