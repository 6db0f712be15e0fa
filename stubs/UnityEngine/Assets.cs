// Stand-in for Unity's assets: Resources.Load from the list of blank placeholder assets in the Resources folder
// beside the binaries (and text files there), TextAsset, AudioClip, Font, Texture2D, AudioSource and GUI.
// Nothing is drawn or heard; every value is kept.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static Dictionary<string, string> list;

		static string Folder { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"); } }

		// 一覧にない素材は null
		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset)) return asset;
			foreach (string ext in new[] { ".txt", ".json" })
			{
				string file = Path.Combine(Folder, path + ext);
				if (File.Exists(file)) asset = new TextAsset { name = Name(path), text = File.ReadAllText(file) };
			}
			if (asset == null && List().ContainsKey(path)) asset = Make(path, null);
			if (asset != null) loaded[path] = asset;
			return asset;
		}

		static Dictionary<string, string> List()
		{
			if (list != null) return list;
			list = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(Folder, "assets.list")))
			{
				int colon = line.LastIndexOf(':');
				if (line.StartsWith("#") || colon < 0) continue;
				list[line.Substring(0, colon).Trim()] = line.Substring(colon + 1);
			}
			return list;
		}

		static string Name(string path)
		{
			return path.Substring(path.LastIndexOf('/') + 1);
		}

		static Object Make(string path, Transform parent)
		{
			string[] types = list[path].Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (types.Length == 1 && types[0] == "AudioClip") return new AudioClip { name = Name(path) };
			if (types.Length == 1 && types[0] == "Font") return new Font { name = Name(path) };
			GameObject go = new GameObject(Name(path));
			Engine.objects.Remove(go);
			go.transform.parent = parent;
			// Each AddComponent here runs Awake, so the first load of a prefab runs its scripts'
			// Awake, which Unity does not do for prefab assets.
			foreach (string type in types) go.AddComponent(FindType(type));
			foreach (string child in list.Keys)
			{
				if (child.StartsWith(path + "/") && child.IndexOf('/', path.Length + 1) < 0) Make(child, go.transform);
			}
			return go;
		}

		static Type FindType(string typeName)
		{
			foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (Type t in asm.GetTypes())
				{
					if (t.Name == typeName && typeof(Component).IsAssignableFrom(t)) return t;
				}
			}
			throw new InvalidOperationException("unknown component type in assets.list: " + typeName);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioClip : Object { }

	public class Font : Object { }

	public enum FontStyle { Normal }

	public enum TextureFormat { ARGB32 }

	public class Texture2D : Object
	{
		readonly Color[] pixels;
		readonly int width;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			pixels[y * width + x] = color;
		}

		public void Apply() { }
	}

	public static class GUI
	{
		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture2D image) { }
	}

	// 素材の音は空（長さ 0）：一度きりの再生は次のフレームには終わっている
	public sealed class AudioSource : Behaviour
	{
		int playFrame = -1;
		bool playing;

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public bool isPlaying
		{
			get { return playing && (loop || playFrame == Engine.frameCount); }
		}

		public void Play()
		{
			playing = true;
			playFrame = Engine.frameCount;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			// The clip argument is ignored and this does what Play does; Unity plays the given
			// clip instead of the source's own.
			Play();
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
