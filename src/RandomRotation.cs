using UnityEngine;

public class RandomRotation : MonoBehaviour {

	public float minZrot;
	public float maxZrot;
	// Use this for initialization
	void Start () 
	{
		// Keeps the existing x and y and sets a random z between minZrot and maxZrot.
		transform.localRotation = Quaternion.Euler (new Vector3 (transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, Random.Range (minZrot, maxZrot)));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
