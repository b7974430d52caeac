// The host example: does Unity's part for the game's scripts. It builds the scenes, runs the player loop and turns
// the commands typed on standard input, one a line, into the player's input. The end of input quits.
using System;

public static class Program
{
    public static void Main()
    {
        GameHost.Start();
        string line;
        while (!GameHost.Quitted && (line = Console.ReadLine()) != null)
        {
            GameHost.Command(line);
        }
        GameHost.Command("quit");
    }
}
