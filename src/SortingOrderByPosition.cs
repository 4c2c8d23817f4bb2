/*
 * Sets the sorting order of each assigned renderer from the negated world z plus offset, so
 * objects with smaller z draw in front. The cast truncates toward zero before negating: z 3.7
 * gives -3, z -2.5 gives 2, and any z between -1 and 1 gives 0.
 */
using UnityEngine;

public class SortingOrderByPosition : MonoBehaviour {

    public Transform ourTransform;
    public MeshRenderer ourRenderer;
    public SpriteRenderer ourSprite;
    public tk2dSprite ourTk2dSprite;
    public int offset;

    // Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        int sortingOrder = (int)ourTransform.position.z * -1;

        if (ourRenderer!=null)
        {
            ourRenderer.sortingOrder = sortingOrder+offset;
        }

        if (ourSprite!=null)
        {
            ourSprite.sortingOrder = sortingOrder+offset;
        }

        if(ourTk2dSprite!=null)
        {
            ourTk2dSprite.SortingOrder = (sortingOrder + offset);
        }
    }
}
