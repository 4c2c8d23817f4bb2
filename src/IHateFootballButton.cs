/*
 * Exposes this object's Button statically; with several instances, the last Start wins.
 */
using UnityEngine;
using UnityEngine.UI;

public class IHateFootballButton : MonoBehaviour
{
    public static Button Instance;

    // Use this for initialization
    void Start()
    {
        Instance = GetComponent<Button>();
    }
}
