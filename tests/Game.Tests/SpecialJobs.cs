using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

// Issue 16: special tiles, obstacles and level types, played through the player on the levels of the data that have
// them. The tiles are random: each test fixes the seed and picks its moves from the board the player shows.
public class SpecialJobs
{
	// a player whose stored progress opens level n (from 0; -1 - b the boss level of map b): chosen on the map and started
	static Board level(int n, int seed)
	{
		Play.fresh();
		UnityEngine.Random.seed = seed;
		int map = n < 0 ? -1 - n : n / 15;
		GlobeData_UI.GetInstance.setInt("MaxLevel", n < 0 ? 15 * map + 15 : n);
		for (int m = 0; m < map; m++) {
			GlobeData_UI.GetInstance.setInt("BossLevelIsPassNow" + m, 0);
		}
		Play.toMap("click bigMaps/" + map, "wait 2", n < 0 ? "click bossButton" : "click levelButtonPar/" + n);
		Play.run("wait 1", "click startGame", "wait 10", "click skipButton", "wait 1");
		return new Board(Play.run("show"));
	}

	// plays the move and waits until the board has settled
	static Board play(Move m)
	{
		Play.run(m.ToString());
		string last = null, now = Play.run("wait 1", "show");
		for (int k = 0; k < 10 && now != last; k++) {
			last = now;
			now = Play.run("wait 1", "show");
		}
		return new Board(now);
	}

	// what the screen shows, with the board as the player prints it: the tile at column i, row j
	class Board
	{
		public string shown;
		public string[,] t;
		public int M { get { return t.GetLength(0); } }
		public int N { get { return t.GetLength(1); } }

		public Board(string s)
		{
			shown = s;
			string[] lines = s.Substring(s.LastIndexOf("board ")).Split('\n');
			int top = int.Parse(lines[1].Substring(4, lines[1].IndexOf(':') - 4));
			t = new string[int.Parse(lines[0].Substring(6).Split('x')[0]), top + 1];
			for (int k = 1; lines[k].StartsWith("row "); k++) {
				string[] w = lines[k].Substring(lines[k].IndexOf(':') + 2).Split(' ');
				for (int i = 0; i < M; i++) {
					t[i, top + 1 - k] = w[i];
				}
			}
		}

		public string this[int i, int j] { get { return i < 0 || j < 0 || i >= M || j >= N ? null : t[i, j]; } }

		public string label(string name)
		{
			string l = shown.Split('\n').FirstOrDefault(s => s.StartsWith("label " + name + ": "));
			return l == null ? null : l.Substring(l.IndexOf(": ") + 2);
		}

		public List<int[]> find(Func<string, bool> what)
		{
			List<int[]> found = new List<int[]>();
			for (int i = 0; i < M; i++) {
				for (int j = 0; j < N; j++) {
					if (t[i, j] != null && what(t[i, j])) {
						found.Add(new[] { i, j });
					}
				}
			}
			return found;
		}

		string colour(string s)
		{
			return s == null || "ROYGCB".IndexOf(s[0]) < 0 || s.Contains("#") ? null : s.Substring(0, 1);
		}

		bool movable(string s)
		{
			return s != null && (colour(s) != null || s[0] == 'J') && !s.Contains("^");
		}

		bool wall(Move m)
		{
			string[] w = shown.Split('\n').Where(l => l.StartsWith("walls:")).DefaultIfEmpty("").First().Split(',');
			return w.Contains(" " + m.i + " " + m.j + (m.k > m.i ? " right" : " up")) || w.Contains(" " + m.k + " " + m.l + (m.k > m.i ? " left" : " down"));
		}

		// the tile at (x, y) once the move is made
		string after(int x, int y, Move m)
		{
			return x == m.i && y == m.j ? this[m.k, m.l] : x == m.k && y == m.l ? this[m.i, m.j] : this[x, y];
		}

