// The player: does Unity's part for the game. It makes the scene object (a GameObject with Fade and StartGame),
// runs frames, turns typed lines into touches and prints the screen as text.
//   mono Player.exe [save folder]
//   tap X Y | drag X1 Y1 X2 Y2 | ad | show      (screen pixels, from the bottom left)
using System;
using System.Collections.Generic;
using System.Globalization;
using NendUnityPlugin.AD;
using UnityEngine;

/// <summary>
/// Tap, Drag and Ad each end with FramesPerLine frames so that what the input started moves on
/// before the next line; Show runs no frame.
/// </summary>
public static class Host
{
	const int FramesPerLine = 60;

	// シーンのオブジェクトを作り、最初の 60 フレームを進める
	public static void Start(string saveFolder)
	{
		Engine.Reset();
		// Set before AddComponent, which runs Awake at once, so code there already sees this
		// folder.
		if (saveFolder != null) Application.persistentDataPath = saveFolder;
		GameObject scene = new GameObject("StartGame");
		// Added before StartGame, so Fade's Awake, Start and Update each run first: Engine.Frame
		// walks components in the order they were added.
		scene.AddComponent<Fade>();
		scene.AddComponent<StartGame>();
		Frames(FramesPerLine);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	static void Touch(float x, float y, TouchPhase phase)
	{
		Input.SetTouch(new Vector2(x, y), phase);
		Engine.Frame();
	}

	public static void Tap(float x, float y)
	{
		// Began and Ended fall on two frames; ClearTouch then leaves touchCount at 0, or the Ended
		// touch would be seen again every frame.
		Touch(x, y, TouchPhase.Began);
		Touch(x, y, TouchPhase.Ended);
		Input.ClearTouch();
		Frames(FramesPerLine);
	}

	public static void Drag(float x1, float y1, float x2, float y2)
	{
		const int steps = 10;
		Touch(x1, y1, TouchPhase.Began);
		// Dragging 0,0 to 100,200 moves through 10,20, 20,40 and so on, reaching 100,200 on the
		// tenth Moved frame.
		for (int i = 1; i <= steps; i++) Touch(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps, TouchPhase.Moved);
		Touch(x2, y2, TouchPhase.Ended);
		Input.ClearTouch();
		Frames(FramesPerLine);
	}

	// 画面にあるバナーをクリック
	public static void Ad()
	{
		foreach (GameObject go in Engine.sceneObjects)
		{
			NendAdBanner banner = go.GetComponent<NendAdBanner>();
			if (banner != null && go.activeInHierarchy) banner.Click();
		}
		Frames(FramesPerLine);
	}

	public static Vector3 ScreenPoint(GameObject go)
	{
		return Camera.main.WorldToScreenPoint(go.transform.position);
	}

	// 画面：表示中のスプライト、ラベル、SpriteStudio のモデル（タップできるものは名前つき）
	public static List<string> Show()
	{
		List<string> lines = new List<string>();
		foreach (GameObject go in Engine.sceneObjects)
		{
			if (!go.activeInHierarchy) continue;
			Vector3 p = ScreenPoint(go);
			// Rounded to whole pixels, with a dot as decimal sign in any culture.
			string at = string.Format(CultureInfo.InvariantCulture, " at {0:0},{1:0}", p.x, p.y);
			BoxCollider2D bc = go.GetComponent<BoxCollider2D>();
			// Marks objects with an enabled BoxCollider2D, which Physics2D.OverlapPointNonAlloc
			// can find under a tap.
			string tap = bc != null && bc.enabled ? " tap " + go.name : string.Empty;
			UISprite sp = go.GetComponent<UISprite>();
			if (sp != null && sp.enabled) lines.Add("sprite " + sp.spriteName + at + " depth " + sp.depth + tap);
			UILabel lb = go.GetComponent<UILabel>();
			if (lb != null && lb.enabled) lines.Add("label \"" + lb.text.Replace("\n", "\\n") + "\"" + at + " depth " + lb.depth);
			Script_SpriteStudio_Root ss = go.GetComponent<Script_SpriteStudio_Root>();
			if (ss != null) lines.Add("model " + ss.model + at + (ss.StatusIsPlaying ? " playing" : string.Empty));
		}
		return lines;
	}

	public static void Line(string line)
	{
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		float[] n = new float[w.Length - 1];
		// All words after the first are parsed first, so a non-number throws even for ad, and tap
		// with one number fails on n[1]; Main prints either and reads on.
		for (int i = 1; i < w.Length; i++) n[i - 1] = float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "tap": Tap(n[0], n[1]); break;
			case "drag": Drag(n[0], n[1], n[2], n[3]); break;
			case "ad": Ad(); break;
			case "show": Console.WriteLine(string.Join("\n", Show())); break;
			default: Console.WriteLine("lines: tap X Y | drag X1 Y1 X2 Y2 | ad | show"); break;
		}
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : null);
		Console.WriteLine("ready: tap X Y | drag X1 Y1 X2 Y2 | ad | show");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// An exception is printed and the loop goes on, with the scene as the failed line left
			// it.
			try
			{
				Host.Line(line);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
		}
	}
}
