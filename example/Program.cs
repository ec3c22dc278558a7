// The start: the game on the engine stand-in, driven by a player's typed commands, one a line.
using System;
using System.Globalization;
using UnityEngine;

Scenes.Start(Scenes.Build[0]);
Console.WriteLine(Scenes.Screen());
string line;
// Host.Quit is tested before each read, so a game that calls Application.Quit ends the loop; the
// end of input ends it too.
while (!Host.Quit && (line = Console.ReadLine()) != null)
{
	// At most two parts: "press Deer 1" gives "press" and the name "Deer 1", and a bare command
	// leaves the name empty.
	string[] words = line.Trim().Split(' ', 2);
	string name = words.Length > 1 ? words[1].Trim() : "";
	float seconds;
	bool done;
	switch (words[0])
	{
		case "press": done = Scenes.Press(name); break;
		case "hold": done = Scenes.Hold(name); break;
		case "release": done = Scenes.Release(name); break;
		case "aim": done = Scenes.Aim(name); break;
		case "escape": Scenes.Escape(); done = true; break;
		case "wait":
			// Read in invariant culture, so "wait 1.5" means 1.5 seconds, which Wait runs as 30
			// frames.
			done = float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
			if (done) Scenes.Wait(seconds);
			break;
		case "quit": return;
		default:
			Console.WriteLine("Commands: press NAME, hold NAME, release NAME, aim NAME, wait SECONDS, escape, quit");
			continue;
	}
	if (!done) Console.WriteLine("Nothing to press, hold, release or aim at by that name here: " + line);
	Console.WriteLine(Host.Quit ? "The game has quit." : Scenes.Screen());
}
