/*
 * Shows the help screen: a start button, a restart button that appears only when saved map data
 * exists, a back button, a tiled background, the rules text and a banner, all built under one
 * panel. After a fade in from black, Update runs a small state machine from FADEIN through MOVE to
 * FADEOUT. In MOVE, a touch release is matched against the name of the collider under the pointer.
 * The chosen next status is kept in cStatus and handed to StartGame.capStatus only once the fade
 * out ends, after which the panel and this component are destroyed.
 */
using UnityEngine;

public class help : MonoBehaviour
{
	GameObject nendObj;
	GameObject titlePanel;
	GameObject titleObj;
	GameObject pushObj;
	UILabel titleLabel;
	UILabel pushLabel;
	GameObject[] menuObj;
	UILabel[] menuLabel;
	GameObject barBgx1;
	GameObject barBgx2;
	GameObject barBgx3;
	GameObject barBgx4;
	GameObject barBgx5;
	GameObject curObj;
	GameObject loadObj;
	GameObject configObj;
	GameObject returnObj;
	GameObject helpObj;
	float alpha = 0;
	float add;
	
	/// <summary>
	/// Drives the switch in Update; Start moves it to FADEIN, and once STOP is set no case acts on
	/// it any more.
	/// </summary>
	Sys.gameStatus mode = Sys.gameStatus.INIT;
	Sys.twData btnFd;

	Sys.touchData touchData;
	float move = 0.05f;
	/// <summary>
	/// Status published to StartGame.capStatus after the fade out: START for the start and restart
	/// buttons, CONFIG for the back button.
	/// </summary>
	Sys.gameStatus cStatus = Sys.gameStatus.START;
	Vector2 ckp;
	/// <summary>
	/// Fixed buffer for OverlapPointNonAlloc, so hit testing allocates nothing each frame; at most
	/// three overlapping colliders are reported.
	/// </summary>
	Collider2D[] hits = new Collider2D[3];
	
	void Start ()
	{
		int wcx = StartGame.wcx;
		int wcy = StartGame.wcy;

		titlePanel = objManager.makePanel("titlePanel", StartGame.anchor.transform);

		//////////////////////////////
		// 開始ボタン
		curObj = objManager.makeObject("curStart", titlePanel.transform);
		// Button positions are offsets from the map origin: start at +168, restart at +504 on the
		// same row, back at +504 and 160 units lower.
		UISprite spC = objManager.makeSprite(curObj, "CommonUI_btn_start", StartGame.atlas[0], StartGame.getMapOffsetX()+168, StartGame.getMapOffsetY()-880);
		spC.depth = 401;
		UISpriteData cDt = spC.GetAtlasSprite();

		BoxCollider2D curBX2D = curObj.AddComponent<BoxCollider2D>();
		// The collider takes the atlas sprite's size, so the area checkPoint hits matches the
		// drawn button.
		curBX2D.size = new Vector2(cDt.width, cDt.height);
		
		StartGame.buttonScale1(curObj);

		// ロードボタン
		if(StartGame.mapJsonData != string.Empty){
			loadObj = objManager.makeObject("loadStart", titlePanel.transform);
			UISprite spL = objManager.makeSprite(loadObj, "CommonUI_btn_restart", StartGame.atlas[0], StartGame.getMapOffsetX()+504, StartGame.getMapOffsetY()-880);
			spL.depth = 401;
			UISpriteData lDt = spL.GetAtlasSprite();

			BoxCollider2D loadBX2D = loadObj.AddComponent<BoxCollider2D>();
			loadBX2D.size = new Vector2(lDt.width, lDt.height);
			
			StartGame.buttonScale1(loadObj);
		}

		// もどるボタン
		returnObj = objManager.makeObject("returnStart", titlePanel.transform);
		UISprite spR = objManager.makeSprite(returnObj, "CommonUI_btn_back", StartGame.atlas[0], StartGame.getMapOffsetX()+504, StartGame.getMapOffsetY()-1040);
		spR.depth = 401;
		UISpriteData rDt = spR.GetAtlasSprite();

		BoxCollider2D returnBX2D = returnObj.AddComponent<BoxCollider2D>();
		returnBX2D.size = new Vector2(rDt.width, rDt.height);
		
		StartGame.buttonScale1(returnObj);

		// 背景
		for(int yy=0;yy < Mathf.Ceil(wcy / 177)+2;yy++){
			for(int xx=0;xx < Mathf.Ceil(wcx / 162)+2;xx++){
				GameObject backObj = objManager.makeObject("background", titlePanel.transform);				
				
				UISprite spM = objManager.makeSprite(backObj, "OptionUI_bg0", StartGame.atlas[0], -wcx/2+162*xx, wcy/2-177*yy);
				spM.depth = 190;
				spM.MakePixelPerfect();
			}
		}

		GameObject ruleObj = objManager.makeObject("rule", titlePanel.transform);
		UILabel rule = objManager.makeLabel(ruleObj, "■あそび方");
		rule.transform.localPosition = new Vector3(StartGame.getMapOffsetX()+84-35, StartGame.getMapOffsetY()+20, 0f);
		rule.fontSize = 48;
		rule.trueTypeFont = Resources.Load ("Font/por") as Font;
		ruleObj.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
		rule.width = 500;
		rule.height = 300;
		rule.depth = 441;
		rule.color = new Color (0.95f, 0.95f, 0.95f, 1);
		rule.effectStyle = UILabel.Effect.Outline;
		rule.effectColor = new Color (0.0f, 0.0f, 0.0f);
		rule.effectDistance = new Vector2 (2.0f, 2.0f);

		string knd = "数字";
		string nm = "１～９";
		string cnt = "つ";
		// Mode 1 swaps the nouns and counter in the rules text; any other mode keeps the number
		// wording.
		if(StartGame.getMode == 1){
			knd = "ネコ";
			nm = "黒～白(９種)";
			cnt = "匹";
			}
		GameObject rule06Obj = objManager.makeObject("rule06", titlePanel.transform);
		UILabel rule06 = objManager.makeLabel(rule06Obj, knd+"の入っていないマスに"
			+nm+"までの"+knd+"のどれかを１つ入れましょう。\nタテの列、ヨコの列、太線で囲まれた３×３のブロック（９つあります）のどれにも、"
			+nm+"までの"+knd+"が１"+cnt+"ずつ入るようにします。\n\n小さい"+knd+"は、なあに？\nタテの列、ヨコの列、ブロック内で使用していない"+knd+"がヒントとして小さい"+knd+"で表示されます。\n\n整頓とは？\n小さい"+knd+"を自動で整頓します。整頓回数は、コンプリートすると１回増えます。\n画面内のあるものを押すと増えるかも！？");
		rule06.transform.localPosition = new Vector3(StartGame.getMapOffsetX()+84, StartGame.getMapOffsetY()-168-220, 0f);
		rule06.fontSize = 40;
		rule06.trueTypeFont = Resources.Load ("Font/por") as Font;
		rule06Obj.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
		rule06.width = StartGame.wcx/5*4;
		rule06.height = 1000;
		rule06.depth = 441;
		rule06.color = new Color (0.0f, 0.0f, 0.0f, 1);

		nendObj = StartGame.setBanner(titlePanel.transform);

		//フェードイン
		StartGame.fd.changeTexture(Color.black);
		// The fade starts fully opaque at alpha 1 and lowers by move on each step until the fader
		// stops.
		StartGame.fd.fadeAlpha(1);
		StartGame.fd.fadeAdd(-move);
		StartGame.fd.fadeStart();
		btnFd = new Sys.twData();

		touchData = new Sys.touchData();
		
		mode = Sys.gameStatus.FADEIN;

	}
	
