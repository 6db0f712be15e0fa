/*
 * Tests the board rules on a started game: checking a solution, the candidate lists, the shuffled
 * grid and its holes, the level table, the undo ring and a cell's own numbers.
 */
using System;
using Xunit;

// The rules the play rests on, on the board of a started game.
public class RuleTests : IDisposable
{
	readonly Game game = new Game();

	public void Dispose()
	{
		game.Dispose();
	}

	static StartGame NewGame()
	{
		Game.Tap("curStart");
		return Game.Start;
	}

	static void Solve(StartGame sg)
	{
		// m0 holds the solution row by row, so cell (x,y) takes entry y * 9 + x.
		for (int y = 0; y < 9; y++) for (int x = 0; x < 9; x++) sg.map[x, y].No = StartGame.m0[y * 9 + x];
	}

	static bool Valid(int[,] g)
	{
		for (int i = 0; i < 9; i++)
		{
			int row = 0, col = 0, block = 0;
			for (int j = 0; j < 9; j++)
			{
				// Each row, column and block sets bit n for each number n; 0x3FE is bits 1 to 9,
				// so a repeat or an empty cell leaves one of them unset.
				row |= 1 << g[j, i];
				col |= 1 << g[i, j];
				// Block i covers x from i % 3 * 3 and y from i / 3 * 3, so block 4 starts at
				// (3,3).
				block |= 1 << g[i % 3 * 3 + j % 3, i / 3 * 3 + j / 3];
			}
			if (row != 0x3FE || col != 0x3FE || block != 0x3FE) return false;
		}
		return true;
	}

	[Fact]
	public void IsSuccessOnlyForAFullValidGrid()
	{
		StartGame sg = NewGame();
		Solve(sg);
		Assert.True(sg.isSuccess());
		sg.map[3, 0].No = sg.map[4, 0].No;
		Assert.False(sg.isYokoNum(3, 0));
		Assert.False(sg.isSuccess());
		Solve(sg);
		sg.map[3, 0].No = sg.map[3, 1].No;
		Assert.False(sg.isTateNum(3, 0));
		Solve(sg);
		// (5,2) shares the block of (3,0) but not its row or column, so only the block check
		// fails.
		sg.map[3, 0].No = sg.map[5, 2].No;
		Assert.False(sg.isBlockNum(3, 0));
		Solve(sg);
		sg.map[8, 8].No = 0;
		Assert.False(sg.isSuccess());
	}

	[Fact]
	public void HelpNumbersAreTheCandidates()
	{
		StartGame sg = NewGame();
		for (int y = 0; y < 9; y++)
		{
			for (int x = 0; x < 9; x++)
			{
				int[] masu = sg.makeHelpNum(x, y);
				for (int k = 1; k <= 9; k++)
				{
					bool used = false;
					for (int i = 0; i < 9; i++)
					{
						used |= sg.map[i, y].No == k || sg.map[x, i].No == k || sg.map[x / 3 * 3 + i % 3, y / 3 * 3 + i / 3].No == k;
					}
					Assert.Equal(used ? 0 : k, masu[k]);
				}
			}
		}
	}

	[Fact]
	public void ShuffleKeepsTheGridValidAndHolesFollowTheDifficulty()
	{
		StartGame sg = NewGame();
		sg.initMapData();
		sg.chgMapData();
		sg.shuffleMapData();
		Assert.True(Valid(StartGame.mshuffle));

		StartGame.winPoint = 45;
		sg.makeMapAnaData();
		int[] holes = new int[9];
		for (int y = 0; y < 9; y++) for (int x = 0; x < 9; x++) if (StartGame.mshuffle[x, y] == 0) holes[y / 3 * 3 + x / 3]++;
		// winPoint 45 is level 4 in the table below, which leaves 5 to 7 holes in each block.
		foreach (int h in holes) Assert.InRange(h, 5, 7);
	}

	[Fact]
	public void EasyLevelChangesPastEachPoint()
	{
		StartGame sg = NewGame();
		int[] points = { 0, 5, 6, 10, 11, 20, 21, 40, 41 };
		int[] levels = { 0, 0, 1, 1, 2, 2, 3, 3, 4 };
		for (int i = 0; i < points.Length; i++)
		{
			StartGame.winPoint = points[i];
			Assert.Equal(levels[i], sg.getEasy());
		}
	}

	[Fact]
	public void UndoRingKeepsTheLast200Changes()
	{
		StartGame sg = NewGame();
		masuObject cell = Game.EmptyCell();
		// 201 entries go through a ring of 200: the first undo restores 201 % 9 + 1 = 4, and the
		// 200th undo reaches entry 2, giving 3; entry 1 is gone, so one more undo changes nothing.
		for (int i = 1; i <= 201; i++) sg.setUndo(cell.X, cell.Y, i % 9 + 1, 0, cell.helpNo);
		sg.bakUndo();
		Assert.Equal(201 % 9 + 1, cell.No);
		for (int i = 0; i < 199; i++) sg.bakUndo();
		Assert.Equal(2 % 9 + 1, cell.No);
		cell.No = 0;
		sg.bakUndo();
		Assert.Equal(0, cell.No);
	}

	[Fact]
	public void CellKnowsItsNumberBlockAndTogglesAMemo()
	{
		masuObject cell = new masuObject();
		cell.X = 4;
		cell.Y = 7;
		// masuNo is Y * 9 + X, 7 * 9 + 4 = 67, and blockNo is Y / 3 * 3 + X / 3, 6 + 1 = 7.
		Assert.Equal(67, cell.masuNo);
		Assert.Equal(7, cell.blockNo);
		cell.setHelpNo(1, 2);
		Assert.Equal(0, cell.getHelpNo(1, 2));
		cell.setHelpNo(1, 2);
		Assert.Equal(8, cell.getHelpNo(1, 2));
	}
}
