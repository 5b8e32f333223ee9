// The host's start: registers the scenes, loads "PlanetMap" and runs the commands read from
// standard input, one a line, until quit, the end of input or Application.Quit.
using System;

Scenes.Register();
var host = new Host(Console.Out);
host.Start();
string line;
while (!host.Finished && (line = Console.ReadLine()) != null)
{
    host.Execute(line);
}
