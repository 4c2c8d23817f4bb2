/*
 * Holds selection targets for each menu for controller navigation, and lets other code choose
 * which UI object the EventSystem selects when a menu opens. Find prefers a stored return point
 * over the default first selection, and gives null when the object has no such component.
 * SetRestorePoint records the return point.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstSelectedButton : MonoBehaviour
{
    public GameObject FirstSelected;
    public GameObject ReturnPoint;
    public GameObject metapoint;

    public static GameObject Find(GameObject on)
    {
        FirstSelectedButton p = on.GetComponent<FirstSelectedButton>();

        if (p != null)
        {
            return p.ReturnPoint != null ? p.ReturnPoint : p.FirstSelected;
        }

        return null;
    }

    public static void DoFirstSelect(GameObject on)
    {
        // When no component is found, this passes null and clears the current selection.
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(Find(on));
    }

    public static GameObject Find(CanvasGroup on)
    {
        FirstSelectedButton p = on.GetComponent<FirstSelectedButton>();

        if (p != null)
        {
            return p.ReturnPoint != null ? p.ReturnPoint : p.FirstSelected;
        }

        return null;
    }

    public static void DoFirstSelect(CanvasGroup on)
    {
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(Find(on));
    }

    internal static void SetRestorePoint(CanvasGroup canvas, GameObject currentSelected)
    {
        FirstSelectedButton p = canvas.GetComponent<FirstSelectedButton>();

        if (p != null)
        {
            p.ReturnPoint = currentSelected;
        }
    }
}