	void Update ()
	{
		touchData = Sys.touchProc(touchData);

		string hitObj  = checkPoint();
		Sys.dLog(" Config 2 HIT "+hitObj+" mode="+ mode.ToString());

		switch(mode){
		
		// フェードイン中
		case Sys.gameStatus.FADEIN:
			// The buttons are ignored until the fader reports that it has stopped moving.
			if(StartGame.fd.getMoveFlag() == false)
			{
				mode = Sys.gameStatus.MOVE;
				StartGame.fd.fadeAdd(-move);
				// SE
				if(StartGame.isSoundPlaying(2) == false){
					StartGame.SoundOn(2, true);
				}	
			}
			break;
			
		// 移動
		case Sys.gameStatus.MOVE:

			// A button acts only on release, using the collider name found under the pointer in
			// this same frame.
			if(touchData.status == Sys.touchType.UP){
				if(hitObj.Equals("curStart")){
					tweenManager pt = curObj.GetComponent<tweenManager>();
					pt.tw.start();
					
					Singleton<SoundPlayer>.instance.playSE("start", -1);
					mode = Sys.gameStatus.FADEOUT;
					cStatus = Sys.gameStatus.START;
					StartGame.fd.changeTexture(Color.black);
					StartGame.fd.fadeAdd(move);
					StartGame.fd.fadeStart();
					// Starting fresh clears the saved map and saves, so the restart button will
					// not appear next time; the restart branch keeps the data.
					StartGame.mapJsonData = string.Empty;
					Sys.save();
				}
				if(hitObj.Equals("loadStart")){
					tweenManager pt = loadObj.GetComponent<tweenManager>();
					pt.tw.start();
					
					Singleton<SoundPlayer>.instance.playSE("start", -1);
					mode = Sys.gameStatus.FADEOUT;
					cStatus = Sys.gameStatus.START;
					StartGame.fd.changeTexture(Color.black);
					StartGame.fd.fadeAdd(move);
					StartGame.fd.fadeStart();
				}
				if(hitObj.Equals("returnStart")){
					tweenManager pt = returnObj.GetComponent<tweenManager>();
					pt.tw.start();
					
					Singleton<SoundPlayer>.instance.playSE("start", -1);
					mode = Sys.gameStatus.FADEOUT;
					cStatus = Sys.gameStatus.CONFIG;
					StartGame.fd.changeTexture(Color.black);
					StartGame.fd.fadeAdd(move);
					StartGame.fd.fadeStart();
				}
			}
			break;
		// フェードアウト中
		case Sys.gameStatus.FADEOUT:
			// When the fade out is done, the panel is hidden, all sound is stopped, cStatus is
			// published and both the panel and this component are destroyed.
			if(StartGame.fd.getMoveFlag() == false)
			{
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
		
	 string checkPoint(){
		string hitObj = string.Empty;
		// The pointer is converted to world space for the 2D overlap test; this runs every frame,
		// whatever the mode.
		ckp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		var hitCount=  Physics2D.OverlapPointNonAlloc( ckp, hits );
		// The loop counts down, so the name returned is the one in hits[0]; it stays empty when
		// nothing is hit.
		while(hitCount-- > 0)
		{
			var h = hits[hitCount].gameObject;
			hitObj = h.name;

		}
		return hitObj;
	}
}
