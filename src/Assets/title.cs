/*
 * Runs the title screen. Start builds the buttons, a tiled background and a banner, then fades in
 * from black. Update reads the touch and the object under the pointer each frame and steps mode
 * through FADEIN, MOVE and FADEOUT. A release over a button starts its tween and a fade to black;
 * when that fade ends, the chosen next status goes to StartGame.capStatus and the panel and this
 * component are destroyed.
 */
using UnityEngine;

// タイトル画面
public class title : MonoBehaviour
{
	GameObject nendObj;
	GameObject titlePanel;
	GameObject curObj;
	GameObject loadObj;
	GameObject configObj;

	Sys.gameStatus mode = Sys.gameStatus.INIT;
	Sys.touchData touchData;
	float move = 0.05f;
	/// <summary>
	/// Next status chosen by push, handed to StartGame.capStatus once the fade-out has ended.
	/// </summary>
	Sys.gameStatus cStatus = Sys.gameStatus.START;
	Vector2 ckp;
	Collider2D[] hits = new Collider2D[3];

	void Start ()
	{
		int wcx = StartGame.wcx;
		int wcy = StartGame.wcy;

		titlePanel = objManager.makePanel("titlePanel", StartGame.anchor.transform);

		// 開始ボタン
		curObj = makeButton("curStart", "CommonUI_btn_start", StartGame.getMapOffsetX()+168, StartGame.getMapOffsetY()-870);
		// ロードボタン
		if(StartGame.mapJsonData != string.Empty){
			// The continue button is made only when a saved board exists, so with no save its name
			// can never be hit.
			loadObj = makeButton("loadStart", "CommonUI_btn_restart", StartGame.getMapOffsetX()+504, StartGame.getMapOffsetY()-870);
		}
		// オプションボタン
		configObj = makeButton("configStart", "GameUI_btn_option", StartGame.getMapOffsetX()+672-15, StartGame.getMapOffsetY()+55);

		// 背景
		for(int yy=0;yy < Mathf.Ceil(wcy / 177)+2;yy++){
			for(int xx=0;xx < Mathf.Ceil(wcx / 162)+2;xx++){
				GameObject backObj = objManager.makeObject("background", titlePanel.transform);
				UISprite spB = objManager.makeSprite(backObj, "OptionUI_bg0", StartGame.atlas[0], -wcx/2+162*xx, wcy/2-177*yy);
				spB.depth = 190;
				spB.MakePixelPerfect();
			}
		}

		nendObj = StartGame.setBanner(titlePanel.transform);

		//フェードイン
		StartGame.fd.changeTexture(Color.black);
		StartGame.fd.fadeAlpha(1);
		StartGame.fd.fadeAdd(-move);
		StartGame.fd.fadeStart();

		touchData = new Sys.touchData();

		mode = Sys.gameStatus.FADEIN;
	}

	GameObject makeButton(string name, string spriteName, float x, float y)
	{
		GameObject obj = objManager.makeObject(name, titlePanel.transform);
		UISprite sp = objManager.makeSprite(obj, spriteName, StartGame.atlas[0], x, y);
		sp.depth = Sys.depth_title;
		UISpriteData dt = sp.GetAtlasSprite();

		BoxCollider2D bx2D = obj.AddComponent<BoxCollider2D>();
		bx2D.size = new Vector2(dt.width, dt.height);

		StartGame.buttonScale1(obj);
		return obj;
	}

	void Update ()
	{
		touchData = Sys.touchProc(touchData);

		string hitObj = checkPoint();

		switch(mode){

		// フェードイン中
		case Sys.gameStatus.FADEIN:
			// Once the fade-in stops, taps are accepted and the title music on channel 2 starts
			// unless it is already playing.
			if(StartGame.fd.getMoveFlag() == false)
			{
				mode = Sys.gameStatus.MOVE;
				StartGame.fd.fadeAdd(-move);
				// BGM
				if(StartGame.isSoundPlaying(2) == false){
					StartGame.SoundOn(2, true);
				}
			}
			break;

		// 移動
		case Sys.gameStatus.MOVE:
			if(touchData.status == Sys.touchType.UP){
				if(hitObj.Equals("curStart")){
					// 新しく始めるのでmapのセーブデータをリセット
					StartGame.mapJsonData = string.Empty;
					Sys.save();
					push(curObj, Sys.gameStatus.START);
				}
				if(hitObj.Equals("loadStart")){
					push(loadObj, Sys.gameStatus.START);
				}
				if(hitObj.Equals("configStart")){
					push(configObj, Sys.gameStatus.CONFIG);
				}
			}
			break;

		// フェードアウト中
		case Sys.gameStatus.FADEOUT:
			if(StartGame.fd.getMoveFlag() == false)
			{
				// Runs only after the fade-out has fully covered the screen; Destroy(this) removes
				// just this component, so Update is no longer called.
				titlePanel.SetActive(false);
				StartGame.SoundAllOff();
				mode = Sys.gameStatus.STOP;
				StartGame.capStatus = cStatus;
				Destroy(titlePanel);
				Destroy(this);
			}
			break;

		default:
			break;
		}
	}

	void push(GameObject obj, Sys.gameStatus next)
	{
		// Expects the pressed button to carry a tweenManager with its tween already set.
		tweenManager pt = obj.GetComponent<tweenManager>();
		pt.tw.start();

		Singleton<SoundPlayer>.instance.playSE("start", -1);
		mode = Sys.gameStatus.FADEOUT;
		cStatus = next;
		StartGame.fd.changeTexture(Color.black);
		StartGame.fd.fadeAdd(move);
		StartGame.fd.fadeStart();
	}

	string checkPoint(){
		string hitObj = string.Empty;
		ckp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		var hitCount = Physics2D.OverlapPointNonAlloc(ckp, hits);
		// Counts down through the hits, so the name left at the end is that of hits[0]; with no
		// hit the empty string comes back and matches no button.
		while(hitCount-- > 0)
		{
			hitObj = hits[hitCount].gameObject.name;
		}
		return hitObj;
	}
}
