using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Issue 16: special tiles, obstacles and level types, played through the player on the levels of the data that have
// them. Each test fixes the seed, so a level starts on the tiles it names; it plays the swap a person finds on the board
// (Play.move), or names the one its check needs.
public class SpecialJobs
{
	// a player whose stored progress opens level n (from 0; -1 - b the boss level of map b): chosen on the map and started;
	// returns what the screen shows
	static string level(int n, int seed)
	{
		Play.fresh();
		UnityEngine.Random.seed = seed;
		// For boss levels, -1 - n gives the map: n = -1 is map 0 and n = -3 is map 2. Otherwise
		// there are 15 levels to a map, so n = 28 is map 1.
		int map = n < 0 ? -1 - n : n / 15;
		// For a boss level, every level of its map counts as reached: map 0 gives 15.
		GlobeData_UI.GetInstance.setInt("MaxLevel", n < 0 ? 15 * map + 15 : n);
		for (int m = 0; m < map; m++) {
			// The key is set for each map before this one before the map is chosen.
			GlobeData_UI.GetInstance.setInt("BossLevelIsPassNow" + m, 0);
		}
		Play.toMap("click bigMaps/" + map, "wait 2", n < 0 ? "click bossButton" : "click levelButtonPar/" + n);
		// skipButton closes the level's guide, so the board shows without it.
		return Play.run("wait 1", "click startGame", "wait 10", "click skipButton", "wait 1", "show");
	}

	// plays the move; returns what the screen shows once the board has settled, with no script error
	static string play(string move)
	{
		Play.swap(move);
		// Script errors are checked after every move, so a failure points at the move that caused
		// it.
		Assert.Empty(Engine.exceptions);
		return Play.run("show");
	}

	// how often a pattern comes on the board shown
	static int count(string board, string pattern)
	{
		// Only the text from "board " on is searched, so labels before it do not count. The text
		// must hold a board, or Substring throws.
		return Regex.Matches(board.Substring(board.IndexOf("board ")), pattern).Count;
	}

