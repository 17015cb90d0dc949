using System;
using System.IO;
using System.Text;

// The game as a person plays it, through the player: a fresh start, then typed commands.
public static class Play
{
	static string prefs;

	// a new game: an empty PlayerPrefs file, the engine and the game's statics reset, StartMenu loaded
	public static string fresh()
	{
		if (prefs != null && File.Exists(prefs)) {
			File.Delete(prefs);
		}
		prefs = Path.Combine(Path.GetTempPath(), "game-prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		Environment.SetEnvironmentVariable("GAME_PREFS", prefs);
		return Program.start();
	}

	// the game closed and started again, its PlayerPrefs kept
	public static string restart()
	{
		Program.end();
		return Program.start();
	}

	// runs the command lines; returns what they print
	public static string run(params string[] lines)
	{
		StringBuilder s = new StringBuilder();
		foreach (string line in lines) {
			s.Append(Program.run(line));
		}
		return s.ToString();
	}
}
