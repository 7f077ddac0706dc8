// Stand-in for the iTween animation script: the camera fade only. The fade's amount moves toward
// the target at the rate that reaches it in the given time.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static float fade;
    static float target, rate;

    public static GameObject CameraFadeAdd()
    {
        fade = 0f;
        var fader = new GameObject("iTween Camera Fade");
        fader.AddComponent<iTween>();
        return fader;
    }

    public static void CameraFadeTo(float amount, float time)
    {
        target = amount;
        rate = Math.Abs(amount - fade) / time;
    }

    void Update()
    {
        float step = rate * Time.deltaTime;
        fade = Math.Abs(target - fade) <= step ? target : fade + Math.Sign(target - fade) * step;
    }
}
