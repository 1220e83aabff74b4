// The start: it does the Unity player's part for the game's scripts. It builds the scene, runs frames,
// takes typed commands (a button's name, tap ROW COL, wait SECONDS, quit) and prints the screen after each.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        var scene = new Scene();
        Player.Load();
        RunSeconds(1);
        scene.Print();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            if (!scene.Command(words))
            {
                Console.WriteLine("cannot: " + line.Trim());
                continue;
            }
            RunSeconds(1);
            scene.Print();
        }
        Player.Quit();
    }

    public static void RunSeconds(float seconds)
    {
        for (int i = (int)Math.Round(seconds * Player.FramesPerSecond); i > 0; i--)
            Player.Frame();
    }
}
