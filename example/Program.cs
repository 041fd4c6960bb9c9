/*
 * Loads the level given as the one argument (1 to 5, else exit code 1), then acts on one command
 * per input line. wait advances frames and the running time, send delivers a message to an active
 * object found by name, and pause raises OnApplicationPause on the active scripts. An unknown line
 * prints the usage again and no state line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// The start: plays Unity's part for one level scene on the engine stand-in. Each line of standard
// input is one thing the host does; after it, one line of the scene's state is printed.
const string usage = "commands: wait SECONDS | send OBJECT MESSAGE | pause";
if (args.Length != 1 || !int.TryParse (args[0], out int level) || level < 1 || level > 5) {
	Console.WriteLine ("unknown level: give one from 1 to 5, as in dotnet run --project example -- 1");
	return 1;
}
Level.Load (level);
Console.WriteLine ("level " + level + " loaded; " + usage);
float time = 0;
string line;
while ((line = Console.ReadLine ()) != null) {
	string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	// The invariant culture makes 0.5 parse the same in every locale. time adds the seconds as
	// typed, while RunFrames rounds them to whole 1/64 s frames: wait 0.01 runs one frame of
	// 0.015625 s but adds 0.01.
	if (words.Length == 2 && words[0] == "wait" && float.TryParse (words[1], CultureInfo.InvariantCulture, out float seconds) && seconds >= 0) {
		Application.RunFrames (seconds);
		time += seconds;
	} else if (words.Length == 3 && words[0] == "send") {
		GameObject target = GameObject.Find (words[1]);
		if (target)
			target.SendMessage (words[2]);
		else
			Console.WriteLine ("no object " + words[1] + " in the scene");
	} else if (words.Length == 1 && words[0] == "pause")
		Application.Pause ();
	else {
		Console.WriteLine (usage);
		continue;
	}
	Console.WriteLine (State (time));
}
return 0;

// Menus are looked up by clone name because Level keeps the menu objects out of the scene as
// Resources prefabs, so only copies made by Instantiate, named with (Clone), are in it.
static string State (float time) {
	List<string> state = new List<string> { time.ToString ("F2", CultureInfo.InvariantCulture) + " s" };
	foreach (string tag in new[] { "kill_stat", "health_stat", "kill_bar", "health_bar", "bullet_bar", "hint_bar", "progress_stat" }) {
		GameObject text = GameObject.FindWithTag (tag);
		if (text)
			state.Add (tag + "=" + text.guiText.text);
	}
	state.Add ("level_comp=" + PlayerPrefs.GetInt ("level_comp"));
	foreach (string menu in new[] { "pause_menu", "game_over_menu", "level_comp_menu" })
		if (GameObject.Find (menu + "(Clone)"))
			state.Add ("menu " + menu);
	foreach (string tag in new[] { "a", "b", "c" })
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag (tag)) {
			Vector3 p = enemy.transform.position;
			state.Add (string.Format (CultureInfo.InvariantCulture, "{0} at ({1:F1}, {2:F1}, {3:F1})", enemy.name, p.x, p.y, p.z));
		}
	return string.Join (" | ", state);
}
