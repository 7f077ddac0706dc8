// Stand-in for the player controller's InputControl script: it holds the input that MobileInput's
// buttons set, for the controller to read.
using UnityEngine;

public class InputControl : MonoBehaviour
{
    public static InputControl _Intance;
    public bool jumpPress, zoomHold, zoomPress, fireHold, sprintHold;
    public int mouseWheel;

    void Awake()
    {
        _Intance = this;
    }
}
