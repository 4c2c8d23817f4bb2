using UnityEngine;
using Vectrosity;
using UnityEngine.UI;
using TMPro;
using Rewired;

/// <summary>
/// Copies the chosen axes of the target's world position each frame, keeps the other axes, then
/// adds offset to the copied axes.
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

        // Offset is added after copying, on the tracked axes only: added to a kept axis every
        // frame, it would move the object further each frame.
        ourPos += Vector3.Scale(offset, new Vector3(trackX ? 1 : 0, trackY ? 1 : 0, trackZ ? 1 : 0));

        ourTransform.position = ourPos;
	}
}
