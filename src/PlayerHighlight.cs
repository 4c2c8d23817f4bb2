using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps a marker over the controlled player, offset by a fixed amount.
/// </summary>
public class PlayerHighlight : MonoBehaviour 
{
	public Transform ourTransform;
	public TeamManager TeamMgr;
	public Vector3 offset;
	public Image theImage;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// With no controlled player, the marker stays at its last position.
		if(TeamMgr.currentControlledPlayer == null)
		{
			return;
		}

		ourTransform.position = TeamMgr.currentControlledPlayer.ourTransform.position + offset;
	}

	public void Show(bool on)
	{
		theImage.enabled = on;
	}

}
