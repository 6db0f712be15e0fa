using UnityEngine;

/// <summary>
/// 文字データ.
/// </summary>
public class stringObject : MonoBehaviour
{
    GameObject panel;
    GameObject obj;
    UILabel lb;
	Sys.twData fd = null;
	Color col;
	private System.Func<string, string> funct;

	/// <summary>
	/// A fade set by setFade before Start is kept.
	/// </summary>
	void Start(){
		// フェード
		if(fd == null){
			fd = new Sys.twData();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Needs setObject called first. Alpha comes from the fade, while the colour comes from
		// col.
		if(fd.move() == true){
			col.a = fd.pos;
			lb.color = col;
		}

        if (funct != null)
        {
            // The callback runs every frame with an empty string, and its result replaces any text
            // set by setText.
            setText(funct(string.Empty));
        }
    }

    /// <summary>
    /// オブジェクト設定
    /// </summary>
    /// <param name="name">パネル名</param>
    /// <param name="tr">親トランスフォーム</param>
	public void setObject(string name, Transform tr){
        panel = objManager.makePanel(name, tr);
		obj = objManager.makeObject(name+"_obj", panel.transform);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
        lb = objManager.makeLabel(obj, string.Empty);
		// col keeps the label colour so the fade can change alpha alone.
		col = lb.color;
	}
	/// <summary>
	/// フォント変更
	/// </summary>
	/// <param name="font">ロードネーム</param>
	public void setFont(string font){
		lb.trueTypeFont = Resources.Load (font) as Font;
	}
	
	/// <summary>
	/// パネルのスケール変更
	/// </summary>
	/// <param name="v"></param>
	public void setPanelScale(Vector3 v){
		panel.transform.localScale = v;
	}

	/// <summary>
	/// パネルのスケール取得
	/// </summary>
	public Vector3 getPanelScale(){
		return panel.transform.localScale;
	}

	
	/// <summary>
	/// 位置設定
	/// </summary>
	/// <param name="v">座標</param>
	public void setPos(Vector3 v){
		lb.transform.localPosition = v;
	}
	/// <summary>
	/// フォントスタイル
	/// </summary>
	public void setStyle(FontStyle st){
		lb.fontStyle = st;
	}
	
	/// <summary>
	/// テキスト設定
	/// </summary>
	/// <param name="st">文字列</param>
	public void setText(string st){
		lb.text = st;
	}
	
	public string getText(){
		return lb.text;
	}
	/// <summary>
	/// フォントサイズ設定
	/// </summary>
	/// <param name="sz">サイズ</param>
	public void setFontSize(int sz){
		lb.fontSize = sz;
	}
	
	/// <summary>
	/// サイズ設定
	/// </summary>
	/// <param name="ww">横</param>
	/// <param name="hh">縦</param>
	public void setSize(int ww, int hh){
		lb.width = ww;
		lb.height = hh;
	}
	
	/// <summary>
	/// 深度設定
	/// </summary>
	/// <param name="dp">深さ</param>
	public void setDepth(int dp){
		lb.depth = dp;
	}
	
	/// <summary>
	/// 色設定
	/// </summary>
	/// <param name="cl">色</param>
	public void setColor(Color cl){
        lb.color = cl;
        // The stored colour is refreshed, otherwise a running fade would bring back the old RGB.
        col = lb.color;
    }

    /// <summary>
    /// 表示切替
    /// </summary>
    /// <param name="sw">ON/OFF</param>
    public void setActive(bool sw)
    {
        panel.SetActive(sw);
    }
    
	public void setFade(Sys.twMode md, float st, float ed, int time)
	{
		// Replaces any running fade.
		fd = new Sys.twData();
		fd.set(md, st, ed, time);

	}

    /// <summary>
    /// ファンクションセット
    /// </summary>
    /// <param name="ac">アクション</param>
    public void setFunc(System.Func<string, string> ac)
    {
        funct = ac;
    }
}
