using UnityEngine;
using Rewired.UI.ControlMapper;

public class InputMenu : MonoBehaviour
{
    public ControlMapper cmap;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Open(bool on)
    {
        if(on)
        {
            cmap.Open();
        }
        else
        {
            // Closes the control mapper; the true argument is passed on to ControlMapper.Close.
            cmap.Close(true);
        }
    }
}
