using UnityEngine;

/// <summary>
/// Moves this UI object to a world transform plus an offset every frame. With no target, it stays
/// where it is.
/// </summary>
public class UITrackObject : MonoBehaviour {

    public Transform ourTransform;
    public Camera mainCam;
    public Transform toTrack;
    public Vector3 offset;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if(toTrack == null)
        {
            return;
        }

        ourTransform.position = toTrack.position + offset;
	}
}