	[Fact]
	public void linesOfFourAnLOrFiveMakeStripedBombAndJewelTilesThatClearTheirCellsAndTwoSwappedTogetherCombine()
	{
		// level 29: specials placed on the board, ice under its two bottom rows to see what is cleared
		// four in a row (the O of row 0 up into row 1): a striped tile across the line, where the moved tile landed
		Assert.Contains("row 1: O_ O_ G_ O_ G_ Y_ R_ C_\nrow 0: G_ C_ O_ Y_", level(28, 244));
		// A move is column then row for each tile: "2 0 2 1" moves column 2 from row 0 up into row
		// 1.
		string s = play("2 0 2 1");
		Assert.Contains("row 1: G R- O| G G_ Y_ R_ C_\n", s);
		Assert.Contains("label GameUICtrl/myScore: 120\n", s);
		// an L or T (the Y of row 1 to the right: three along row 1, three up column 4): a bomb
		Assert.Contains("row 2: C R- Y C Y O O| Y\nrow 1: R_ R_ G_ Y_ R_ Y_ Y_ G_\nrow 0: O_ O_ R_ O_ Y_", level(28, 228));
		s = play("3 1 4 1");
		Assert.Contains("row 0: O_ O_ R_ O_ Y* R_ R_ C_\n", s);
		Assert.Contains("label GameUICtrl/myScore: 200\n", s);
		// five in a row (the Y of row 1 down into row 0): a jewel
		Assert.Contains("row 1: C_ G_ Y_ C_ R_ O_ R_ G_\nrow 0: Y_ Y_ C_ Y_ Y_ G_ Y_ R_\n", level(28, 28));
		s = play("2 0 2 1");
		Assert.Contains("row 0: C G J+ C R G_ Y_ R_\n", s);
		Assert.Contains("label GameUICtrl/myScore: 200\n", s);
		// the jewel swapped with the G beside it clears every G: the ice under them goes, the rest stays
		Assert.Contains("row 6: C Y Y C J+ G O R\n", level(28, 28));
		Assert.Contains("row 1: C_ R- Y_ C_ R_ C_ R_ R\nrow 0: Y_ Y_ C_ Y_ Y_ O Y_ R_\n", play("4 6 5 6"));

		// a striped tile in a line clears its column or row, a bomb the cells around it
		string board = "row 6: C C R Y J+ O R O\nrow 5: R R C- C Y R| G R\nrow 4: G Y O Y* O Y Y O\nrow 3: Y C C O O* C R R\n"
			+ "row 2: O R- O O G R O| C\nrow 1: R_ Y_ R_ R_ C_ C_ G_ Y_\nrow 0: G_ O_ G_ G_ R_ O_ O_ G_\n";
		// the R of row 6 down beside R|: column 5, with its ice
		Assert.Contains(board, level(28, 12));
		// The cells of column 5 are filled at random, so only the ice going from under them is
		// checked.
		Assert.Matches(@"row 1: R_ Y_ R_ R_ C_ [A-Z] G_ Y_\nrow 0: G_ O_ G_ G_ R_ [A-Z] O_ G_\n", play("6 5 6 6"));
		// R- down into the R of row 1: the whole row
		Assert.Contains(board, level(28, 12));
		Assert.Contains("row 1: O R| O O G R O| C\nrow 0: G_ O_ G_ G_ R_ O_ O_ G_\n", play("1 1 1 2"));
		// O* down beside the O O of row 2: the ice of row 1 below it and on either side
		Assert.Contains(board, level(28, 12));
		Assert.Contains("row 1: R_ Y_ R_ Y* O Y G_ Y_\nrow 0: G_ O_ G_ G_ R_ O_ O_ G_\n", play("4 2 4 3"));

		// a line of O that moves G* under Y*, then the two swapped together: they fire at once with no line, the move counts
		Assert.Contains("row 4: G Y G Y* C G R C\nrow 3: Y R Y O G* O O G\n", level(28, 20));
		s = play("3 3 4 3");
		Assert.Contains("row 4: G Y G Y* ", s);
		Assert.Contains("row 3: Y R Y G* ", s);
		// Swapping the two specials together uses exactly one move, and no bomb is left after it.
		int moves = Play.number(s, "myStep");
		s = play("3 3 3 4");
		Assert.Equal(moves - 1, Play.number(s, "myStep"));
		Assert.Equal(0, count(s, @"\*"));
	}

	// the layers of ice on the board
	static int layers(string s)
	{
		// "_" is one layer and "=" is two: "O= Y_" gives 3.
		return count(s, "_") + 2 * count(s, "=");
	}

	[Fact]
	public void iceCratesAndFrozenTilesTakeDamageFromClearsAndIceCountsForItsGoal()
	{
		// level 40: ice of two layers (=) and one (_), crates of three and two layers, tiles held in ice (^)
		string s = level(39, 39);
		Assert.Contains("row 6: G C Y^ O R R O^ B G\n", s);
		Assert.Contains("row 3: W2 W2 B B C O C W2 W2\n", s);
		Assert.Contains("row 0: R C O= Y= Y= B= Y= C O\n", s);
		// The ice goal always equals the layers left on the board.
		Assert.Equal(layers(s), Play.number(s, "myTask0"));
		// a line on ice of two layers leaves one
		s = play("5 0 6 0");
		Assert.Contains("row 0: R C O= G_ G_ Y_ B= C O\n", s);
		Assert.Equal(layers(s), Play.number(s, "myTask0"));
		// a held tile in a line is freed with it
		s = play("1 5 2 5");
		Assert.Contains("row 6: G C O ", s);
		// a line on ice of one layer clears it; the lines the falling tiles make beside the crates of row 3 take a layer off
		s = play("5 0 5 1");
		Assert.Matches(@"row 0: R C O= [A-Z] [A-Z] [A-Z] B= C O\n", s);
		// Crates of two layers (W2) are down to one (W).
		Assert.Contains("row 3: W W ", s);
		Assert.Equal(layers(s), Play.number(s, "myTask0"));
	}

