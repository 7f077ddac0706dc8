using UnityEngine;


public class MobileInput : MonoBehaviour {
    /// <summary>
    /// Static, so every MobileInput instance shares one zoom toggle state.
    /// </summary>
    [HideInInspector]public static int count = 0;
    // Input method for Jump
    public void onJump(bool j)
    {
        InputControl._Intance.jumpPress = j;
    }

    // input method for Zoom out
    public void onZoom(bool down)
    {
        // Calls alternate: the first sets both zoom flags to down, the second always clears them.
        // So press and release act as one toggle.
        if (count == 1)
        {
            InputControl._Intance.zoomHold = false;
            InputControl._Intance.zoomPress = false;
            count = 0;
            return;
        }
        InputControl._Intance.zoomHold = down;
        InputControl._Intance.zoomPress = down;
        count += 1;
    }

    //input method for Fire
    public void onFire(bool f)
    {
        InputControl._Intance.fireHold = f;
    }

    //input method for change Gun
    public void onGun(int g)
    {
        InputControl._Intance.mouseWheel = g;
    }

    //Input Controle for Sprint
    public void onRun(bool run)
    {
        InputControl._Intance.sprintHold = run;
        Debug.Log("Running");
    }
}