		// swaps that line up three or more of a colour, or move a jewel, with the cells of their lines and the tiles
		// there; throughWalls: the swaps across a wall that would
		public List<Move> moves(bool throughWalls = false)
		{
			List<Move> found = new List<Move>();
			foreach (int[] c in find(movable)) {
				foreach (Move m in new[] { new Move { i = c[0], j = c[1], k = c[0] + 1, l = c[1] }, new Move { i = c[0], j = c[1], k = c[0], l = c[1] + 1 } }) {
					if (!movable(this[m.k, m.l]) || wall(m) != throughWalls) {
						continue;
					}
					foreach (int[] p in new[] { new[] { m.i, m.j }, new[] { m.k, m.l } }) {
						string col = colour(after(p[0], p[1], m));
						int lines = 0;
						for (int d = 0; d < 2 && col != null; d++) {
							List<int[]> line = new List<int[]> { p };
							for (int s = -1; s <= 1; s += 2) {
								for (int x = p[0] + s * (1 - d), y = p[1] + s * d; colour(after(x, y, m)) == col; x += s * (1 - d), y += s * d) {
									line.Add(new[] { x, y });
								}
							}
							if (line.Count >= 3) {
								m.cells.AddRange(line);
								m.kind = ++lines == 2 ? "*" : line.Count >= 5 ? "+" : line.Count == 4 && m.kind != "+" ? "-|" : m.kind;
							}
						}
					}
					m.tiles = m.cells.ConvertAll(p => after(p[0], p[1], m));
					if (m.cells.Count > 0 || this[m.i, m.j][0] == 'J' || this[m.k, m.l][0] == 'J') {
						found.Add(m);
					}
				}
			}
			return found;
		}
	}

	class Move
	{
		public int i, j, k, l;
		public List<int[]> cells = new List<int[]>();
		public List<string> tiles;
		// the special its lines leave: "-|" a striped tile (4), "+" a jewel (5), "*" a bomb (L or T)
		public string kind = "";
		public override string ToString() { return "swap " + i + " " + j + " " + k + " " + l; }

		// the cell of a tile of its lines that ends in mark
		public int[] fires(string mark)
		{
			int n = tiles.FindIndex(t => t.EndsWith(mark));
			return n < 0 ? null : cells[n];
		}

		// how near its lines come to a cell
		public int near(int[] p)
		{
			return cells.Count == 0 ? 99 : cells.Min(c => Math.Abs(c[0] - p[0]) + Math.Abs(c[1] - p[1]));
		}
	}

	static bool special(string t)
	{
		return t != null && t.IndexOfAny(new[] { '-', '|', '*', '+' }) > 0;
	}

	// the iced cells away from a move's lines that what it fires clears: a striped tile its column (|) or row (-), a
	// bomb (*) the cells around it, the jewel (+) swapped with a tile all of that colour
	static List<int[]> hits(Board b, Move m, char what)
	{
		int[] f = m.fires(what.ToString());
		string jewel = b[m.i, m.j] == "J+" ? b[m.k, m.l] : b[m.k, m.l] == "J+" ? b[m.i, m.j] : null;
		return b.find(t => t.EndsWith("_")).FindAll(p => !m.cells.Exists(q => q[0] == p[0] && q[1] == p[1]) && (what == '+' ? jewel != null && b[p[0], p[1]][0] == jewel[0]
			: f != null && m.tiles.Count(special) == 1 && (what == '|' ? p[0] == f[0] : what == '-' ? p[1] == f[1] : Math.Abs(p[0] - f[0]) <= 1 && Math.Abs(p[1] - f[1]) <= 1)));
	}

