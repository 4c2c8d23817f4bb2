/*
 * Makes a canvas item that can be dragged by mouse or moved by controller. OnDrag follows the
 * pointer, while OnSubmit picks the item up or drops it and OnMove nudges it while held. Each
 * frame, Update pulls an out-of-bounds item back to the last in-bounds position, which
 * StartStoringSafePos samples every 0.1 seconds. Update also scales the item up and eases its tilt
 * while dragged. isActive gates all of this; isDraggable is cleared by a forced end of a mouse
 * drag until the pointer is released.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

public class DraggableObject : MonoBehaviour {

	public bool isActive;
	public bool isDraggable = true;

	public Canvas myCanvas;
	public CanvasGroup ourCanvasGroup;
	public Image ourImage;
	public Image innerImage;
	public TextMeshProUGUI ourText;

	private bool resettingDragability;

	public Vector3 AnchorPoint;

	public bool beingDragged;

	private Vector3 LastSafePos;
	public int positionInList;

	private bool isControllerDrag;
	private StandaloneInputModule im;

	public void StartStoringSafePos()
	{
        // Inactive items never start the sampling coroutine, so LastSafePos stays unset.
        if (!isActive)
            return;

		LastSafePos = this.transform.position;
		StartCoroutine ("StoreSafePos");
	}

    void Update()
    {
        if (!isActive)
            return;

		if(!IsInBounds())
		{
            // A mouse drag that leaves bounds ends at once; a controller drag, or an idle item,
            // eases back 10% per frame toward LastSafePos.
            if (!isControllerDrag && beingDragged)
            {
                ForceEndDrag();
            }
            else
            {
                this.transform.position = Vector3.Lerp(this.transform.position, LastSafePos, 0.1f);
            }
		}

		float scaleFactor = 1.4f;

		// A dragged item grows to 1.4 times size quickly (0.3 per frame) and returns to normal
		// faster (0.6 per frame).
		this.transform.localScale = Vector3.Lerp(this.transform.localScale, beingDragged ? new Vector3(scaleFactor, scaleFactor, scaleFactor) : Vector3.one, beingDragged ? 0.3f : 0.6f);
		this.transform.localRotation = Quaternion.Euler(Vector3.Lerp (this.transform.localRotation.eulerAngles, Vector3.zero, beingDragged ? 0.01f : 0.6f));
    }

    private void ForceEndDrag()
    {
        if (beingDragged)
        {
            AudioController.Play("BodyDrop");
        }

        // Clearing isDraggable makes OnDrag ignore the mouse until OnPointerUp sets it again.
        isDraggable = false;
        beingDragged = false;
    }

	public void OnDrag()
	{
        if (!isActive)
            return;

        if (!isDraggable)
            return;

		Vector2 pointerPos;
		// Maps the mouse position into the canvas rectangle, then back to world space so the item
		// sits under the pointer.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(this.myCanvas.transform as RectTransform, Input.mousePosition, this.myCanvas.worldCamera, out pointerPos);
		transform.position = this.myCanvas.transform.TransformPoint (pointerPos);

		// Only the first drag frame plays the grab sound and sets a random 30 to 45 degree tilt.
		if (!beingDragged) {
			AudioController.Play ("BodyGrab");

			float rot = Random.Range (30f, 45f);
			this.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, rot));
		}

		beingDragged = true;
	}

	public void OnPointerUp()
	{
		if (beingDragged) {
			AudioController.Play ("BodyDrop");

		}

		isDraggable = true;

		beingDragged = false;

	}

	private bool IsInBounds()
	{
        // More than 225 units from the parent's origin counts as out of bounds.
        if(Vector3.Distance(transform.localPosition, Vector3.zero) > 225)
        {
            return false;
        }

		// Above y -37 the item is pushed to y -40 and still counts as in bounds, but a mouse drag
		// is ended.
		if(transform.localPosition.y > -37)
        {
            Vector3 t = transform.localPosition;
            t.y = -40;
            transform.localPosition = t;

            if(!isControllerDrag)
            {
                ForceEndDrag();
            }

            return true;
		}

		return true;
	}

	public void OnSubmit()
	{
        if (!isActive)
            return;

        if (!isDraggable)
            return;

		if (!beingDragged) {
			AudioController.Play ("BodyGrab");

			float rot = Random.Range (30f, 45f);
			this.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, rot));

			beingDragged = true;
            isControllerDrag = true;

            // Move events are raised to 60 per second while a controller drag lasts, and set to 10
            // on drop.
            if(EventSystem.current.currentInputModule is StandaloneInputModule)
            {
                im = EventSystem.current.currentInputModule as StandaloneInputModule;
                im.inputActionsPerSecond = 60;
            }
		}
		else
		{
			AudioController.Play ("BodyDrop");

			isDraggable = true;
			beingDragged = false;
            isControllerDrag = false;

            if (im != null)
            {
                im.inputActionsPerSecond = 10;
                im = null;
            }
		}
	}

	public void OnMove(BaseEventData data)
	{
		if (!beingDragged)
			return;
		
		AxisEventData aED = (AxisEventData)data;

		if (data != null) {
			Vector2 moveAmount = Vector2.zero;
			// Each move event shifts the item 5 canvas units in its direction.
			float step = 5f;

			switch (aED.moveDir) {
			case MoveDirection.Left:
				moveAmount.x -= step;
				break;
			case MoveDirection.Up:
				moveAmount.y += step;
				break;
			case MoveDirection.Right:
				moveAmount.x += step;
				break;
			case MoveDirection.Down:
				moveAmount.y -= step;
				break;
			}

			if (Camera.current != null) {
				Vector2 pos;
				// Converts the item's screen point to canvas space, adds the move there, then
				// converts it back to world space.
				RectTransformUtility.ScreenPointToLocalPointInRectangle (this.myCanvas.transform as RectTransform, Camera.current.WorldToScreenPoint (this.transform.position), myCanvas.worldCamera, out pos);

				this.transform.position = myCanvas.transform.TransformPoint (pos + moveAmount);


			}
		}
	}

	/// <summary>
	/// Every 0.1 seconds the in-bounds position is saved with z zeroed. IsInBounds may first clamp
	/// y to -40.
	/// </summary>
	private IEnumerator StoreSafePos()
	{
		while (true) {
			if (IsInBounds ()) {
				Vector3 v = this.transform.position;
				v.z = 0;
				LastSafePos = v;
			}
            yield return new WaitForSeconds(0.1f);
		}
	}
}
