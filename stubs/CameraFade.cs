// Stand-in for the CameraFade kit: StartFade brings a full-screen colour in over the given seconds;
// nothing is drawn, `show` prints the fade.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour, IDrawn
{
    [NonSerialized] Color fadeColor;
    [NonSerialized] float started = -1, seconds;

    public void StartFade(Color color, float seconds)
    {
        fadeColor = color;
        started = Time.time;
        this.seconds = seconds;
    }

    public string Describe()
    {
        if (started < 0) return null;
        float alpha = seconds <= 0 ? 1 : Math.Min(1, (Time.time - started) / seconds);
        return "fade " + fadeColor + " at " + alpha.ToString("F2");
    }
}