	[Fact]
	public void stripedBombAndJewelTilesClearTheirCellsAndTwoSpecialsSwappedTogetherCombine()
	{
		// level 29: specials placed on the board, ice under its two bottom rows to see what they clear
		Board b = level(28, 5);
		string done = "", made = "";
		for (int k = 0; k < 24 && (done.Length < 5 || made.Length < 2); k++) {
			List<Move> all = b.moves();
			char check = "|-*+".FirstOrDefault(c => !done.Contains(c) && all.Exists(v => hits(b, v, c).Count > 0));
			Move m = check == 0 ? null : all.Find(v => hits(b, v, check).Count > 0);
			if (m == null && !done.Contains("2")) {
				// two specials swapped together fire at once, or one moved beside another by the line it changes places for
				m = all.Find(v => special(b[v.i, v.j]) && special(b[v.k, v.l]));
				check = m == null ? '\0' : '2';
				Func<int, int, int, int, bool> beside = (i, j, x, y) => special(b[i, j]) && new[] { b[x + 1, y], b[x - 1, y], b[x, y + 1], b[x, y - 1] }.Count(special) > (special(b[x, y]) ? 1 : 0);
				m = m ?? all.Find(v => v.cells.Count > 0 && v.tiles.TrueForAll(t => !special(t)) && (beside(v.i, v.j, v.k, v.l) || beside(v.k, v.l, v.i, v.j)));
			}
			// lines of 4, and L or T, leave a striped tile, a bomb
			m = m ?? all.Where(v => v.tiles.TrueForAll(t => !special(t))).OrderBy(v => v.kind == "" || v.kind == "+" || made.Contains(v.kind[0]) ? 1 : 0).First();
			string kind = check != 0 || m.kind == "" || m.kind == "+" || made.Contains(m.kind[0]) ? "" : m.kind;
			Func<Board, int> count = x => x.find(t => kind != "" && t.IndexOfAny(kind.ToCharArray()) > 0).Count;
			List<int[]> cells = check == 0 || check == '2' ? new List<int[]>() : hits(b, m, check);
			Board a = play(m);
			Assert.DoesNotContain(cells, c => a[c[0], c[1]].EndsWith("_"));
			if (check == '2') {
				// no line needed: the move counts and both are gone
				Assert.Equal(int.Parse(b.label("GameUICtrl/myStep")) - 1, int.Parse(a.label("GameUICtrl/myStep")));
				Assert.False(special(a[m.i, m.j]) && special(a[m.k, m.l]));
			}
			made += count(a) > count(b) ? kind.Substring(0, 1) : "";
			done += check == 0 ? "" : check.ToString();
			b = a;
		}
		Assert.Equal("*+-2|", string.Concat(done.OrderBy(c => c)));
		Assert.Equal("*-", string.Concat(made.OrderBy(c => c)));
	}

	// the cells of a kind a move's lines cover (ice =, _, a held tile ^) or pass beside (a crate W)
	static List<int[]> hit(Board b, Move m, char kind)
	{
		return kind == 'W' ? b.find(t => t[0] == 'W').FindAll(p => m.near(p) == 1) : m.cells.FindAll(p => b[p[0], p[1]].EndsWith(kind.ToString()));
	}

	[Fact]
	public void iceCratesAndFrozenTilesTakeDamageFromClearsAndIceCountsForItsGoal()
	{
		// level 40: ice of two layers (=) and one (_), crates of three and two layers, tiles held in ice (^)
		Board b = level(39, 39);
		string done = "";
		for (int k = 0; k < 20 && done.Length < 4; k++) {
			// ice under a line loses a layer (= to _, _ to none) and counts; a crate beside it one (W3 to W2 to W to
			// none); a held tile in it is freed
			string check = "=_^W".FirstOrDefault(c => !done.Contains(c) && b.moves().Exists(v => hit(b, v, c).Count > 0)).ToString();
			Move m = b.moves().Find(v => check == "\0" || hit(b, v, check[0]).Count > 0);
			List<int[]> cells = check == "\0" ? new List<int[]>() : hit(b, m, check[0]);
			Board a = play(m);
			foreach (int[] p in cells) {
				string was = b[p[0], p[1]], now = a[p[0], p[1]];
				Assert.Equal(check == "W" ? (was == "W3" ? "W2" : was == "W2" ? "W" : "") : check == "=" ? "_" : "", check == "W" ? (now[0] == 'W' ? now : "") : now.Substring(1).TrimStart('-', '|', '*', '+'));
			}
			Assert.Equal(int.Parse(b.label("GameUICtrl/myTask0")) - layers(b) + layers(a), int.Parse(a.label("GameUICtrl/myTask0")));
			done += check == "\0" ? "" : check;
			b = a;
		}
		Assert.Equal("=W^_", string.Concat(done.OrderBy(c => c)));
	}

