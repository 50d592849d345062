using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part: registers the levels, loads the first (or the one named on the command line)
/// and hands standard input (or a command file named on the command line) to the command loop.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Levels.Register();
        object level = 0;
        TextReader input = Console.In;
        foreach (string arg in args)
        {
            int index;
            if (File.Exists(arg)) input = File.OpenText(arg);
            else level = int.TryParse(arg, out index) ? (object)index : arg;
        }
        Engine.LoadLevel(level);
        Host.Run(input);
    }
}
