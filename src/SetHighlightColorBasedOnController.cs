/*
 * Sets the Button's highlight colour to one of two preset colours, one used for mouse input and
 * one for controller input.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetHighlightColorBasedOnController : MonoBehaviour 
{
	public Color Mouse = new Color32(0,0,0,183);
	public Color Contoler = Color.black;

	public void SetMouseColor()
	{
		// ColorBlock is a struct, so it must be copied out, changed and assigned back for the
		// change to take effect.
		ColorBlock newColors = GetComponent<Button>().colors;
		newColors.highlightedColor = Mouse;
		GetComponent<Button>().colors = newColors;
	}
	
	public void SetControllerColor()
	{
		ColorBlock newColors = GetComponent<Button>().colors;
		newColors.highlightedColor = Contoler;
		GetComponent<Button>().colors = newColors;
	}

}
