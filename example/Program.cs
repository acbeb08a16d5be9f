// The start: plays the host's part. Opens a scene (Garage unless one is named), then reads the
// player's commands, one a line, from standard input until it ends.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Reset();
        Scenes.Register();
        Host.LoadScene(args.Length > 0 ? args[0] : "Garage");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
    }
}
