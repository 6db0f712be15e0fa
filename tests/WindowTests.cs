/*
 * Each test gets its own Game, taps curStart, opens a confirmation window from a bottom button,
 * and checks what yes or no leaves behind; Dispose ends that Game.
 */
using System;
using UnityEngine;
using Xunit;

// The confirmation window during a game: restart, new puzzle, option, and "no".
public class WindowTests : IDisposable
{
	readonly Game game = new Game();

	public WindowTests()
	{
		Game.Tap("curStart");
	}

	public void Dispose()
	{
		game.Dispose();
	}

	// 一手打つ：メモを１つ付ける
	static void Play()
	{
		Game.Mark(Game.EmptyCell());
	}

	[Fact]
	public void RestartGoesBackToThisPuzzlesGivens()
	{
		string givens = Game.Numbers(true);
		// Set to 3 so the check below shows that restart keeps winPoint, where new puzzle and
		// option drop it to 2.
		StartGame.winPoint = 3;
		int plays = StartGame.plays;
		Play();
		Game.Tap("bottom_restart");
		Game.Tap("yes_bottom");
		Assert.Equal(givens, Game.Numbers(false));
		Game.AssertMemosAreCandidates();
		string board = Game.Board();
		// Undo right after a restart must not bring back the move made before it.
		Game.Tap("bottom_undo");
		Assert.Equal(board, Game.Board());
		Assert.Equal(plays, StartGame.plays);
		Assert.Equal(3, StartGame.winPoint);
		Game.AssertTakesTaps();
	}

	[Fact]
	public void NewPuzzleIsALoss()
	{
		StartGame.winPoint = 3;
		Game.Tap("bottom_cancel");
		Game.Tap("yes_bottom");
		Assert.Equal(2, StartGame.winPoint);
		Assert.Equal(2, StartGame.plays);
		// On the new board, only given cells (No > 0) may carry InitFlag.
		foreach (masuObject c in Game.Start.map) Assert.True(c.InitFlag == (c.No > 0));
		// 前の盤のマスは残らない：どのマスにも mapXY はひとつ
		for (int x = 0; x < 9; x++)
		{
			for (int y = 0; y < 9; y++) Assert.Single(Engine.sceneObjects, go => go.name == "map" + x + y);
		}
		Game.AssertTakesTaps();
	}

	[Fact]
	public void OptionFromTheGameIsALoss()
	{
		StartGame.winPoint = 3;
		Game.Tap("bottom_config");
		Game.Tap("yes_bottom");
		Assert.Equal(2, StartGame.winPoint);
		Game.PointOf("curStart");
		Game.PointOf("chara0");
		Game.PointOf("soundMode0");
		Assert.False(StartGame.gamePanel.activeInHierarchy);
		Assert.DoesNotContain(Host.Show(), line => line.StartsWith("model"));
	}

	[Fact]
	public void NoGoesOn()
	{
		// Each button's window is closed with no on the same game, so the moves from Play pile up
		// across iterations.
		foreach (string button in new[] { "bottom_restart", "bottom_cancel", "bottom_config" })
		{
			Play();
			string board = Game.Board();
			Game.Tap(button);
			Game.Tap("no_bottom");
			Assert.Null(Game.Find("no_bottom"));
			Assert.Equal(board, Game.Board());
			Game.AssertTakesTaps();
		}
	}
}
