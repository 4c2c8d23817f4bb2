using UnityEngine;

/// <summary>
/// Patch that grows more opaque each time a player enters it.
/// </summary>
public class DirtPatch : MonoBehaviour
{
    public tk2dSprite theSprite;
    public float perPlayerIncrement = 0.001f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            Color c = theSprite.color;
            // Alpha rises by 0.001 per entry with no upper cap here; 1000 entries take it from 0
            // to 1.
            c.a += perPlayerIncrement;
            theSprite.color = c;
        }
    }
}
