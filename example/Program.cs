// The host's part: does what Unity would for the game's scripts — builds the scenes and prefabs in code,
// loads "Cover", then runs the player loop on typed commands (see Commands.Usage) until EOF, quit or Application.Quit.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Commands.Start();
        bool echo = Console.IsInputRedirected;
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (echo) Console.WriteLine("> " + line);
            Console.Write(Commands.Run(line));
        }
    }
}
