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
		Assert.True(count > 0 && hits[0].gameObject == go, name + " is not what a tap there hits");
		return p;
	}

	public static void Tap(string name)
	{
		Vector3 p = PointOf(name);
		Host.Tap(p.x, p.y);
	}

	public void Dispose()
	{
		Directory.Delete(saveFolder, true);
	}
}
