// Stand-in for the UI open/close motion asset (EMOpenCloseMotion): a panel that opens and closes.
// It only keeps whether it is open; nothing moves.
using UnityEngine;

public class EMOpenCloseMotion : MonoBehaviour
{
    /// <summary>Host side: whether the panel is open (closed until opened).</summary>
    public bool isOpen;

    public void Open(bool b) { isOpen = true; }
    public void Close(bool b) { isOpen = false; }

    /// <summary>Opens when open is true, closes when false.</summary>
    public void OpenClose(bool open) { isOpen = open; }
}
