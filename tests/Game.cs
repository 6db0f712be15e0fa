/*
 * Boots the game through Host on a save folder unique to each instance and deletes that folder on
 * Dispose; Restart boots again on the same folder, as a relaunch would. Static helpers find
 * tappable objects by name, check that a tap at their screen point hits them first, tap there, and
 * read the board and sprites. Parallel test runs are turned off, since the game's counts live in
 * static fields and one scene list.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game started as the player starts it, on a save folder of its own.
public class Game : IDisposable
{
	public readonly string saveFolder = Path.Combine(Path.GetTempPath(), "numberplace-test-" + Guid.NewGuid().ToString("N"));

	public Game()
	{
		Host.Start(saveFolder);
	}

	public void Restart()
	{
		Host.Start(saveFolder);
	}

	public static GameObject Find(string name)
	{
		foreach (GameObject go in Engine.sceneObjects)
		{
			// Only active objects with a BoxCollider2D count, that is, those a tap could hit.
			if (go.name == name && go.activeInHierarchy && go.GetComponent<BoxCollider2D>() != null) return go;
		}
		return null;
	}

	// 名前のオブジェクトの画面上の点：Physics2D がそこで一番手前に見つけるのがそのオブジェクト
	public static Vector3 PointOf(string name)
	{
		GameObject go = Find(name);
		Assert.True(go != null, name + " is not on the screen");
		Vector3 p = Host.ScreenPoint(go);
		Collider2D[] hits = new Collider2D[3];
		int count = Physics2D.OverlapPointNonAlloc(Camera.main.ScreenToWorldPoint(p), hits);
		// The title screen acts on the name of hits[0], so the target must be the first collider
		// found at the point.
		Assert.True(count > 0 && hits[0].gameObject == go, name + " is not what a tap there hits");
		return p;
	}

	public static void Tap(string name)
	{
		Vector3 p = PointOf(name);
		Host.Tap(p.x, p.y);
	}

	public static StartGame Start
	{
		get { return Named("StartGame").GetComponent<StartGame>(); }
	}

	static GameObject Named(string name)
	{
		foreach (GameObject go in Engine.sceneObjects) if (go.name == name) return go;
		return null;
	}

	public static string SpriteOf(string name)
	{
		foreach (GameObject go in Engine.sceneObjects)
		{
			UISprite sp = go.GetComponent<UISprite>();
			if (go.name == name && go.activeInHierarchy && sp != null) return sp.spriteName;
		}
		return null;
	}

	// メモの一番多い空きマス
	public static masuObject EmptyCell()
	{
		masuObject found = null;
		int most = 0;
		foreach (masuObject cell in Start.map)
		{
			int memos = Array.FindAll(cell.helpNo, h => h > 0).Length;
			// A cell must beat the best count so far, so on a tie the first cell met wins, and
			// null comes back when no empty cell has a memo.
			if (cell.No == 0 && memos > most)
			{
				found = cell;
				most = memos;
			}
		}
		return found;
	}

	// 空きマスを選んで、候補でない数字のメモを付ける（マスは空きのまま）
	public static int Mark(masuObject cell)
	{
		int[] masu = Start.makeHelpNum(cell.X, cell.Y);
		// k then moves past indexes that already hold a memo or whose number k + 1 is a candidate,
		// so such a free non-candidate index must exist below 9.
		int k = Array.FindIndex(cell.helpNo, h => h == 0);
		while (cell.helpNo[k] != 0 || masu[k + 1] != 0) k++;
		Tap("map" + cell.X + cell.Y);
		Tap("number" + k);
		return k;
	}

	public static string Board()
	{
		string s = string.Empty;
		foreach (masuObject cell in Start.map) s += cell.No + ":" + string.Join(",", cell.helpNo) + " ";
		return s;
	}

	// 盤面の数字（given: 初期値だけ）
	public static string Numbers(bool given)
	{
		string s = string.Empty;
		foreach (masuObject cell in Start.map) s += !given || cell.InitFlag ? cell.No : 0;
		return s;
	}

	// タップを受け付ける：空きマスのタップでカーソルがそこへ動く
	public static void AssertTakesTaps()
	{
		masuObject cell = EmptyCell();
		Tap("map" + cell.X + cell.Y);
		// Cells are 84 pixels apart, so cell (2,3) puts the cursor at offset X + 168 and offset Y
		// - 252.
		Assert.Equal(new Vector2(StartGame.getMapOffsetX() + cell.X * 84, StartGame.getMapOffsetY() - cell.Y * 84), (Vector2)StartGame.newBaseCursor.transform.localPosition);
	}

	// 空きマスのメモがすべて候補どおり
	public static void AssertMemosAreCandidates()
	{
		StartGame sg = Start;
		for (int y = 0; y < 9; y++)
		{
			for (int x = 0; x < 9; x++)
			{
				if (sg.map[x, y].No != 0) continue;
				int[] masu = sg.makeHelpNum(x, y);
				// makeHelpNum is indexed by number 1 to 9 and helpNo by number minus one, so memo
				// k must equal candidate k + 1 exactly.
				for (int k = 0; k < 9; k++) Assert.Equal(masu[k + 1], sg.map[x, y].helpNo[k]);
			}
		}
	}

	public static string Remaining(int number)
	{
		return SpriteOf("number_s" + (number - 1));
	}

	public void Dispose()
	{
		Directory.Delete(saveFolder, true);
	}
}
