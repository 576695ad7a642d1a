// The start: dotnet run --project example. Plays the game on the console (see README.md).
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Player.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Player.Do(line))
                break;
        }
        Engine.Unload();
    }
}
