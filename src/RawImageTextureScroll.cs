/*
 * Scrolls a RawImage's texture by adding speed times frame time to a UV offset each frame and
 * writing it into uvRect, snapping the vertical offset back once it passes ResetAt.
 */
using UnityEngine;
using UnityEngine.UI;

public class RawImageTextureScroll : MonoBehaviour {

	public Vector2 scrollSpeed;
	public RawImage theRawImage;
	public Vector2 offset;
	public bool IgnoreTimeScale;
	public float ResetPosTo = -1;
	public float ResetAt = 0.5f;

	// Use this for initialization
	void Awake () 
	{
		theRawImage.uvRect = new Rect (offset.x, offset.y, 1, 1);
	}
	
	// Update is called once per frame
	void Update () 
	{


		if (IgnoreTimeScale == true)
			offset += scrollSpeed * Time.unscaledDeltaTime;
		else
			offset += scrollSpeed * Time.deltaTime;

		theRawImage.uvRect = new Rect (offset.x, offset.y, 1, 1);

		// The reset runs after uvRect is written, so the overshooting offset is shown for one
		// frame.
		if (offset.y > ResetAt)
			offset.y = ResetPosTo;


	}
}
