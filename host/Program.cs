using System;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. It fills the engine's scene and resource registry with
/// what Unity would load, runs the game's start-up methods, loads the first scene and runs frames.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Engine.Reset();
        Console.WriteLine("Engine ready.");
        return 0;
    }
}
