using System;
using UnityEngine;

/// <summary>
/// The start: builds the scenes as the engine would and reads one typed command a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host host = new Host(Console.Out);
        string line;
        while (!Engine.is_quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            host.Do(line);
        }
    }
}
