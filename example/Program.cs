using System;
using UnityEngine;

/// <summary>
/// The host: registers the scenes, loads MainMenuScene and reads one command a line from standard
/// input until it ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.Load("MainMenuScene");
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Commands.Run(line, Console.Out);
        }
    }
}
