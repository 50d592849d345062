// Stand-in for the CameraFade kit: StartFade brings a full-screen colour in over the given seconds;
// nothing is drawn, `show` prints the fade.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour, IDrawn
{
    [NonSerialized] Color fadeColor;
    [NonSerialized] float startTime = -1, seconds;

    public void StartFade(Color color, float seconds)
    {
        fadeColor = color;
        startTime = Time.time;
        this.seconds = seconds;
    }

    public string Describe()
    {
        if (startTime < 0) return null;
        float alpha = seconds <= 0 ? 1 : Math.Min(1, (Time.time - startTime) / seconds);
        return "fade " + fadeColor + " at " + alpha.ToString("F2");
    }
}
