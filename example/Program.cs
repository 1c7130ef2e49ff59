// The start: the game in the "Menu" scene (or the scene named as the argument), driven by typed
// commands from standard input.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "Menu");
        Console.WriteLine(Host.Help);
        string line;
        while ((line = Console.ReadLine()) != null && Host.Run(line))
        {
        }
    }
}
