// The start: builds the scene, then reads one command a line from standard input until its end,
// or until the game quits: click NAME, touch NAME, tap, escape, wait N.
using System;
using UnityEngine;

var scene = new Scene();
scene.Launch();
string line;
while (!EngineHost.quit && (line = Console.ReadLine()) != null)
	if (line.Trim().Length > 0)
		scene.Run(line);
