// Starts the game at its main menu and reads a player's commands from standard input until quit.
using System;
using UnityEngine;

Host.Start();
Console.WriteLine("main menu; commands: load click press release key type slide drag enddrag tilt enter exit hit set wait show quit");
string line;
while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
{
    Console.Write(Host.Run(line));
}
