// The host: starts the game as the Unity player would, then turns each typed line into touches and keys
// and prints the scene's name and what the last frame drew.
using System;
using UnityEngine;

Host.Boot();
Host.PrintScreen();
string line;
// Stops when the game quits or input ends; a failing line only prints its error.
while (!Player.quit && (line = Console.ReadLine()) != null) {
	try {
		Host.Do(line);
	}
	catch (Exception e) {
		Console.WriteLine("error: " + e.Message);
	}
	Host.PrintScreen();
}