	[Fact]
	public void wallsStopSwapsAndFalls()
	{
		// level 15: a wall across the middle of two columns, and one between two columns at the top
		string s = level(14, 8);
		Assert.Contains("walls: 4 7 right, 5 7 left, 4 6 right, 5 6 left, 3 4 down, 4 4 down, 3 3 up, 4 3 up\n", s);
		// a swap through a wall that would line up three (G along row 6) does nothing
		string board = Play.run("board");
		// Play.swap is used directly here, so the board can be compared unchanged before anything
		// else runs.
		Play.swap("4 6 5 6");
		Assert.Equal(board, Play.run("board"));
		// tiles cleared under the wall (three R along row 3) are filled from the side: those above it stay
		s = play("4 2 4 3");
		Assert.DoesNotContain(" .", s);
		// (\S+ ){3} skips columns 0 to 2, so columns 3 and 4 are checked.
		Assert.Matches(@"row 7: (\S+ ){3}G O ", s);
		Assert.Matches(@"row 6: (\S+ ){3}G C ", s);
		Assert.Matches(@"row 5: (\S+ ){3}C Y ", s);
		Assert.Matches(@"row 4: (\S+ ){3}G R ", s);
	}

	[Fact]
	public void portalsCarryFallingTilesToTheirExit()
	{
		// level 20: a row of holes; each column's tiles above it fall into a portal and come out below it
		string s = level(19, 19);
		Assert.Contains("portals: 0 5 to 0 3, 1 5 to 1 3, 2 5 to 2 3,", s);
		Assert.Contains("row 7: C O O Y G O R G Y\nrow 6: Y G G O C R O Y R\nrow 5: R R Y G Y C C O C\n", s);
		// three R up column 6 below the holes: the C O R above them come out in their place
		Assert.Contains("row 3: G G O Y C O R Y G\nrow 2: R C Y O Y Y O C R\nrow 1: O O G Y C O C Y Y\n", play("6 2 7 2"));
	}

	// the counts of the bombs on the board, in order
	static List<int> bombs(string s)
	{
		// A colour letter followed by a count, so "O12" gives 12. The counts are sorted lowest
		// first.
		return Regex.Matches(s.Substring(s.IndexOf("board ")), @" [A-Z](\d+)").Select(m => int.Parse(m.Groups[1].Value)).OrderBy(n => n).ToList();
	}

	// the colours of the bombs on the board
	static string bombColours(string s)
	{
		// Colours come in board order, so " O12 ... G12" gives "OG". This is what Play.move is
		// told to avoid.
		return string.Concat(Regex.Matches(s.Substring(s.IndexOf("board ")), @" ([A-Z])\d+").Select(m => m.Groups[1].Value));
	}

	[Fact]
	public void bombTilesCountDownEachMoveSpawnersAddThemAndAtZeroTheLevelEnds()
	{
		// level 26: a bomb that counts from 10, and two spawners that add one every 4 moves
		string s = level(25, 7);
		Assert.Equal(new List<int> { 10 }, bombs(s));
		for (int k = 1; k <= 10; k++) {
			// a line at the top of a colour no bomb has
			string a = play(Play.move(true, bombColours(s)));
			// New bombs start at 10, above every bomb that has counted down, so the lowest ones
			// are the old bombs, each one less than before.
			Assert.Equal(bombs(s).ConvertAll(n => n - 1), bombs(a).Take(bombs(s).Count));
			if (k == 4) {
				// After 4 moves, the first bomb is at 10 - 4 = 6 and a spawner has added one at
				// 10.
				Assert.Equal(new List<int> { 6, 10 }, bombs(a));
			}
			s = a;
		}
		Assert.Contains("panel purchseBefor\n", s);
		Assert.Contains("label GameUICtrl/myStep: 18\n", s);
	}

