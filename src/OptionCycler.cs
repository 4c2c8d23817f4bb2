/*
 * Shows one entry of a list of objects at a time and lets callers step through them with
 * wraparound, animating each change. CycleUp and CycleDown move currentItem, enlarge the newly
 * shown item to 1.5 times its size and make the cover fully opaque at 0.9 scale. Update then keeps
 * only the current item active and eases scales and opacity back a little each frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OptionCycler : MonoBehaviour
{
    public List<GameObject> itemsToCycle;
    public int currentItem;
    public bool Randomise;
    public CanvasGroup cover;
    private Vector3 initialIconSize;
    private Vector3 initialCoverSize;
    private float selectedScale = 1.5f;

    /// <summary>
    /// Needs at least one item and an assigned cover, since it reads the first item's scale and the
    /// cover's scale. Every item eases back to the first item's scale.
    /// </summary>
    private void Start()
    {
        if (Randomise)
        {
            currentItem = UnityEngine.Random.Range(0, itemsToCycle.Count);
        }
        initialIconSize = itemsToCycle[0].transform.localScale;
        initialCoverSize = cover.transform.localScale;
    }

    private void Update()
    {
        for (int a = 0; a < itemsToCycle.Count; a++)
        {
            if (a == currentItem)
            {
                itemsToCycle[a].SetActive(true);
            }
            else
            {
                itemsToCycle[a].SetActive(false);
            }

            itemsToCycle[a].transform.localScale = Vector3.Lerp(itemsToCycle[a].transform.localScale, initialIconSize, 0.2f);
        }

        if (cover != null)
        {
            cover.alpha = Mathf.Lerp(cover.alpha, 0f, 0.1f);
            cover.transform.localScale = Vector3.Lerp(cover.transform.localScale, initialCoverSize, 0.2f);
        }
    }

    /// <summary>
    /// With three items, stepping up from index 2 gives 3, which exceeds 2 and wraps to 0.
    /// CycleDown wraps from 0 to 2 the same way.
    /// </summary>
    public void CycleUp()
    {
        currentItem++;

        if (currentItem > (itemsToCycle.Count - 1))
        {
            currentItem = 0;
        }

        cover.alpha = 1f;
        float scale = 0.6f;
        cover.transform.localScale = new Vector3(selectedScale * scale, selectedScale * scale, selectedScale * scale);
        itemsToCycle[currentItem].transform.localScale = new Vector3(selectedScale, selectedScale, selectedScale);
    }

    public void CycleDown()
    {
        currentItem--;

        if (currentItem < 0)
        {
            currentItem = (itemsToCycle.Count - 1);
        }

        cover.alpha = 1f;
        float scale = 0.6f;
        cover.transform.localScale = new Vector3(selectedScale * scale, selectedScale * scale, selectedScale * scale);
        itemsToCycle[currentItem].transform.localScale = new Vector3(selectedScale, selectedScale, selectedScale);

    }
}
