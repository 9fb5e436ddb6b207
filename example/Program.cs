using System;
using System.IO;
using UnityEngine;

// Starts the game at "Loading" and plays it from typed lines: tap NAME, key escape, wait SECONDS, show.
string folder = Environment.GetEnvironmentVariable("MONSTERLAND_SAVE");
if (string.IsNullOrEmpty(folder))
{
    folder = Path.Combine(Directory.GetCurrentDirectory(), "save");
}
Host host = new Host(folder);
Console.Write(host.Screen());
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected)
    {
        Console.WriteLine("> " + line);
    }
    Console.Write(host.Do(line));
}
