// Stand-in for Unity's player loop: the scene's objects and the frame a host runs
// (Start of every new behaviour, then Update, then OnGUI, then the destroys of the frame).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static int frameCount;

		// シーンのオブジェクト（作られた順）
		public static GameObject[] sceneObjects
		{
			get { return objects.ToArray(); }
		}

		// 新しいシーン：前のオブジェクトはすべて破棄される
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.Kill();
			objects.Clear();
			pendingDestroy.Clear();
			Input.ClearTouch();
		}

		public static void Frame()
		{
			frameCount++;
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (!mb.started && Live(mb))
				{
					mb.started = true;
					Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && Live(mb)) Call(mb, "Update");
			// OnGUI runs once a frame here; Unity calls it for each GUI event, at least twice a
			// frame.
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && Live(mb)) Call(mb, "OnGUI");
			foreach (Object obj in pendingDestroy.ToArray())
			{
				if (obj.destroyed) continue;
				GameObject go = obj as GameObject;
				if (go != null)
				{
					go.transform.parent = null;
					go.Kill();
				}
				else
				{
					Component c = obj as Component;
					obj.destroyed = true;
					if (c != null) c.gameObject.components.Remove(c);
				}
			}
			pendingDestroy.Clear();
		}

		// 有効なオブジェクトの有効なビヘイビア
		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && Live(mb)) list.Add(mb);
				}
			}
			return list;
		}

		static bool Live(MonoBehaviour mb)
		{
			return mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy;
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static void Call(Component c, string method)
		{
			if (c.destroyed) return;
			string key = c.GetType().FullName + "." + method;
			MethodInfo mi;
			if (!methods.TryGetValue(key, out mi))
			{
				for (Type t = c.GetType(); t != null && mi == null; t = t.BaseType)
				{
					mi = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[key] = mi;
			}
			if (mi == null) return;
			try
			{
				mi.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				// A script's exception leaves Frame, skipping the later calls and this frame's
				// destroys; Unity logs it and goes on.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
