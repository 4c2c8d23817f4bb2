using UnityEngine;

public class SimpleMove : MonoBehaviour {

	public Transform ourTransform;
	public Vector3 speed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Time.deltaTime stops the movement while the time scale is 0.
		ourTransform.position += speed * Time.deltaTime;
	}
}
