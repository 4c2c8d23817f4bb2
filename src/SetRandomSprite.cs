using UnityEngine;

public class SetRandomSprite : MonoBehaviour {

	public tk2dBaseSprite baseSprite;
	public string core;
	public int max;

	// Use this for initialization
	void Start () {
		// Int Range is max-exclusive, so max+1 makes max itself possible: core0..coreN.
		baseSprite.SetSprite (core + Random.Range (0, max+1));
		baseSprite.ForceBuild ();
	}

	// Update is called once per frame
	void Update () {
		
	}

}
