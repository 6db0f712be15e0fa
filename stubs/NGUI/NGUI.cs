// Stand-in for NGUI: UIRoot's scale, widgets (sprites and labels) that keep their values, and an atlas whose art is
// missing, so that every sprite of it is a blank 84 x 84 one. Nothing is drawn.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling { FixedSize }

	public Scaling scalingStyle;
	public int manualHeight;
	public int minimumHeight;
	public int maximumHeight;

	// UI の 1 ピクセル = 画面の 1 ピクセル
	void Update()
	{
		if (manualHeight > 0) transform.localScale = new Vector3(2f / manualHeight, 2f / manualHeight, 2f / manualHeight);
	}
}

public class UISpriteData
{
	public int width;
	public int height;
}

public class UIAtlas : MonoBehaviour
{
	// 絵がないので、どの名前も空の 84 x 84
	public UISpriteData GetSprite(string spriteName)
	{
		return new UISpriteData { width = 84, height = 84 };
	}
}

public class UIWidget : MonoBehaviour
{
	public enum Pivot { Center, Left }

	public int depth;
	public int width;
	public int height;
	public Pivot pivot = Pivot.Center;
	public Color color = Color.white;

	// UIRoot の下にないウィジェットは、その一番上のオブジェクトごと最初の UIRoot の下に入る
	void Start()
	{
		Transform top = transform;
		for (Transform t = transform; t != null; t = t.parent)
		{
			if (t.GetComponent<UIRoot>() != null) return;
			top = t;
		}
		foreach (GameObject go in Engine.sceneObjects)
		{
			UIRoot root = go.GetComponent<UIRoot>();
			if (root == null) continue;
			top.parent = root.transform;
			top.localPosition = Vector3.zero;
			top.localScale = new Vector3(1f, 1f, 1f);
			return;
		}
	}

	public virtual void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;

	public UISpriteData GetAtlasSprite()
	{
		return atlas == null ? null : atlas.GetSprite(spriteName);
	}

	public override void MakePixelPerfect()
	{
		UISpriteData data = GetAtlasSprite();
		if (data == null) return;
		width = data.width;
		height = data.height;
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Outline }

	public string text;
	public int fontSize = 16;
	public Font trueTypeFont;
	public FontStyle fontStyle;
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = new Vector2(1f, 1f);
}

public class UICamera : MonoBehaviour { }

public class UIAnchor : MonoBehaviour { }

public class UIScrollView : MonoBehaviour { }
