using System;

/// <summary>
/// The start: builds the game's scene, loads it and runs frames, reading one command a line from
/// standard input (see README).
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameScene.Build();
        GameScene.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string error = GameScene.Run(line);
            if (error != null) Console.WriteLine("error: " + error);
        }
    }
}