	[Fact]
	public void wallsStopSwapsAndFalls()
	{
		// level 15: a wall across the middle of two columns, and one between two columns at the top
		Board b = level(14, 8);
		Assert.Contains("walls: 4 7 right, 5 7 left, 4 6 right, 5 6 left, 3 4 down, 4 4 down, 3 3 up, 4 3 up\n", b.shown);
		// a swap through a wall that would line up three does nothing
		Move m = b.moves(true)[0];
		Board a = play(m);
		Assert.Equal(b.shown, a.shown);
		// tiles cleared under the wall are filled from the side: those above it stay
		m = b.moves().Find(v => v.cells.Exists(c => c[1] == 3 && c[0] == 4) && v.cells.TrueForAll(c => c[1] <= 3));
		a = play(m);
		foreach (int[] c in m.cells) {
			Assert.NotEqual(".", a[c[0], c[1]]);
		}
		for (int x = 3; x <= 4; x++) {
			for (int y = 4; y < b.N; y++) {
				Assert.Equal(b[x, y], a[x, y]);
			}
		}
	}

	[Fact]
	public void portalsCarryFallingTilesToTheirExit()
	{
		// level 20: a row of holes; each column's tiles above it fall into a portal and come out below it
		Board b = level(19, 19);
		Assert.Contains("portals: 0 5 to 0 3, 1 5 to 1 3, 2 5 to 2 3,", b.shown);
		Move m = b.moves().Find(v => v.cells.TrueForAll(c => c[1] <= 3) && v.cells.TrueForAll(c => c[0] == v.cells[0][0]));
		int x = m.cells[0][0];
		Board a = play(m);
		Assert.Equal(new[] { b[x, 5], b[x, 6], b[x, 7] }, new[] { a[x, 1], a[x, 2], a[x, 3] });
	}

	// the counts of the bombs on the board, in order
	static List<int> bombs(Board b)
	{
		return b.find(t => char.IsDigit(t.Last())).ConvertAll(c => int.Parse(new string(b[c[0], c[1]].Where(char.IsDigit).ToArray()))).OrderBy(n => n).ToList();
	}

	[Fact]
	public void bombTilesCountDownEachMoveSpawnersAddThemAndAtZeroTheLevelEnds()
	{
		// level 26: a bomb that counts from 10, and two spawners that add one every 4 moves
		Board b = level(25, 25);
		Assert.Equal(new List<int> { 10 }, bombs(b));
		for (int k = 1; k <= 10; k++) {
			// a move away from the bombs
			Board a = play(away(b, t => char.IsDigit(t.Last())));
			List<int> now = bombs(a);
			Assert.Equal(bombs(b).ConvertAll(n => n - 1), now.Take(bombs(b).Count));
			if (k == 4) {
				Assert.Equal(new List<int> { 6, 10 }, now);
			}
			b = a;
		}
		Assert.Contains("panel purchseBefor\n", b.shown);
		Assert.Equal("18", b.label("GameUICtrl/myStep"));
	}

	[Fact]
	public void aBombAtZeroDoesNotEndTheLevelWhenItsMoveClearsTheLastBombOfTheGoal()
	{
		// level 16: four bombs to clear, two on the board counting from 12, one more every 4 moves
		Board b = level(15, 5);
		bool last = false;
		for (int k = 0; k < 30 && !last; k++) {
			if (b.shown.Contains("panel purchseBefor\n")) {
				// a bomb went off before the goal was done: the free continue gives each bomb 5 more moves
				b = new Board(Play.run("click sureButtonOnLosePurch1", "wait 1", "show"));
				continue;
			}
			List<int[]> at = b.find(t => char.IsDigit(t.Last()));
			Func<int[], int> count = c => int.Parse(new string(b[c[0], c[1]].Where(char.IsDigit).ToArray()));
			int low = at.Count == 0 ? 0 : at.Min(count), left = int.Parse(b.label("GameUICtrl/myTask0"));
			// a plain line through a bomb that counts more than the lowest, away from the lowest; the last one to
			// clear waits for the move that takes a bomb to zero
			Move m = b.moves().Find(v => v.kind == "" && !v.tiles.Exists(special) && at.Exists(c => count(c) > low && v.near(c) == 0) && at.TrueForAll(c => count(c) > low || v.near(c) > 1));
			last = m != null && left == 1 && low == 1;
			b = play(m == null || left == 1 && !last ? away(b, t => char.IsDigit(t.Last())) : m);
		}
		Assert.True(last);
		Assert.Equal("0", b.label("GameUICtrl/myTask0"));
		Assert.Contains(0, bombs(b));
		Assert.Contains("button winButton(Clone)/shareWithFriends", Play.run("wait 20", "buttons"));
		Assert.DoesNotContain("purchseBefor", Play.run("panels"));
	}

