using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Grading : MonoBehaviour
{
    public List<Color> colours;
    public Image image;
    // Use this for initialization
    void Start()
    {
        // Random.Range with int bounds excludes the upper bound, so any colour can be picked; an
        // empty list throws.
        image.color = colours[Random.Range(0, colours.Count)];
    }

    // Update is called once per frame
    void Update()
    {

    }
}
