/*
 * Lets a UI item be dragged with the pointer. A static field publishes which item is in flight,
 * and the item snaps back unless something re-parented it during the drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PitchPositionUIManager : MonoBehaviour, IBeginDragHandler,IDragHandler,IEndDragHandler
{
	public static GameObject itemBeingDragged;
	Vector3 startPosition;
	Transform startParent;

	public void OnBeginDrag(PointerEventData eventData)
	{
		itemBeingDragged = gameObject;
		startPosition = transform.position;
		startParent = transform.parent;
		// Turning raycast blocking off lets the pointer reach drop targets under the dragged item.
		// End of drag turns it back on.
		GetComponent<CanvasGroup>().blocksRaycasts = false;
	}

	public void OnDrag(PointerEventData eventData)
	{
		transform.position = eventData.position;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		itemBeingDragged = null;
		GetComponent<CanvasGroup>().blocksRaycasts = true;

		// An unchanged parent means no drop target took the item, so it returns to where the drag
		// began.
		if(transform.parent == startParent)
		{
			transform.position = startPosition;
		}
	}
}
