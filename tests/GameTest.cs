using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a level as the start does and drives it through the command loop: frames, mouse, keys
/// and clicks.
/// </summary>
public abstract class GameTest
{
    static bool registered;
    protected StringWriter log = new StringWriter();

    protected GameTest()
    {
        if (!registered) Levels.Register();
        registered = true;
        Engine.Output = log;
        Run("release mouse", "mouse 400 300");
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Execute(command);
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static T[] All<T>() where T : Component
    {
        return (T[])Object.FindObjectsOfType(typeof(T));
    }

    /// <summary>Loads Garden and starts the game with the play/pause toggle.</summary>
    protected void StartGarden()
    {
        Run("load Garden", "wait 0.5", "click Close Objectives Button", "click Play Pause Toggle", "wait 0.1");
    }

    /// <summary>Selects the agent with a click, then drops each action's icon on its grid at (x, y) in 0..1.</summary>
    protected void Train(string agent, params object[] actionsAndPlaces)
    {
        Run("mouse " + agent + " Agent", "press mouse", "wait 0.1", "release mouse", "wait 0.1");
        for (int i = 0; i < actionsAndPlaces.Length; i += 3)
        {
            float x = 580 + 180 * (float)actionsAndPlaces[i + 1], y = 30 + 180 * (float)actionsAndPlaces[i + 2];
            Run("click " + agent + " Action " + actionsAndPlaces[i], "wait 0.1",
                "mouse " + x + " " + y, "wait 0.1", "press mouse", "wait 0.1", "release mouse", "wait 0.1");
        }
        Run("mouse 400 300", "wait 0.1");
    }
}

public static class Ground
{
    /// <summary>The mouse command for a point of the ground, through Garden's main camera as it starts.</summary>
    public static string Mouse(float x, float z)
    {
        return "mouse " + (x * 20 + 400) + " " + (z * 20 * Mathf.Sqrt(0.5f) + 300);
    }
}
