// Stand-in for Unity's screen, time, touch input, camera, 2D physics query and layer names,
// for a portrait phone of 800 x 1280 pixels whose touches a host sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 1280; } }
	}

	public static class Application
	{
		static string dataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "numberplace");

		public static int targetFrameRate = 20;

		// ホストが変えられる
		public static string persistentDataPath
		{
			get
			{
				System.IO.Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/targetFrameRate, 0.05 at 20, not the time a frame took; a targetFrameRate of
		/// 0 gives infinity.
		/// </summary>
		public static float deltaTime { get { return 1f / Application.targetFrameRate; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];

		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return current; } }
		public static Vector3 mousePosition { get; private set; }

		// ホストのタッチ（マウス位置も一緒に）
		public static void SetTouch(Vector2 position, TouchPhase phase)
		{
			current = new Touch[] { new Touch { position = position, phase = phase } };
			mousePosition = position;
		}

		public static void ClearTouch()
		{
			current = new Touch[0];
		}
	}

	public enum CameraClearFlags { Color }

	public sealed class Camera : Behaviour
	{
		public CameraClearFlags clearFlags;
		public Color backgroundColor;
		public int cullingMask = -1;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane;
		public float farClipPlane;
		public float depth;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled && go.activeInHierarchy && go.tag == "MainCamera") return cam;
				}
				return null;
			}
		}

		// 画面の高さ = 2 * orthographicSize
		float PixelSize { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			// Maps as an unrotated orthographic camera whatever the settings: at orthographicSize
			// 5 a pixel is 10/1280 units, so 100 pixels right of centre is 0.78 units right of the
			// camera.
			return new Vector3(c.x + (p.x - Screen.width / 2f) * PixelSize, c.y + (p.y - Screen.height / 2f) * PixelSize, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / PixelSize + Screen.width / 2f, (p.y - c.y) / PixelSize + Screen.height / 2f, p.z - c.z);
		}
	}

	public class Collider2D : Behaviour { }

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal bool Holds(Vector2 p)
		{
			Vector3 c = transform.position;
			Vector3 s = transform.lossyScale;
			return System.Math.Abs(p.x - c.x) <= System.Math.Abs(size.x * s.x) / 2f
				&& System.Math.Abs(p.y - c.y) <= System.Math.Abs(size.y * s.y) / 2f;
		}
	}

	public static class Physics2D
	{
		// 点を含むコライダー、カメラに近い（z が小さい）順
		public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results)
		{
			List<BoxCollider2D> found = new List<BoxCollider2D>();
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy) continue;
				BoxCollider2D bc = go.GetComponent<BoxCollider2D>();
				if (bc != null && bc.enabled && bc.Holds(point)) found.Add(bc);
			}
			List<BoxCollider2D> sorted = new List<BoxCollider2D>();
			foreach (BoxCollider2D bc in found)
			{
				int i = sorted.FindIndex(o => o.transform.position.z > bc.transform.position.z);
				sorted.Insert(i < 0 ? sorted.Count : i, bc);
			}
			int n = System.Math.Min(sorted.Count, results.Length);
			for (int i = 0; i < n; i++) results[i] = sorted[i];
			return n;
		}
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			// Only Default is known; Unity's other built-in layers, such as UI, give -1 here.
			return layerName == "Default" ? 0 : -1;
		}

		public static string LayerToName(int layer)
		{
			return layer == 0 ? "Default" : string.Empty;
		}
	}
}
