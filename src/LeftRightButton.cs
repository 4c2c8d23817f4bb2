/*
 * Turns left and right axis moves on a selected UI element into clicks on the assigned Left or
 * Right button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LeftRightButton : MonoBehaviour {
	public Button Left;
	public Button Right;

	void Start () {
	
	}
	void Update () {
	
	}

	public void Test(BaseEventData data)
	{
		if (data is AxisEventData)
		{
			AxisEventData axisData = data as AxisEventData;

			if(axisData.moveDir == MoveDirection.Left)
			{
				// Use marks the event as consumed before the click fires. A null button is
				// skipped.
				axisData.Use();
				if(Left != null)
				Left.onClick.Invoke();
			}

			if (axisData.moveDir == MoveDirection.Right)
			{
				axisData.Use();

				if(Right != null)
				Right.onClick.Invoke();
			}
		}
	}
}
