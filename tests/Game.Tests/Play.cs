using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

// The game as a person plays it, through the player: a fresh start, then typed commands.
public static class Play
{
	static string prefs;

	// a new game: an empty PlayerPrefs file, the engine and the game's statics reset, StartMenu loaded
	public static string fresh()
	{
		// The previous start's file is deleted so that temporary files do not pile up.
		if (prefs != null && File.Exists(prefs)) {
			File.Delete(prefs);
		}
		// A new file name on each fresh start means the game finds no stored values.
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

	// a first start: from the menu through the intro story (skipped) to the level map, then the command lines; returns
	// what they print
	public static string toMap(params string[] then)
	{
		return run("click goNextLevel", "frames 1", "click jump", "wait 2") + run(then);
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

	// drags the tiles of a move ("I J K L"), then waits until the board stops changing
	public static void swap(string move)
	{
		run("swap " + move);
		// Compares the board with the board one second later. After 10 tries it stops, even if the
		// board still changes.
		for (int n = 0; n < 10 && run("board") != run("wait 1", "board"); n++) {
		}
	}

	// each move the first that lines up three (with the free continues when the moves run out), until the result
	public static string playToTheResult()
	{
		// Capped at 80 moves, so that a level which never ends cannot hang the test.
		for (int n = 0; n < 80 && !run("panels").Contains("winOrLose"); n++) {
			// The offer when moves run out is accepted, which gives the free continue.
			if (run("panels").Contains("purchseBefor")) {
				run("click sureButtonOnLosePurch1", "wait 1");
			}
			string m = move();
			// With no move found, a second passes for the board to change.
			if (m == null) {
				run("wait 1");
			} else {
				swap(m);
			}
		}
		return run("wait 3", "show", "sprites");
	}

	// the number a label shows (its thousands commas dropped)
	public static int number(string screen, string label)
	{
		// The thousands commas are dropped before parsing: "1,234" gives 1234.
		return int.Parse(Regex.Match(screen, Regex.Escape(label) + @": ([\d,]+)").Groups[1].Value.Replace(",", ""));
	}

	// the first swap of neighbours that lines up three of a colour not in avoid, as a person finds one on the board
	// shown ("I J K L"): from the bottom row up, or from the top row down (fewer tiles fall); null when there is none
	public static string move(bool fromTop = false, string avoid = "")
	{
		// Keeps the first character of each tile token as its colour. Rows are printed with the
		// top row first.
		List<string> b = run("board").Split('\n').Where(l => l.StartsWith("row ")).Select(l => string.Concat(l.Split(':')[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(t => t[0]))).ToList();
		int h = b.Count, w = b[0].Length;
		// j counts from the bottom row. Off the board it reads '.', which is no colour, so runs
		// end at the edges.
		Func<int, int, char> at = (i, j) => i < 0 || j < 0 || i >= w || j >= h ? '.' : b[h - 1 - j][i];
		for (int r = 0; r < h; r++) {
			int j = fromTop ? h - 1 - r : r;
			for (int i = 0; i < w; i++) {
				for (int d = 0; d < 2; d++) {
					// When d is 0 this is the right-hand neighbour; when d is 1 it is the one
					// above.
					int k = i + 1 - d, l = j + d;
					char x = at(i, j), y = at(k, l);
					// Only colour letters are considered, and a swap of two equal colours would
					// change nothing.
					if ("ROYGCB".IndexOf(x) < 0 || "ROYGCB".IndexOf(y) < 0 || x == y) {
						continue;
					}
					// This is the board with the two tiles exchanged.
					Func<int, int, char> s = (p, q) => p == i && q == j ? y : p == k && q == l ? x : at(p, q);
					bool lx = lined(s, i, j), ly = lined(s, k, l);
					// The tile now at (i, j) has colour y, so a line made there is refused when y
					// is in avoid; the same holds for x at (k, l).
					if ((lx || ly) && !(lx && avoid.IndexOf(y) >= 0) && !(ly && avoid.IndexOf(x) >= 0)) {
						return i + " " + j + " " + k + " " + l;
					}
				}
			}
		}
		return null;
	}

	static bool lined(Func<int, int, char> at, int i, int j)
	{
		char c = at(i, j);
		Func<int, int, int> run = (dx, dy) => {
			int n = 0;
			for (int s = 1; at(i + dx * s, j + dy * s) == c; s++) {
				n++;
			}
			return n;
		};
		// Two more of the same colour in a row or in a column make three.
		return run(1, 0) + run(-1, 0) >= 2 || run(0, 1) + run(0, -1) >= 2;
	}
}
