using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

/// <summary>
/// Selects the first button and plays the enter transition when the setup scene starts.
/// </summary>
public class PlayerSetupManager : MonoBehaviour 
{
	public ProCamera2DTransitionsFX transitions;
	public GameObject canvas;

	// Use this for initialization
	void Start () 
	{
		FirstSelectedButton.DoFirstSelect(canvas);

		transitions.TransitionEnter();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
