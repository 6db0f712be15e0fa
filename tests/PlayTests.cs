/*
 * Tests play on a new game: the puzzle made and its counts, choosing cells and toggling memos with
 * cat or number buttons, dragging numbers in direct input, the tidy button and undo. Each test
 * boots its own game and disposes it, which deletes its save folder.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayTests
{
	[Fact]
	public void NewGameMakesAPuzzleWithItsMemosAndCounts()
	{
		using (new Game())
		{
			Assert.Equal(0, StartGame.plays);
			Game.Tap("curStart");
			Assert.Equal(1, StartGame.plays);
			StartGame sg = Game.Start;
			int easy = sg.getEasy();
			int[] givens = new int[10];
			int[] holes = new int[9];
			for (int y = 0; y < 9; y++)
			{
				for (int x = 0; x < 9; x++)
				{
					masuObject cell = sg.map[x, y];
					// Holes are counted per 3x3 block, and every given number must fit its row,
					// column and block.
					if (cell.No == 0) holes[cell.blockNo]++;
					else
					{
						Assert.True(cell.InitFlag);
						Assert.True(sg.isYokoNum(x, y) && sg.isTateNum(x, y) && sg.isBlockNum(x, y));
						givens[cell.No]++;
					}
				}
			}
			foreach (int h in holes) Assert.InRange(h, StartGame.easyCharaMin[easy], StartGame.easyCharaMax[easy] - 1);
			Game.AssertMemosAreCandidates();
			// Each bottom button shows how many of its number are left to place: if 3 is given
			// five times, it shows btmnum_4.
			for (int n = 1; n <= 9; n++) Assert.Equal("GameUI_base0_btmnum_" + (9 - givens[n]), Game.Remaining(n));
		}
	}

	[Fact]
	public void SelectAndMarkWithCats()
	{
		using (new Game())
		{
			Game.Tap("curStart");
			SelectAndMark("n");

			// 直接入力：数字をマスへ運ぶ（初期値のマスは変わらない）
			StartGame.inMode = 0;
			StartGame sg = Game.Start;
			// n is the smallest number still left to place.
			int n = Array.FindIndex(StartGame.nokoriMap, 1, r => r > 0);
			masuObject given = null;
			foreach (masuObject c in sg.map) if (c.InitFlag && c.No != n) given = c;
			string board = Game.Board();
			// Dropping onto a given cell that holds another number leaves the board as it was.
			Drop(n, given);
			Assert.Equal(board, Game.Board());
			masuObject cell = Game.EmptyCell();
			Drop(n, cell);
			Assert.Equal(n, cell.No);
		}
	}

	static void Drop(int number, masuObject cell)
	{
		Vector3 from = Game.PointOf("number" + (number - 1));
		Vector3 to = Game.PointOf("map" + cell.X + cell.Y);
		Host.Drag(from.x, from.y, to.x, to.y);
	}

	[Fact]
	public void SelectAndMarkWithNumbers()
	{
		using (new Game())
		{
			Game.Tap("configStart");
			Game.Tap("chara0");
			Game.Tap("curStart");
			Assert.Equal(0, StartGame.getMode);
			SelectAndMark("");
		}
	}

	static void SelectAndMark(string prefix)
	{
		StartGame sg = Game.Start;
		masuObject given = null;
		foreach (masuObject c in sg.map) if (c.InitFlag) given = c;
		string board = Game.Board();
		Game.Tap("map" + given.X + given.Y);
		// Taps a number other than the given one, with 9 wrapping to button 0; on a given cell
		// this must change nothing.
		Game.Tap("number" + (given.No % 9));
		Assert.Equal(board, Game.Board());

		masuObject cell = Game.EmptyCell();
		Game.Tap("map" + cell.X + cell.Y);
		Vector3 cursor = StartGame.newBaseCursor.transform.localPosition;
		Assert.Equal(new Vector2(StartGame.getMapOffsetX() + cell.X * 84, StartGame.getMapOffsetY() - cell.Y * 84), (Vector2)cursor);
		// Each number button shows that cell's memo for it, such as na3 for a memo 3 with cats or
		// a0 for no memo with numbers.
		for (int i = 0; i < 9; i++) Assert.Equal(prefix + "a" + cell.helpNo[i], Game.SpriteOf("number" + i));

		int first = Array.FindIndex(cell.helpNo, h => h == 0);
		// Three taps on the same free memo: on, off, then on again.
		Game.Tap("number" + first);
		Assert.Equal(first + 1, cell.helpNo[first]);
		Game.Tap("number" + first);
		Assert.Equal(0, cell.helpNo[first]);
		Game.Tap("number" + first);
		int last = Array.FindLastIndex(cell.helpNo, h => h > 0);
		first = Array.FindIndex(cell.helpNo, h => h > 0);

		string remaining = Game.Remaining(last + 1);
		// The count left is the last character of the sprite name, so only one digit is read.
		int count = int.Parse(remaining.Substring(remaining.Length - 1));
		// Taking off every memo below the highest leaves that one alone, which is then placed as
		// the cell's number and lowers its count by one.
		for (int i = 0; i < last; i++) if (cell.helpNo[i] > 0) Game.Tap("number" + i);
		Assert.Equal(last + 1, cell.No);
		Assert.Equal("GameUI_base0_btmnum_" + (count - 1), Game.Remaining(last + 1));

		// 数字の入ったマスで、別の数字をタップするとメモが付く
		Game.Tap("map" + cell.X + cell.Y);
		Game.Tap("number" + first);
		Assert.Equal(first + 1, cell.helpNo[first]);
		Assert.Equal(0, cell.No);
	}

	[Fact]
	public void TidyFillsTheCandidatesAndUsesOne()
	{
		using (new Game())
		{
			Game.Tap("curStart");
			masuObject cell = Game.EmptyCell();
			int k = Game.Mark(cell);
			Assert.Equal(k + 1, cell.helpNo[k]);
			Assert.Equal(10, StartGame.helps);
			Game.Tap("bottom_help");
			Assert.Equal(9, StartGame.helps);
			Game.AssertMemosAreCandidates();

			StartGame.helps = 0;
			Game.Mark(cell);
			// With no tidies left the tap does nothing, and the non-candidate memo stays.
			Game.Tap("bottom_help");
			Assert.Equal(k + 1, cell.helpNo[k]);
			Assert.Equal(0, StartGame.helps);
		}
	}

	[Fact]
	public void UndoTakesBackTheLastChange()
	{
		using (new Game())
		{
			Game.Tap("curStart");
			string board = Game.Board();
			Game.Tap("bottom_undo");
			Assert.Equal(board, Game.Board());

			masuObject cell = Game.EmptyCell();
			Game.Mark(cell);
			int last = Array.FindLastIndex(cell.helpNo, h => h > 0);
			string remaining = Game.Remaining(last + 1);
			for (int i = 0; i < last; i++)
			{
				if (cell.helpNo[i] == 0) continue;
				// The board is recorded before each tap, so after the loop it holds the state just
				// before the number went in.
				board = Game.Board();
				Game.Tap("number" + i);
			}
			Assert.Equal(last + 1, cell.No);
			Game.Tap("bottom_undo");
			Assert.Equal(board, Game.Board());
			Assert.Equal(remaining, Game.Remaining(last + 1));
		}
	}
}
