/*
 * Static helpers that build NGUI objects. makeObject and makePanel do the same thing: they create
 * a named GameObject under the given parent with zero local position and unit scale. makeSprite,
 * makeLabel and makeWidget add the matching component to an object that already exists and return
 * it.
 */
using UnityEngine;

/// <summary>
/// オブジェクトマネージャー.
/// </summary>
public static class objManager
{
    /// <summary>
    /// オブジェクト作成
    /// </summary>
    /// <returns>作成したオブジェクト</returns>
    /// <param name="name">オブジェクト名</param>
    /// <param name="tr">親トランスフォーム</param>
    public static GameObject makeObject(string name, Transform tr)
    {
        GameObject ans = new GameObject();
		ans.name = name;
		// The parent is set before the local position and scale, so both are relative to the
		// parent.
		ans.transform.parent = tr;
		ans.transform.localPosition = new Vector3(0,0,0);
		ans.transform.localScale = new Vector3(1,1,1);
        return ans;
    }
	// 作成
	public static GameObject makePanel(string name, Transform tr)
	{
		GameObject ans = new GameObject ();
		ans.name = name;
		ans.transform.parent = tr;
		ans.transform.localPosition = new Vector3(0,0,0);
		ans.transform.localScale = new Vector3(1,1,1);

		return ans;
	}

    /// <summary>
    /// スプライト作成
    /// </summary>
    /// <returns>作成したスプライト</returns>
    /// <param name="obj">オブジェクト</param>
    /// <param name="name">スプライト名</param>
    /// <param name="atlas">アトラス</param>
    /// <param name="x">座標X</param>
    /// <param name="y">座標Y</param>
    public static UISprite makeSprite(GameObject obj, string name, UIAtlas atlas, float x, float y)
    {
        Sys.dLog("makeSprite name="+name);
        UISprite ans = obj.AddComponent<UISprite>();
        ans.atlas = atlas;
        ans.spriteName = name;
        // The atlas entry is looked up by name, and its width and height are copied so the widget
        // matches the sprite's pixel size.
        UISpriteData dt = ans.GetAtlasSprite();
        ans.transform.localScale = new Vector3(1, 1, 1);
        ans.width = dt.width;
        ans.height = dt.height;

        Vector3 local_objpos                    = new Vector3(x, y, 0);
        // The position is applied to the object after sizing, overriding the zero position set by
        // makeObject.
        obj.transform.localPosition             = local_objpos;
        return ans;
    }
    /// <summary>
    /// ラベル作成
    /// </summary>
    /// <returns>作成したラベル</returns>
    /// <param name="obj">オブジェクト</param>
    public static UILabel makeLabel(GameObject obj, string text)
    {
        UILabel ans = obj.AddComponent<UILabel>();
        ans.text = text;
        // Setting name on a component renames its GameObject, so every label's object ends up
        // named "labelxx" instead of the name given to makeObject.
        ans.name = "labelxx";
        return ans;
    }
    /// <summary>
    /// ウィジェット作成
    /// </summary>
    /// <returns>The widget.</returns>
    /// <param name="obj">オブジェクト</param>
    /// <param name="depth">深さ</param>
    public static UIWidget makeWidget(GameObject obj, int depth)
    {
        UIWidget window = obj.AddComponent<UIWidget>();

        // The depth sets the widget's draw order among NGUI widgets.
        window.depth = depth;

        return window;
    }
}