	// a move whose lines keep away from some tiles
	static Move away(Board b, Func<string, bool> from)
	{
		List<int[]> at = b.find(from);
		return b.moves().OrderBy(v => at.Count == 0 ? 0 : -at.Min(c => v.near(c))).First();
	}

	[Fact]
	public void colourChangingTilesChangeEachMoveAndTheirSpawnersAddThem()
	{
		// level 27: a tile that changes colour, and two spawners that add one every 5 moves
		Board b = level(26, 26);
		int changed = 0;
		for (int k = 1; k <= 5; k++) {
			Move m = away(b, t => t.EndsWith("~"));
			Board a = play(m);
			foreach (int[] c in b.find(t => t.EndsWith("~")).FindAll(c => a[c[0], c[1]].EndsWith("~"))) {
				Assert.NotEqual(b[c[0], c[1]], a[c[0], c[1]]);
				changed++;
			}
			b = a;
		}
		Assert.Equal(3, changed);
		Assert.Empty(b.find(t => t.EndsWith("~")));
		// the sixth move's tiles come in with a new one from a spawner (1 7 or 6 7)
		b = play(away(b, t => t.EndsWith("~")));
		Assert.Single(b.find(t => t.EndsWith("~")));
	}

	[Fact]
	public void boyAndGirlFallToTheirExitsAndCount()
	{
		// level 28: a boy and a girl (K) at the top, their exits along the bottom row
		Board b = level(27, 27);
		Assert.Contains("exits: 0 0, 1 0, 2 0, 3 0, 4 0, 5 0, 6 0, 7 0\n", b.shown);
		Assert.Equal(2, b.find(t => t == "K").Count);
		for (int k = 0; k < 20 && b.label("GameUICtrl/myTask0") == "2"; k++) {
			// a move that clears under one of them, or as low and near as can be
			List<int[]> ks = b.find(t => t == "K");
			Move m = b.moves().OrderBy(v => v.cells.Min(c => ks.Min(p => c[0] == p[0] && c[1] < p[1] ? 0 : Math.Abs(c[0] - p[0]) + c[1] + 1))).First();
			Board a = play(m);
			// each falls as the tiles under it go
			Assert.True(a.find(t => t == "K").Sum(c => c[1]) <= ks.Sum(c => c[1]));
			b = a;
		}
		// one reached the bottom row: it left the board and counted
		Assert.Equal("1", b.label("GameUICtrl/myTask0"));
		Assert.Single(b.find(t => t == "K"));
	}

	[Fact]
	public void virusesSpreadAfterAMoveThatClearsNone()
	{
		// level 21: six viruses (V)
		Board b = level(20, 20);
		Assert.Equal(6, b.find(t => t == "V").Count);
		// a move away from them: one more
		Board a = play(away(b, t => t.EndsWith("V")));
		Assert.Equal(7, a.find(t => t == "V").Count);
		// a line beside one clears it, and none spreads
		List<int[]> vs = a.find(t => t == "V");
		Move m = a.moves().Find(v => vs.Exists(c => v.near(c) == 1));
		b = play(m);
		Assert.True(b.find(t => t == "V").Count < 7);
	}

	[Fact]
	public void clearingADoorsHeadRemovesItsBody()
	{
		// level 23: a door of four body tiles (D) and its head (a colour and #) in the middle
		Board b = level(22, 22);
		int[] head = b.find(t => t.EndsWith("#"))[0];
		Assert.Equal(4, b.find(t => t == "D").Count);
		// lines elsewhere, or of another colour, leave it
		Move m = b.moves().Find(v => v.near(head) == 1 && v.tiles[0][0] != b[head[0], head[1]][0]) ?? away(b, t => t.EndsWith("#"));
		Board a = play(m);
		Assert.Equal(4, a.find(t => t == "D").Count);
		// a line of its colour beside the head clears the head and the body goes with it
		for (int k = 0; k < 6 && a.find(t => t == "D").Count > 0; k++) {
			m = a.moves().Find(v => v.near(head) == 1 && v.tiles[0][0] == a[head[0], head[1]][0]) ?? a.moves().OrderBy(v => v.near(head)).First();
			a = play(m);
		}
		Assert.Empty(a.find(t => t == "D" || t.EndsWith("#")));
	}

