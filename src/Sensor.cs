/*
 * Keeps a list of the colliders currently inside this object's trigger, adding on enter and
 * removing on exit, with each collider held at most once. ObjectTackleController reads the list
 * each frame and removes balls it has handled.
 */
using UnityEngine;
using System.Collections.Generic;
using Rewired;

public class Sensor : MonoBehaviour 
{
    /// <summary>
    /// Not created in this class, so it must already exist before the first trigger event.
    /// </summary>
    public List<Collider> collidersInTrigger;

	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    public void OnTriggerEnter(Collider other)
    {
        // The Contains check keeps a collider from being listed twice if enter fires again.
        if (!collidersInTrigger.Contains(other))
        {
            collidersInTrigger.Add(other);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (collidersInTrigger.Contains(other))
        {
            collidersInTrigger.Remove(other);
        }
    }

    public bool ListContains(Collider c)
    {
        if (collidersInTrigger.Contains(c))
        {
            return true;
        }

        return false;
    }

    public void RemoveFromList(Collider c)
    {
        if (collidersInTrigger.Contains(c))
        {
            collidersInTrigger.Remove(c);
        }
    }
}
