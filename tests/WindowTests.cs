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

	// 何手か打つ：メモを１つ消す
	static masuObject Play()
	{
		masuObject cell = Game.EmptyCell(3);
		Game.Tap("map" + cell.X + cell.Y);
		Game.Tap("number" + Array.FindIndex(cell.helpNo, h => h > 0));
		return cell;
	}

	static void AssertTakesTaps()
	{
		masuObject cell = Game.EmptyCell(1);
		Game.Tap("map" + cell.X + cell.Y);
		Assert.Equal(new Vector2(StartGame.getMapOffsetX() + cell.X * 84, StartGame.getMapOffsetY() - cell.Y * 84), (Vector2)StartGame.newBaseCursor.transform.localPosition);
	}

	[Fact]
	public void RestartGoesBackToThisPuzzlesGivens()
	{
		string givens = string.Empty;
		foreach (masuObject c in Game.Start.map) givens += c.InitFlag ? c.No : 0;
		StartGame.winPoint = 3;
		int plays = StartGame.plays;
		Play();
		Game.Tap("bottom_restart");
		Game.Tap("yes_bottom");
		string after = string.Empty;
		foreach (masuObject c in Game.Start.map) after += c.No;
		Assert.Equal(givens, after);
		Game.AssertMemosAreCandidates();
		string board = Game.Board();
		Game.Tap("bottom_undo");
		Assert.Equal(board, Game.Board());
		Assert.Equal(plays, StartGame.plays);
		Assert.Equal(3, StartGame.winPoint);
		AssertTakesTaps();
	}

	[Fact]
	public void NewPuzzleIsALoss()
	{
		StartGame.winPoint = 3;
		Game.Tap("bottom_cancel");
		Game.Tap("yes_bottom");
		Assert.Equal(2, StartGame.winPoint);
		Assert.Equal(2, StartGame.plays);
		foreach (masuObject c in Game.Start.map) Assert.True(c.InitFlag == (c.No > 0));
		AssertTakesTaps();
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
		foreach (string button in new[] { "bottom_restart", "bottom_cancel", "bottom_config" })
		{
			Play();
			string board = Game.Board();
			Game.Tap(button);
			Game.Tap("no_bottom");
			Assert.Null(Game.Find("no_bottom"));
			Assert.Equal(board, Game.Board());
			AssertTakesTaps();
		}
	}
}
