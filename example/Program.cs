using System;
using UnityEngine;

// Starts the game: loads the menu, then runs the typed commands, one a line, until quit or the
// end of input. Options: --prefs FILE keeps the saves in that file; --seed N seeds Random.
string prefs = null;
int? seed = null;
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--prefs") prefs = args[i + 1];
    else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
}
Host.Start(prefs, seed);
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    try { Console.Write(Host.Command(line)); }
    catch (ArgumentException e) { Console.WriteLine(e.Message); }
}
PlayerPrefs.Save();
