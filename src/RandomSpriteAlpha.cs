using UnityEngine;

public class RandomSpriteAlpha : MonoBehaviour {

	public tk2dBaseSprite theSprite;
	public float minA;
	public float maxA;

	// Use this for initialization
	void Start () {
		Color col = theSprite.color;
		// Only alpha changes; the sprite keeps its colour.
		col.a = Random.Range (minA, maxA);
		theSprite.color = col;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
