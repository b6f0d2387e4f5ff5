using System;
using UnityEngine;

// Plays the game in the terminal: one command a line, the screen printed after each.
Host.Start(Environment.TickCount);
Console.WriteLine(Host.Screen());
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    string said = Host.Do(line);
    if (said != null)
    {
        Console.WriteLine(said);
    }
    Console.WriteLine(Host.Screen());
}
