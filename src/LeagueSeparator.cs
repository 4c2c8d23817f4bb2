using UnityEngine;
using TMPro;


/// <summary>
/// Holds a text reference only; it has no behaviour.
/// </summary>
public class LeagueSeparator : MonoBehaviour
{
    public TextMeshProUGUI theText;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
