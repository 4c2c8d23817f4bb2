using UnityEngine;

/// <summary>
/// Holds a sprite reference only; it has no behaviour.
/// </summary>
public class Detail : MonoBehaviour
{
    public tk2dSprite ourSprite;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
