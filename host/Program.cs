// Starts the game and reads the player's commands from standard input, one a line.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        GameHost.Start(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "data"));
        string line;
        while (!UnityEngine.Engine.QuitRequested && (line = Console.ReadLine()) != null)
            if (!GameHost.Command(line)) break;
        Console.WriteLine("quit");
        return 0;
    }
}