	[Fact]
	public void aBombAtZeroDoesNotEndTheLevelWhenItsMoveClearsTheLastBombOfTheGoal()
	{
		// level 16: four bombs to clear, two on the board counting from 12, one more every 4 moves
		Assert.Contains("row 5: R C O12 O Y G12 R C\n", level(15, 5));
		// lines through the bombs that count more than the lowest; one goes off before the goal is done: the free
		// continue gives each bomb 5 more moves
		foreach (string m in "3 0 3 1,0 6 0 7,3 0 3 1,0 6 1 6,1 5 1 6,2 4 3 4,0 3 1 3,0 1 1 1,1 4 1 5,0 2 1 2,0 3 0 4,1 6 1 7".Split(',')) {
			Play.swap(m);
		}
		Assert.Contains("panel purchseBefor\n", Play.run("panels"));
		// This takes the free continue offered on the loss window.
		Play.run("click sureButtonOnLosePurch1", "wait 1");
		foreach (string m in "4 0 5 0,4 7 5 7,3 6 4 6,6 6 6 7".Split(',')) {
			Play.swap(m);
		}
		// one left to clear, the lowest at 1: the last move clears it as the lowest reaches zero
		string s = Play.run("show");
		Assert.Contains("label GameUICtrl/myTask0: 1\n", s);
		// The lowest bomb is at 1, so the next move brings it to 0 while clearing the goal's last
		// bomb. The level is won, not lost.
		Assert.Equal(1, bombs(s)[0]);
		s = play("0 4 0 5");
		Assert.Contains("label GameUICtrl/myTask0: 0\n", s);
		Assert.Equal(0, bombs(s)[0]);
		Assert.Contains("button winButton(Clone)/shareWithFriends", Play.run("wait 20", "buttons"));
		Assert.DoesNotContain("purchseBefor", Play.run("panels"));
	}

	[Fact]
	public void colourChangingTilesChangeEachMoveAndTheirSpawnersAddThem()
	{
		// level 27: a tile that changes colour, and two spawners that add one every 5 moves
		string s = level(26, 26);
		Assert.Equal(1, count(s, "~"));
		for (int k = 1; k <= 5; k++) {
			// a line at the top of another colour
			string was = Regex.Match(s, @" (\w)~").Groups[1].Value;
			s = play(Play.move(true, was));
			Assert.NotEqual(was, Regex.Match(s, @" (\w)~").Groups[1].Value);
			// On the fifth move a spawner adds a second one.
			Assert.Equal(k < 5 ? 1 : 2, count(s, "~"));
		}
	}

	// the rows of the boy and the girl, added
	static int heights(string s)
	{
		// Each K counts its row number: two K on row 7 give 14. Splitting "row 7: ..." on ' ' and
		// ':' puts "7" at index 1.
		return s.Split('\n').Where(l => l.StartsWith("row ")).Sum(l => int.Parse(l.Split(' ', ':')[1]) * l.Split(' ').Count(t => t == "K"));
	}

	[Fact]
	public void boyAndGirlFallToTheirExitsAndCount()
	{
		// level 28: a boy and a girl (K) at the top, their exits along the bottom row
		string s = level(27, 27);
		Assert.Contains("exits: 0 0, 1 0, 2 0, 3 0, 4 0, 5 0, 6 0, 7 0\n", s);
		Assert.Equal(2, count(s, " K"));
		// The loop stops when one has left the board, or after 20 moves.
		for (int k = 0; k < 20 && Play.number(s, "myTask0") == 2; k++) {
			// each falls as the tiles under it go
			string a = play(Play.move());
			// This is ≤, not <, because a move need not clear any tile under them.
			Assert.True(heights(a) <= heights(s));
			s = a;
		}
		// one reached the bottom row: it left the board and counted
		Assert.Contains("label GameUICtrl/myTask0: 1\n", s);
		Assert.Equal(1, count(s, " K"));
	}

	[Fact]
	public void virusesSpreadAfterAMoveThatClearsNone()
	{
		// level 21: six viruses (V)
		Assert.Equal(6, count(level(20, 20), " V"));
		// a line at the top, away from them: one more
		Assert.Equal(7, count(play(Play.move(true)), " V"));
		// a line of C up column 7 beside one clears it, and none spreads
		Assert.Equal(6, count(play("7 8 8 8"), " V"));
		// level 32, twenty moves on: they have closed off an empty cell; with one beside it and a striped tile, one more spreads
		level(31, 10);
		for (int k = 0; k < 20; k++) {
			Play.swap(Play.move());
		}
		string s = Play.run("board");
		Assert.Contains("row 2: G C O R Y V V V .\nrow 1: C O Y Y G O R O| Y\n", s);
		Assert.Equal(count(s, " V") + 1, count(play("1 0 1 1"), " V"));
	}

