// The start: `dotnet run --project host [-- --debug] [-- --scene test|samples]`, then one command a line on standard input.
using System;
using Host;
using UnityEngine.StandIn;

string scene = "main";
bool debug = false;
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--debug") debug = true;
    if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
}
Game game = Game.Start(scene, debug, "playerprefs.json", true);
string line;
while (!Player.QuitRequested && (line = Console.ReadLine()) != null)
{
    game.Do(line);
    if (line.Trim() == "quit") break;
}
