using UnityEngine;
using Vectrosity;
using UnityEngine.UI;
using TMPro;
using Rewired;

/// <summary>
/// Copies the chosen axes of the target's world position each frame, keeps the other axes, then
/// adds offset, so offset applies even on untracked axes.
/// </summary>
public class TrackObject : MonoBehaviour {

	public Transform toTrack;
	public Transform ourTransform;

	public bool trackX;
	public bool trackY;
	public bool trackZ;

	public Vector3 offset;
	public MeshRenderer ourMeshRenderer;

	void Start ()
    {
	}

	void Update ()
    {
        if(toTrack == null)
        {
            return;
        }

        Vector3 ourPos = ourTransform.position;

        if (trackX)
        {
            ourPos.x = toTrack.position.x;
        }
        if (trackY)
        {
            ourPos.y = toTrack.position.y;
        }
        if(trackZ)
        {
            ourPos.z = toTrack.position.z;
        }

        // Offset is added after copying, so it shifts tracked and untracked axes alike every
        // frame.
        ourPos += offset;

        ourTransform.position = ourPos;
	}
}
