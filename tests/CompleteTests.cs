/*
 * Tests finishing a puzzle. A board that is solved except for cell (4,8) is saved, continued after
 * a restart and completed. The test then checks the counts, the sounds, the saved board, the next
 * puzzle and the caps on the counts.
 */
using System;
using UnityEngine;
using Xunit;

// Completing a puzzle, continued from a saved board with one empty cell.
public class CompleteTests : IDisposable
{
	readonly Game game = new Game();

	public void Dispose()
	{
		game.Dispose();
	}

	// 最後の１マス（メモは正解と別の数字）を残した盤面をセーブして、続きから始める
	masuObject ContinueOneCellLeft()
	{
		Game.Tap("curStart");
		StartGame sg = Game.Start;
		// The board is filled from the solution m0, read row by row, and every cell is marked as
		// given before the last one is emptied.
		for (int y = 0; y < 9; y++)
		{
			for (int x = 0; x < 9; x++)
			{
				sg.map[x, y].No = StartGame.m0[y * 9 + x];
				sg.map[x, y].InitFlag = true;
			}
		}
		masuObject last = sg.map[4, 8];
		int answer = last.No;
		last.No = 0;
		last.InitFlag = false;
		last.helpNo = new int[9];
		// Two memos are set: the answer and the number after it, with 9 wrapping to 1; with answer
		// 5 they sit at indexes 4 and 5.
		last.helpNo[answer - 1] = answer;
		last.helpNo[answer % 9] = answer % 9 + 1;
		StartGame.mapJsonData = sg.makeSaveData();
		Sys.save();
		game.Restart();
		Game.Tap("loadStart");
		// The restart rebuilds the map, so the cell is fetched again after continuing.
		last = Game.Start.map[4, 8];
		Game.Tap("map48");
		return last;
	}

	static void PlaceTheLastNumber(masuObject last)
	{
		// Taps the memo that is not the answer, which removes it; the lone memo left, the answer,
		// then goes into the cell, as SelectAndMark in PlayTests also relies on.
		Game.Tap("number" + Array.FindIndex(last.helpNo, h => h > 0 && h != StartGame.m0[8 * 9 + 4]));
	}

	[Fact]
	public void CompleteThenTheNextPuzzle()
	{
		masuObject last = ContinueOneCellLeft();
		int plays = StartGame.plays;
		PlaceTheLastNumber(last);
		Assert.False(StartGame.newBaseCursor.activeSelf);
		Assert.Equal(1, StartGame.clears);
		Assert.Equal(11, StartGame.helps);
		Assert.Equal(2, StartGame.winPoint);
		Assert.Contains(Host.Show(), line => line.StartsWith("model complete"));
		Assert.False(StartGame.isSoundPlaying(0));
		Assert.Equal("new_clear", StartGame.aS[1].GetComponent<AudioSource>().clip.name);
		Sys.load();
		Assert.Equal(string.Empty, StartGame.mapJsonData);

		Game.Tap("new");
		Assert.DoesNotContain(Host.Show(), line => line.StartsWith("model complete"));
		Assert.Equal(plays + 1, StartGame.plays);
		int holes = 0;
		foreach (masuObject c in Game.Start.map) if (c.No == 0) holes++;
		// winPoint is 2 here, so the new puzzle uses the level 0 hole counts in each of the nine
		// blocks.
		Assert.InRange(holes, 9 * StartGame.easyCharaMin[0], 9 * (StartGame.easyCharaMax[0] - 1));
		Game.AssertTakesTaps();
	}

	[Fact]
	public void OptionFromTheSolvedBoard()
	{
		PlaceTheLastNumber(ContinueOneCellLeft());
		Game.Tap("bottom_config");
		Game.PointOf("chara0");
	}

	[Fact]
	public void CountsStopAtTheirCaps()
	{
		StartGame sg = Game.Start;
		// From winPoint 4 a clear adds 2, and 6 already counts as level 1; from 59 it stops at the
		// cap of 60, and clears stops at 99999.
		StartGame.clears = 99998;
		StartGame.winPoint = 4;
		sg.addClears();
		Assert.Equal(6, StartGame.winPoint);
		Assert.Equal(1, sg.getEasy());
		StartGame.winPoint = 59;
		sg.addClears();
		Assert.Equal(99999, StartGame.clears);
		Assert.Equal(60, StartGame.winPoint);

		StartGame.plays = 99999;
		sg.addPlays();
		Assert.Equal(99999, StartGame.plays);
		StartGame.helps = 20;
		StartGame.addhelps();
		Assert.Equal(20, StartGame.helps);
		StartGame.winPoint = 0;
		sg.lost();
		Assert.Equal(0, StartGame.winPoint);
	}
}