	[Fact]
	public void clearingADoorsHeadRemovesItsBody()
	{
		// level 23: a door of four body tiles (D) and its head (a colour and #) in the middle
		Assert.Contains("row 6: O Y G C Y Y C G G\nrow 5: R R C D D Y# D D R\n", level(22, 22));
		// a line elsewhere leaves it
		Assert.Contains("D D Y# D D", play(Play.move()));
		// a line of its colour beside the head (three Y along row 6) clears the head and the body goes with it
		string s = play("6 6 6 7");
		Assert.Equal(0, count(s, " D"));
		Assert.Equal(0, count(s, "#"));
	}

	[Fact]
	public void earthClearedOffTheTopHalfLetsTheBoardRise()
	{
		// level 36: 13 rows, 9 on the screen (rows 4 to 12); earth (E) in rows 5 to 9
		string s = level(34, 34);
		Assert.Contains("row 4: ", s);
		Assert.DoesNotContain("row 3: ", s);
		// lines beside the highest earth, then one at the bottom
		foreach (string m in "4 11 5 11,4 10 5 10,4 11 5 11,4 9 4 10,6 10 7 10,2 4 3 4".Split(',')) {
			string a = play(m);
			// earth cleared counts for its goal
			Assert.True(Play.number(a, "myTask0") <= Play.number(s, "myTask0"));
			s = a;
		}
		// the highest earth below the middle of the screen: the board rose a row, the top row went
		Assert.Contains("board 8x9\nrow 11: ", s);
		Assert.Contains("row 3: ", s);
		Assert.DoesNotMatch(@"row (8|9|1\d): [^\n]*E", s);
	}

	[Fact]
	public void rushCatWalksItsPathAsTilesAreClearedAndWinsAtItsEnd()
	{
		// level 11: the cat (@) at the left end of a path along row 4, its end ($) at the right
		string s = level(10, 10);
		Assert.Contains("row 4: @ R O Y G C C Y $\n", s);
		// Gives the cat's column plus one: "@ R" gives 1 and "R @" gives 2.
		Func<string, int> cat = b => Regex.Match(b, @"row 4: ([^@\n]*)@").Groups[1].Value.Split(' ').Length;
		// " @\n" means the cat stands on the last cell of row 4.
		for (int k = 0; k < 15 && !s.Contains(" @\n"); k++) {
			// each line cleared takes it a step on (this level counts any colour)
			string a = play(Play.move());
			Assert.True(cat(a) > cat(s));
			s = a;
		}
		// at the end it has won: the moves left turn into score, then the win window
		Assert.Contains(" @\n", s);
		Assert.Contains("button winButton(Clone)/shareWithFriends", Play.run("wait 20", "buttons"));
	}

	[Fact]
	public void bossAppearsAfterAMoveAndItsShotsTurnCellsIntoWhatItIsSetTo()
	{
		// the boss level of the first map: ice to clear; the boss shoots ice, then crates in turn
		string s = level(-1, 1);
		// 12 layers, and the goal asks for the same 12.
		Assert.Equal(12, layers(s));
		Assert.Contains("label GameUICtrl/myTask0: 12\n", s);
		// a line at the top, away from the ice: the boss shows and shoots a layer of ice more on a cell, one more for the goal
		Assert.Contains("boss shows", Play.run("swap " + Play.move(true), "wait 2", "board", "wait 4"));
		s = Play.run("show");
		Assert.Equal(13, layers(s));
		Assert.Contains("label GameUICtrl/myTask0: 13\n", s);
		// a crate: one more on the board
		int crates = count(s, " W");
		Assert.Contains("boss shows", Play.run("swap " + Play.move(true), "wait 2", "board", "wait 4"));
		s = Play.run("show");
		Assert.Equal(crates + 1, count(s, " W"));
		Assert.Equal(layers(s), Play.number(s, "myTask0"));
	}
}