	[Fact]
	public void earthClearedOffTheTopHalfLetsTheBoardRise()
	{
		// level 36: 13 rows, 9 on the screen (rows 4 to 12); earth (E) in rows 5 to 9
		Board b = level(34, 34);
		Assert.Contains("row 4: ", b.shown);
		Assert.DoesNotContain("row 3: ", b.shown);
		for (int k = 0; k < 16 && !b.shown.Contains("row 3: "); k++) {
			// a line beside the highest earth
			List<int[]> es = b.find(t => t == "E");
			int top = es.Max(c => c[1]);
			Move m = b.moves().OrderBy(v => es.FindAll(c => c[1] == top).Min(c => v.near(c))).First();
			Board a = play(m);
			// earth cleared counts for its goal
			Assert.True(int.Parse(a.label("GameUICtrl/myTask0")) <= int.Parse(b.label("GameUICtrl/myTask0")));
			b = a;
		}
		// the highest earth below the middle of the screen: the board rose a row, the top row went
		Assert.Contains("board 8x9\nrow 11: ", b.shown);
		Assert.Contains("row 3: ", b.shown);
		Assert.True(b.find(t => t == "E").Max(c => c[1]) < 8);
	}

	[Fact]
	public void rushCatWalksItsPathAsTilesAreClearedAndWinsAtItsEnd()
	{
		// level 11: the cat (@) at the left end of a path along row 4, its end ($) at the right
		Board b = level(10, 10);
		Assert.Equal("@", b[0, 4]);
		Assert.Equal("$", b[8, 4]);
		for (int k = 0; k < 15 && b[8, 4] != "@"; k++) {
			int at = b.find(t => t == "@")[0][0];
			Board a = play(b.moves()[0]);
			// each line cleared takes it a step on (this level counts any colour)
			Assert.True(a.find(t => t == "@")[0][0] > at);
			b = a;
		}
		// at the end it has won: the moves left turn into score, then the win window
		Assert.Equal("@", b[8, 4]);
		Assert.Contains("button winButton(Clone)/shareWithFriends", Play.run("wait 20", "buttons"));
	}

	// the layers of ice on the board
	static int layers(Board b)
	{
		return b.find(t => t.EndsWith("_")).Count + 2 * b.find(t => t.EndsWith("=")).Count;
	}

	// a move away from the ice, and the boards seen until it has settled
	static Board shots(Board b, ref string seen)
	{
		Play.run(away(b, t => t.EndsWith("_")).ToString());
		for (int k = 0; k < 8; k++) {
			seen += Play.run("wait 0.5", "board");
		}
		return new Board(Play.run("wait 2", "show"));
	}

	[Fact]
	public void bossAppearsAfterAMoveAndItsShotsTurnCellsIntoWhatItIsSetTo()
	{
		// the boss level of the first map: ice to clear; the boss shoots ice, then crates in turn
		Board b = level(-1, 1);
		Assert.Equal("12", b.label("GameUICtrl/myTask0"));
		Assert.Equal(12, layers(b));
		string seen = "";
		Board a = shots(b, ref seen);
		Assert.Contains("boss shows", seen);
		// ice: a layer more on a cell, and one more for the goal
		Assert.Equal(13, layers(a));
		Assert.Equal("13", a.label("GameUICtrl/myTask0"));
		// a crate: one more on the board
		seen = "";
		b = shots(a, ref seen);
		Assert.Contains("boss shows", seen);
		Assert.Equal(a.find(t => t[0] == 'W').Count + 1, b.find(t => t[0] == 'W').Count);
		Assert.Equal(layers(b).ToString(), b.label("GameUICtrl/myTask0"));
	}
}
