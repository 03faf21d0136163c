// Starts the game at the Menu and reads one command a line from standard input until it ends.
using System;

Host.Start(args.Length > 0 ? int.Parse(args[0]) : 2);
string line;
while ((line = Console.ReadLine()) != null)
{
    Host.Command(line);
}
