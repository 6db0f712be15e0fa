// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour and Transform:
// the scene hierarchy that the game's scripts build and run in, with Destroy and Instantiate as Unity does them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objName; }
			set { objName = value; }
		}

		// 破棄はフレームの終わりに行われる
		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.pendingDestroy.Add(obj);
		}

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied; a component passed in fails the cast, where Unity
			// would clone its whole object.
			return ((GameObject)original).Copy(null, original.name + "(Clone)");
		}

		// 破棄されたオブジェクトは null と等しい
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed;
			bool bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public Transform transform { get; private set; }
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			// Awake runs at once even on an inactive object; Unity waits until it is first active.
			Component c = (Component)Activator.CreateInstance(type, true);
			return Attach(c);
		}

		Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed) return (T)c;
			}
			return null;
		}

		// Instantiate: 子とコンポーネントごと複製する
		internal GameObject Copy(Transform parent, string copyName)
		{
			GameObject go = new GameObject(copyName);
			go.active = active;
			go.layer = layer;
			go.tag = tag;
			go.transform.parent = parent;
			go.transform.localPosition = transform.localPosition;
			go.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				if (c is Transform || c.destroyed) continue;
				go.Attach(c.Clone());
			}
			foreach (Transform child in transform)
			{
				child.gameObject.Copy(go.transform, child.gameObject.name);
			}
			return go;
		}

		internal void Kill()
		{
			destroyed = true;
			Engine.objects.Remove(this);
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform) child.gameObject.Kill();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Clone()
		{
			// A shallow copy: fields that refer to objects in the original hierarchy still point
			// there, where Unity retargets them to the clones.
			Component c = (Component)MemberwiseClone();
			c.destroyed = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override Component Clone()
		{
			MonoBehaviour mb = (MonoBehaviour)base.Clone();
			mb.started = false;
			return mb;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class Transform : Component, IEnumerable
	{
		Transform parentTr;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get { return parentTr; }
			set
			{
				if (parentTr != null) parentTr.children.Remove(this);
				// localPosition is kept, so the world position moves with the new parent; Unity's
				// parent setter keeps the world position.
				parentTr = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 lossyScale
		{
			get
			{
				if (parentTr == null) return localScale;
				Vector3 p = parentTr.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public Vector3 position
		{
			get
			{
				if (parentTr == null) return localPosition;
				Vector3 s = parentTr.lossyScale;
				Vector3 p = parentTr.position;
				return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
			}
		}

		public Transform FindChild(string childName)
		{
			return children.Find(c => c.gameObject.name == childName);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
