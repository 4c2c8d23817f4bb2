using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chain of spots where the player's team won the ball, most recent last. Scripts reach it
/// through the static I.
/// </summary>
public class ChainManager : MonoBehaviour
{
    public static ChainManager I;

    public List<Vector3> links = new List<Vector3>();
    public int maxLinks = 10;

    void Awake()
    {
        I = this;
    }

    public void AddLink(Vector3 pos)
    {
        links.Add(pos);
        if (links.Count > maxLinks)
        {
            links.RemoveAt(0);
        }
    }
}
