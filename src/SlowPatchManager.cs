/*
 * Tracks the slow patches a player is inside, filled by SlowPatch trigger events. Each frame
 * SlowestAmount becomes the smallest Amount among them, capped at 1. For example, patches of 0.6
 * and 0.8 give 0.6, a lone 1.2 gives 1, and no patches give 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlowPatchManager : MonoBehaviour 
{
    public List<SlowPatch> slowPatchesImIn;
    public float SlowestAmount = 1f;

	// Use this for initialization

	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        float lowestAmount = 1f;
	    foreach(SlowPatch p in slowPatchesImIn)
        {
            if(p.Amount<lowestAmount)
            {
                lowestAmount = p.Amount;
            }
        }

        SlowestAmount = lowestAmount;
	}

    public void RegisterSlowPatch(SlowPatch p)
    {
        if (!slowPatchesImIn.Contains(p))
        {
            slowPatchesImIn.Add(p);
        }
    }

    public void UnregisterSlowPatch(SlowPatch p)
    {
        if (slowPatchesImIn.Contains(p))
        {
            slowPatchesImIn.Remove(p);
        }
    }
}
