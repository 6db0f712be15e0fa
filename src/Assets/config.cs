/*
 * Builds and runs an options screen. Start creates a panel holding start, resume and help buttons,
 * a tiled background, character icons and two volume sliders, then starts a fade in from black.
 * Each frame, Update reads the shared touch state and asks checkPoint for the name of the collider
 * under the pointer. The GameObject names given at creation act as identifiers: a release on a
 * named button works as a tap, and a held touch on a slider sets a volume from its x position.
 * Each setting lives in a static field of StartGame and is saved through Sys.save as soon as it
 * changes. The mode field moves from FADEIN to MOVE to FADEOUT and then STOP; a button tap records
 * the next state in cStatus, and once the fade-out ends that state goes to StartGame.capStatus and
 * the screen destroys itself.
 */
using UnityEngine;
using LitJson;
using System;

public class config : MonoBehaviour {

	/// <summary>
	/// Holds whatever StartGame.setBanner returns for this panel.
	/// </summary>
	private GameObject	nendObj;

	private GameObject	titlePanel;

	private string[]	menu	=	new string[]{
		"キャラクタ選択",
		"サウンド",
		"効果音"
	};

	private GameObject	titleObj;
	private GameObject	pushObj;
	private UILabel		titleLabel;
	private UILabel		pushLabel;

	private GameObject[] menuObj;
	UILabel[]		menuLabel;

	private GameObject	barBgx1;
	private GameObject	barBgx2;
	private GameObject	barBgx3;
	private GameObject	barBgx4;
	private GameObject	barBgx5;


	private GameObject[] charaObj;
	private UISprite[] charaSp;
	private GameObject[] charaWinObj;
	
	private GameObject[] easyCharaObj;
	private UISprite[] easyCharaSp;

	private GameObject[] helpModeObj;
	private UISprite[] helpModeSp;
	private GameObject[] inModeObj;
	private UISprite[] inModeSp;


	private GameObject[] soundModeObj;
	private UISprite[] soundModeSp;
	private GameObject[] seModeObj;
	private UISprite[] seModeSp;

	private GameObject	curObj;
	private GameObject	configObj;


	private GameObject	helpObj;

	/// <summary>
	/// Drives the Update switch; Start sets it to FADEIN, and STOP matches no case, so Update does
	/// nothing more after the screen ends.
	/// </summary>
	Sys.gameStatus	mode		= Sys.gameStatus.INIT;

	/// <summary>
	/// Next state picked by the last button tap; copied to StartGame.capStatus when the fade-out
	/// finishes.
	/// </summary>
	Sys.gameStatus	cStatus	= Sys.gameStatus.START;


	private float		alpha;
	/// <summary>
	/// Per-frame fade step: passed as negative for the fade in and positive for the fade out.
	/// </summary>
	float	move	= 0.05f;
	private float		add;

	Sys.twData						btnFd;
	
	/// <summary>
	/// Passed through Sys.touchProc every frame so touch state carries over between frames.
	/// </summary>
	Sys.touchData					touchData;

	/// <summary>
	/// Reused buffer for the overlap query in checkPoint, so at most three colliders are seen at
	/// one point.
	/// </summary>
	private Collider2D[]			hits = new Collider2D[3];
	private Vector2					ckp;

	int def_sound_pos_x	= 0;
	/// <summary>
	/// Field initializers run when the component is created, so the map offset is read then, not in
	/// Start; the -12 keeps each slider slightly below its background bar (bar at -450, slider at
	/// -462).
	/// </summary>
	int def_sound_pos_y	= StartGame.getMapOffsetY()-450-12;

	int def_se_pos_x	= 0;
	int def_se_pos_y	= StartGame.getMapOffsetY()-670-12;
	
	/// <summary>
	/// Atlas data of the sound slider bar; its width turns pixel positions into a 0–100 volume and
	/// back.
	/// </summary>
	UISpriteData	dataSound;
	/// <summary>
	/// Local x of the left end of the sound bar, the zero point of the volume scale.
	/// </summary>
	float	sound_x;
	
	UISpriteData	dataSe;
	/// <summary>
	/// Left end of the effects bar, used the same way as sound_x.
	/// </summary>
	float	se_x;


	// Use this for initialization
	void Start () {

		// wcx and wcy are the screen width and height used to size and place the layout.
		int wcx	= StartGame.wcx;
		int wcy	= StartGame.wcy;

		int	i	= 0;
		
		//パネルを作る
		titlePanel = objManager.makePanel("titlePanel", StartGame.anchor.transform);


		//始めから

		//ボタン作成
		curObj	= objManager.makeObject("curStart", titlePanel.transform);
		// Each button is a sprite with a BoxCollider2D the size of its atlas image, so checkPoint
		// can find it by its object name.
		UISprite curSp = objManager.makeSprite(curObj,"CommonUI_btn_start",StartGame.atlas[0],StartGame.getMapOffsetX()+168,StartGame.getMapOffsetY() - 870);
		
		curSp.depth = 401;
		
		UISpriteData dataSprite = curSp.GetAtlasSprite();


		//BoxCollider2D
		BoxCollider2D	boxCollider2D	= curObj.AddComponent<BoxCollider2D>();
		boxCollider2D.size		= new Vector2( dataSprite.width , dataSprite.height );

		StartGame.buttonScale1(curObj);



		//ロード
		if(StartGame.mapJsonData != string.Empty)
		{

			//ボタン作成
			configObj	= objManager.makeObject("loadStart", titlePanel.transform);
			// The resume button exists only while saved map data is present, which keeps a
			// "loadStart" hit from reaching a null configObj.
			UISprite configSp = objManager.makeSprite(configObj,"CommonUI_btn_restart",StartGame.atlas[0],StartGame.getMapOffsetX()+336+168,StartGame.getMapOffsetY() - 870);
			
			configSp.depth = 401;
			
			dataSprite = configSp.GetAtlasSprite();
			
			
			//BoxCollider2D
			boxCollider2D	= configObj.AddComponent<BoxCollider2D>();
			boxCollider2D.size		= new Vector2( dataSprite.width , dataSprite.height );
			
			StartGame.buttonScale1(configObj);
		}



		//操作方法

		//ボタン作成
		helpObj	= objManager.makeObject("helpStart", titlePanel.transform);
		UISprite helpSp = objManager.makeSprite(helpObj,"OptionUI_btn_help",StartGame.atlas[0],StartGame.getMapOffsetX()+672-15,StartGame.getMapOffsetY() + 55);
		
		helpSp.depth = 401;
		
		dataSprite = helpSp.GetAtlasSprite();
		
		
		//BoxCollider2D
		boxCollider2D	= helpObj.AddComponent<BoxCollider2D>();
		boxCollider2D.size		= new Vector2( dataSprite.width , dataSprite.height );

		StartGame.buttonScale1(helpObj);





		//背景を作る
		Texture2D texture = new Texture2D(1, 1,TextureFormat.ARGB32,false );
		texture.SetPixel(0, 0, Color.black);
		texture.Apply();
	
		//背景の親を作る
		GameObject parent = new GameObject();
		parent.transform.parent	= titlePanel.transform;
		parent.transform.localPosition = new Vector3(0f,0f,0f);
		
		//親の大きさを変更
		parent.transform.localScale	= new Vector3(wcx,wcy,1.0f);
	
	
		//背景
		for ( int y = 0 ; y < ( Mathf.Ceil(wcy / 177 ) + 2 ) ; y++ )
		{
			// Tiles cover the screen with two extra rows and columns. For example, wcx 720 gives
			// 720/162 = 4, plus 2 = 6 columns, at x = -360, -198, … 450, which runs past the right
			// edge at 360.
			for ( int x = 0 ; x < ( Mathf.Ceil(wcx / 162 ) + 2 ) ; x++ ) {
				//背景オブジェクトを作る
				GameObject bgObj	= objManager.makeObject("background",titlePanel.transform);
				UISprite bgSp		= objManager.makeSprite(bgObj,"OptionUI_bg0",StartGame.atlas[0],-( wcx / 2 )+162*x,wcy / 2 - 177 * y );
				bgSp.depth			= 190;
				bgSp.MakePixelPerfect();
			}
		}



		//16:9を現出

		//画像読み込み、オフセットによる移動なし
		barBgx1	= objManager.makeObject("background1",titlePanel.transform);
		// Bars use depths 191–195, above the background tiles (190) and below the buttons
		// (400–402).
		UISprite barSp1 = objManager.makeSprite(barBgx1,"OptionUI_base0_0",StartGame.atlas[0],0,StartGame.getMapOffsetY());
		barSp1.depth = 191;
		barSp1.MakePixelPerfect();



		//キャラ選択

		//画像読み込み、オフセットによる移動なし
		barBgx2	= objManager.makeObject("background2",titlePanel.transform);
		UISprite barSp2 = objManager.makeSprite(barBgx2,"OptionUI_base0_1",StartGame.atlas[0],-46,StartGame.getMapOffsetY()-200);
		barSp2.depth = 192;
		barSp2.MakePixelPerfect();

		//キャラクタ選択ボタンを作成
		makeCharaIcon();


		//サウンド選択

		//画像読み込み、オフセットによる移動なし
		barBgx3	= objManager.makeObject("background3",titlePanel.transform);
		UISprite barSp3 = objManager.makeSprite(barBgx3,"OptionUI_base0_2",StartGame.atlas[0],46,StartGame.getMapOffsetY()-450);
		barSp3.depth = 193;
		barSp3.MakePixelPerfect();
		
		//サウンド選択ボタンを作成
		makeSoundIcon();

		//効果音選択

		//画像読み込み、オフセットによる移動なし
		barBgx4	= objManager.makeObject("background4", titlePanel.transform);
		UISprite barSp4 = objManager.makeSprite(barBgx4,"OptionUI_base0_3",StartGame.atlas[0],46,StartGame.getMapOffsetY()-670);
		barSp4.depth = 194;
		barSp4.MakePixelPerfect();
		
		//効果音選択ボタンを作成
		makeSeIcon();


		// Bottom bar that serves as the parent of the credit label below.
		barBgx5	= objManager.makeObject("background5",titlePanel.transform);
		UISprite barSp5 = objManager.makeSprite(barBgx5,"GameUI_base0_2",StartGame.atlas[0],0,StartGame.getMapOffsetY()-1040);
		barSp5.depth = 195;
		barSp5.MakePixelPerfect();

		
		GameObject	mesObj	= objManager.makeObject("mesObj", barBgx5.transform);
		mesObj.transform.localScale	= new Vector3( 1,1,1 );
		
		// The label is a child of barBgx5, so its localPosition of (0,10) is relative to that bar.
		UILabel	mesLabel	= objManager.makeLabel( mesObj, "音楽：みなもサウンド工房 Tomo" );
		mesLabel.fontSize	= 30;
		mesLabel.trueTypeFont	= Resources.Load( "Font/por" ) as Font;
		mesLabel.transform.localPosition	= new Vector3(0,10,0);
		//ラベルサイズを指定
		mesLabel.width		= 500;
		mesLabel.height		= 300;
		mesLabel.depth		= 512;
		mesLabel.color		= new Color( 0.1f , 0.1f , 0.1f , 1 );

		//NendUIBanner	を表示する
		nendObj	= StartGame.setBanner( titlePanel.transform );

		
		//フェードの設定
		StartGame.fd.changeTexture( Color.black );
		
		// Alpha starts at 1 (fully black) and a negative step fades it out, revealing the screen.
		StartGame.fd.fadeAlpha( 1.0f );
		StartGame.fd.fadeAdd( -move );
		StartGame.fd.fadeStart();
		

		btnFd		= new Sys.twData();

		touchData	= new Sys.touchData();

		// Only set after every object is built, so Update cannot react to touches before the
		// buttons exist.
		mode	= Sys.gameStatus.FADEIN;
	}

	// Update is called once per frame
	void Update () {
		
		
		//タッチマネージャーを設置
		touchData	= Sys.touchProc( touchData );

		// Called every frame, whatever the mode, so the debug log below always shows the current
		// hit.
		string str	= checkPoint();
		
		Sys.dLog(" Config 2 HIT "+ str+ " mode=" + mode.ToString() );


		switch(mode)
		{
		case Sys.gameStatus.FADEIN:
			// getMoveFlag turning false marks the end of the fade in; music on channel 2 starts
			// only if it is not already playing.
			if( !StartGame.fd.getMoveFlag() )
			{
				mode	= Sys.gameStatus.MOVE;
				StartGame.fd.fadeAdd( -move );

				if ( !( StartGame.isSoundPlaying(2) ) ) { StartGame.SoundOn( 2, true); }
			}

			break;

		case Sys.gameStatus.MOVE:

			// Buttons react on release (UP), while sliders further down react while the touch is
			// held (ON).
			if( touchData.status == Sys.touchType.UP )
			{

//始めから
								
				if ( str.Equals("curStart") ) 
				{
					
					//オブジェクトの取得
					tweenManager	btn	=	curObj.GetComponent<tweenManager>();
					
		
					
					btn.tw.start();
					
					Singleton<SoundPlayer>.instance.playSE("start");
					//フェードの設定	
					mode	= Sys.gameStatus.FADEOUT;
					// Start and resume both lead to START; they differ only in whether the saved
					// map data is cleared.
					cStatus	= Sys.gameStatus.START;
					StartGame.fd.changeTexture( Color.black );
					StartGame.fd.fadeAdd( move );
					StartGame.fd.fadeStart();

					//ゲーム開始なのでmapのセーブデータをリセット
					StartGame.mapJsonData	= string.Empty;
					// Clearing mapJsonData and saving means that next time the resume button is
					// not created.
					Sys.save();
				}

//ロード

				if ( str.Equals("loadStart") ) 
				{
					
					//オブジェクトの取得
					tweenManager	btn	=	configObj.GetComponent<tweenManager>();
					
					
					
					btn.tw.start();
					
					Singleton<SoundPlayer>.instance.playSE("start");
					//フェードの設定
					mode	= Sys.gameStatus.FADEOUT;
					cStatus	= Sys.gameStatus.START;
					StartGame.fd.changeTexture( Color.black );
					StartGame.fd.fadeAdd( move );
					StartGame.fd.fadeStart();
					
				}



//ヘルプ

				if ( str.Equals("helpStart") ) 
				{
					
					//オブジェクトの取得
					tweenManager	btn	=	helpObj.GetComponent<tweenManager>();
					
					
					
					btn.tw.start();
					
					Singleton<SoundPlayer>.instance.playSE("start");
					//フェードの設定
					mode	= Sys.gameStatus.FADEOUT;
					// Help leads to the HELP state instead of START.
					cStatus	= Sys.gameStatus.HELP;
					StartGame.fd.changeTexture( Color.black );
					StartGame.fd.fadeAdd( move );
					StartGame.fd.fadeStart();
					
				}


				// Matches names such as "chara3": five letters plus one digit. "chara_bk3" is nine
				// characters long, so frame objects never match here.
				if ( str.Length == 6 )
				{

					string	cstr	= str.Substring( 0 , 5 );
					if ( cstr.Equals("chara") )
					{

						string	noss	= str.Substring( 5 , 1 );
						int	no	= int.Parse( noss );

						Sys.dLog(" noss="+no.ToString()+" no="+noss);

						// Guards the index against getModeMax. The old win frame is hidden before
						// getMode changes and the new one is shown after, so only one frame stays
						// visible.
						if ( no < StartGame.getModeMax )
						{
							Sys.load();

							charaWinObj[StartGame.getMode].SetActive( false );

							StartGame.getMode	= int.Parse(noss);

							charaWinObj[StartGame.getMode].SetActive( true );
							
							Sys.save();

						}

						// The sound is picked from getMode after any change, so a tap that the
						// guard rejects still plays the sound of the current character.
						string	se_name	= "pyon";
						if ( StartGame.getMode == 1 ) se_name	= "cat-cry2";

						Singleton<SoundPlayer>.instance.playSE(se_name);
					}



				}

				// Same name scheme with the prefix "helpMode": prefix length plus one digit.
				string	prefix	=	"helpMode";
				if ( str.Length == prefix.Length+1 )
				{
					
					string	hstr	= str.Substring( 0 , prefix.Length );
					
					if ( hstr.Equals( prefix ) )
					{
						string	noss	= str.Substring( prefix.Length , 1 );
						int	no	= int.Parse( noss );
						
						Sys.dLog(" noss="+no.ToString()+" no="+noss);
						Sys.load();
						StartGame.helpMode	= int.Parse(noss);
						
						// Choosing help mode 0 also forces inMode back to 0. Both button rows are
						// then rebuilt so their on/off images match the new values.
						if ( StartGame.helpMode == 0 ) 
						{
							StartGame.inMode	= 0;
							Singleton<SoundPlayer>.instance.playSE("no");
						} else {
							Singleton<SoundPlayer>.instance.playSE("yes");
						}

						makeHelpIcon(1);
						makeInputIcon(2);

						Sys.save();

					}
				}

				// Input-mode taps are only read while helpMode is 1.
				if ( StartGame.helpMode == 1 )
				{
					prefix	=	"inMode";
					if ( str.Length == prefix.Length+1 )
					{
						
						string	hstr	= str.Substring( 0 , prefix.Length );
						
						if ( hstr.Equals( prefix ) )
						{
							Singleton<SoundPlayer>.instance.playSE("yes");
							string	noss	= str.Substring( prefix.Length , 1 );
							int	no	= int.Parse( noss );
							
							Sys.dLog(" noss="+no.ToString()+" no="+noss);
							Sys.load();
							StartGame.inMode	= int.Parse(noss);


							makeInputIcon(2);


							Sys.save();
							
						}
					}
				}								

			} 


			//スクロール
			if ( touchData.status == Sys.touchType.ON )
			{
				
				// Held touch on either sound object ("soundMode0" bar or "soundMode1" knob); only
				// the bar has a collider, so hits come from the bar.
				string	cstr	= "soundMode";
				if ( str.Length == cstr.Length+1 )
				{
					
					string	hstr	= str.Substring( 0 , cstr.Length );
					
					if ( hstr.Equals( cstr ) )
					{
						
						Sys.load();

						// Converts the pointer x to panel coordinates: scaled by sa_x, then
						// shifted by half the screen width so the screen centre is 0.
						float xx		= StartGame.curP.x*StartGame.sa_x - StartGame.wcx / 2;

						// Percentage of the bar covered up to the pointer. For example, a 400-wide
						// bar centred at 0 has sound_x -200, and xx = 0 gives (0+200)*100/400 =
						// 50. The cast truncates toward zero.
						StartGame.soundMode	= (int)( ( xx - sound_x ) * 100 / dataSound.width );						

						// The knob follows the raw pointer x, not the rounded percentage.
						makeSoundIconMove( xx );
						
						Sys.save();
						Sys.dLog("xx:"+StartGame.soundMode.ToString());

						StartGame.SoundVolume();

					}
				}

				cstr	= "seMode";
				if ( str.Length == cstr.Length+1 )
				{
					
					string	hstr	= str.Substring( 0 , cstr.Length );
					
					if ( hstr.Equals( cstr ) )
					{
						
						Sys.load();
					
						float xx		= StartGame.curP.x * StartGame.sa_x -  StartGame.wcx / 2;

						// Same percentage formula as the sound slider, measured against the
						// effects bar.
						StartGame.seMode	= (int)( ( xx - se_x ) * 100 / dataSe.width );						

						makeSeIconMove( xx );

						Sys.dLog("xx:"+StartGame.seMode.ToString());

						Sys.save();

						// Plays a sample each frame while the touch is held, so the user hears the
						// new effects volume as they drag.
						Singleton<SoundPlayer>.instance.playSE("ok");

					}

				}
			}
		
			break;

		case Sys.gameStatus.FADEOUT:
			// The fade-out is finished. Sound is stopped and the next state is published before
			// the panel and this component are destroyed.
			if( !StartGame.fd.getMoveFlag() )
			{

				titlePanel.SetActive(false);
				StartGame.SoundAllOff();
				
				mode	= Sys.gameStatus.STOP;

				StartGame.capStatus	= cStatus;

				// Destroy(this) removes only this component, not the GameObject it is on.
				Destroy(titlePanel);
				Destroy(this);
			}
			break;

		}

	}




	
	/// <summary>
	/// Returns the name of the object under Input.mousePosition, or an empty string if there is
	/// none.
	/// </summary>
	string	checkPoint()
	{

		string	str=string.Empty;		

		ckp	= Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		int n = 
			Physics2D.OverlapPointNonAlloc(ckp, hits );

		// Walks the hits from last to first, so the name returned is that of hits[0].
		while( n-- > 0 ) {
			
			var target = hits[n].gameObject;
			
			Sys.dLog(" Test 2 HIT "+ target.name + " Layer was: "+ LayerMask.LayerToName(target.layer) );

			str	=	target.name;

		}

		return str;

	}

	/// <summary>
	/// Each character gets three sprites at x = -20 + index*100 inside barBgx2: a base frame (depth
	/// 400), the icon with its collider (401), and a win frame (402) shown only for the current
	/// StartGame.getMode.
	/// </summary>
	void	makeCharaIcon()
	{
		int wcx	= StartGame.wcx;
		int wcy	= StartGame.wcy;
		
		
		//ボタン配列を作る
		charaObj	= new GameObject[StartGame.chara.Length];
		charaSp		= new UISprite[StartGame.chara.Length];
		charaWinObj	= new GameObject[StartGame.chara.Length];
		
		//ボタンを作る
		for ( int ii = 0 ; ii < StartGame.chara.Length ; ii++ )
		{
			//ボタンのオブジェクトを作る
			charaObj[ii] = objManager.makeObject("chara"+ii,barBgx2.transform);
			
			//オンの画像を設定し、透明にしておく
			string	charaNameOn	= StartGame.chara[ii];
			
			//オンのボタンを作る
			charaSp[ii]	= objManager.makeSprite(charaObj[ii],charaNameOn,StartGame.atlas[0],-20+ii*100,0);
			
			//depth情報を設定
			charaSp[ii].depth			= 401;
			//PixelPerfectに設定
			charaSp[ii].MakePixelPerfect();
			
			//Spriteの大きさから、BoxColliderサイズを計算し、設定
			UISpriteData	data =  charaSp[ii].GetAtlasSprite();
			
			//BoxCollider2D
			BoxCollider2D	boxCollider2D	= charaObj[ii].AddComponent<BoxCollider2D>();
			boxCollider2D.size		= new Vector2( data.width , data.height );

			//枠の背景を作成

			//ボタンのオブジェクトを作る
			GameObject	bkObj = objManager.makeObject("chara_bk"+ii,barBgx2.transform);

			UISprite	bkSp = objManager.makeSprite(bkObj,"OptionUI_btn_chrfrm0_0",StartGame.atlas[0],-20+ii*100,0);
		
			bkSp.depth			= 400;
			bkSp.MakePixelPerfect();
			
			//勝った時の枠を作る
			//ボタンのオブジェクトを作る
			charaWinObj[ii] = objManager.makeObject("chara_bk"+ii,barBgx2.transform);
			
			// Win frames are kept in charaWinObj so Update can switch them on and off without
			// rebuilding.
			UISprite	bkSp2 = objManager.makeSprite(charaWinObj[ii],"OptionUI_btn_chrfrm0_1",StartGame.atlas[0],-20+ii*100,0);
			
			bkSp2.depth			= 402;
			bkSp2.MakePixelPerfect();

			charaWinObj[ii].SetActive(false);

			if ( ii == StartGame.getMode ) charaWinObj[ii].SetActive(true);

		}

	}
	

	//入力選択ボタンを作成(こちらは画面に設置)
	void	makeInputIcon( int yy )
	{
		// Creates the input-mode buttons as direct children of titlePanel at y 20, spaced 240
		// apart starting 320 from the left edge, with a fresh set of objects and colliders on each
		// call.
		int wcx	= StartGame.wcx;
		int wcy	= StartGame.wcy;
		
		
		//ボタン配列を作る
		inModeObj	= new GameObject[StartGame.inModeOn.Length];
		inModeSp	= new UISprite[StartGame.inModeOn.Length];

		//ボタンを作る
		for ( int ii = 0 ; ii < StartGame.inModeOn.Length ; ii++ )
		{
			//ボタンのオブジェクトを作る
			inModeObj[ii] = objManager.makeObject("inMode"+ii,titlePanel.transform);
			
			//オンの画像を設定し、透明にしておく
			string	inModeNameOn	= StartGame.inModeOff[ii];

			// In help mode 0 every button uses its off image; in help mode 1 only the button at
			// index inMode uses its on image.
			if ( StartGame.helpMode == 0 ) 
			{
				inModeNameOn = StartGame.inModeOff[ii];
			} else if ( StartGame.helpMode == 1 ) {
				if ( ii == StartGame.inMode ) inModeNameOn = StartGame.inModeOn[ii];
			}


			//オンのボタンを作る
			inModeSp[ii]	= objManager.makeSprite(inModeObj[ii],inModeNameOn,StartGame.atlas[0],0,0);
			                   
			//initial position
			inModeSp[ii].gameObject.transform.localPosition = new Vector3( -wcx/2+320+ii*240 , 20 , 5f );;

			
			//depth情報を設定
			inModeSp[ii].depth			= 401;
			
			//Spriteの大きさから、BoxColliderサイズを計算し、設定
			UISpriteData	data =  inModeSp[ii].GetAtlasSprite();

			//BoxCollider2D
			BoxCollider2D	boxCollider2D	= inModeObj[ii].AddComponent<BoxCollider2D>();
			boxCollider2D.size		= new Vector2( data.width , data.height );


		}
	}

	//難易度ボタンを作成(こちらは画面に設置)
	void	makeHelpIcon( int yy )
	{
		// Builds the help-mode buttons in the same layout at y -180. The button whose index equals
		// StartGame.helpMode uses its on image.
		int wcx	= StartGame.wcx;
		int wcy	= StartGame.wcy;
		
		
		//ボタン配列を作る
		helpModeObj	= new GameObject[StartGame.helpModeOn.Length];
		helpModeSp	= new UISprite[StartGame.helpModeOn.Length];
		
		//ボタンを作る
		for ( int ii = 0 ; ii < StartGame.helpModeOn.Length ; ii++ )
		{
			//ボタンのオブジェクトを作る
			helpModeObj[ii] = objManager.makeObject("helpMode"+ii,titlePanel.transform);
			
			//オフのの画像を設定し、透明にしておく
			string	helpModeNameOff	= StartGame.helpModeOff[ii];
			
			if ( ii == StartGame.helpMode ) helpModeNameOff	= StartGame.helpModeOn[ii];

			//オンのボタンを作る
			helpModeSp[ii]	= objManager.makeSprite(helpModeObj[ii],helpModeNameOff,StartGame.atlas[0],0,0);
			                      
			//initial position
			helpModeSp[ii].gameObject.transform.localPosition = new Vector3( -wcx/2+320+ii*240 , -180 , 5f );;

			
			//depth情報を設定
			helpModeSp[ii].depth			= 401;

						
			//Spriteの大きさから、BoxColliderサイズを計算し、設定
			UISpriteData	data =  helpModeSp[ii].GetAtlasSprite();
			
			//BoxCollider2D
			BoxCollider2D	boxCollider2D	= helpModeObj[ii].AddComponent<BoxCollider2D>();
			boxCollider2D.size		= new Vector2( data.width , data.height );

		}
	}

	

	

	//サウンド選択ボタンを作成(こちらは画面に設置)
	void	makeSoundIcon()
	{
		// Builds a slider from two objects: index 0 is the bar with a collider (bar width by 50
		// high), and index 1 is the knob, which has no collider. soundModeOn must have at least
		// two entries.
		int wcx	= StartGame.wcx;
		int wcy	= StartGame.wcy;
		
		
		//ボタン配列を作る
		soundModeObj	= new GameObject[StartGame.soundModeOn.Length];
		soundModeSp		= new UISprite[StartGame.soundModeOn.Length];
		
		//ボタンを作る
		int	ii	= 0;

		//ボタンのオブジェクトを作る
		soundModeObj[ii] = objManager.makeObject("soundMode"+ii,titlePanel.transform);
		
		//オフのの画像を設定し、透明にしておく
		soundModeSp[ii]	= objManager.makeSprite(soundModeObj[ii],StartGame.soundModeOn[ii],StartGame.atlas[0],0,0);
		
		//depth情報を設定
		soundModeSp[ii].depth			= 401;
							
		//Spriteの大きさから、BoxColliderサイズを計算し、設定
		dataSound =  soundModeSp[ii].GetAtlasSprite();
		
		//BoxCollider2D
		BoxCollider2D	boxCollider	= soundModeObj[ii].AddComponent<BoxCollider2D>();
		boxCollider.size		= new Vector2( dataSound.width , 50);


		//initial position
		soundModeSp[ii].gameObject.transform.localPosition = 
			new Vector3( def_sound_pos_x , def_sound_pos_y , 0f );
	

		//スライダーを作る
		ii	= 1;

		//ボタンのオブジェクトを作る
		soundModeObj[ii] = objManager.makeObject("soundMode"+ii,titlePanel.transform);
		
		//オフのの画像を設定し、透明にしておく
		soundModeSp[ii]	= objManager.makeSprite(soundModeObj[ii],"OptionUI_btn_volume",StartGame.atlas[0],0,0);
		
		//depth情報を設定
		soundModeSp[ii].depth			= 401;
		// Left edge of the bar: its centre x minus half its width.
		sound_x	= def_sound_pos_x-dataSound.width/2;

		// Places the knob from the stored volume. For example, a volume of 25 on a 400-wide bar
		// puts it at -200 + 25*400/100 = -100.
		makeSoundIconMove( sound_x + StartGame.soundMode * dataSound.width / 100 );

	}

	/// <summary>
	/// Moves the knob to local x = xx on the bar's row, and leaves y unchanged.
	/// </summary>
	void	makeSoundIconMove( float xx )
	{
		
		int	ii	= 1;

		float y		= soundModeSp[0].gameObject.transform.localPosition.y;

		//initial position
		soundModeSp[ii].gameObject.transform.localPosition 
			= new Vector3( xx , def_sound_pos_y , 0 );

	}


	//効果音選択ボタンを作成(こちらは画面に設置)
	void	makeSeIcon()
	{
		// Same two-object slider as makeSoundIcon, using seModeOn, dataSe and se_x.
		int wcx	= StartGame.wcx;
		int wcy	= StartGame.wcy;
		
		
		//ボタン配列を作る
		 seModeObj	= new GameObject[StartGame.seModeOn.Length];
		 seModeSp	= new UISprite[StartGame.seModeOn.Length];
		
		//ボタンを作る
		int	ii	= 0;

		//ボタンのオブジェクトを作る
		 seModeObj[ii] = objManager.makeObject("seMode"+ii,titlePanel.transform);
		
		//オフのの画像を設定し、透明にしておく
		seModeSp[ii]	= objManager.makeSprite(seModeObj[ii],StartGame.seModeOn[ii],StartGame.atlas[0],0,0);
		
		//depth情報を設定
		seModeSp[ii].depth			= 401;
							
		//Spriteの大きさから、BoxColliderサイズを計算し、設定
		dataSe =  seModeSp[ii].GetAtlasSprite();
		
		//BoxCollider2D
		BoxCollider2D	boxCollider	= seModeObj[ii].AddComponent<BoxCollider2D>();
		boxCollider.size		= new Vector2( dataSe.width , 50 );


		//initial position
		seModeSp[ii].gameObject.transform.localPosition = 
			new Vector3( def_se_pos_x , def_se_pos_y , 0 );
		
		
		ii	= 1;
		
		//ボタンのオブジェクトを作る
		seModeObj[ii] = objManager.makeObject("seMode"+ii,titlePanel.transform);
		
		//オフのの画像を設定し、透明にしておく
		seModeSp[ii]	= objManager.makeSprite(seModeObj[ii],"OptionUI_btn_volume",StartGame.atlas[0],0,0);
		
		//depth情報を設定
		seModeSp[ii].depth			= 401;

		se_x	= def_se_pos_x-dataSe.width/2;


		makeSeIconMove( se_x + StartGame.seMode * dataSe.width / 100 );
		
	}
	
	/// <summary>
	/// Effects version of makeSoundIconMove; the knob sits at z 5.
	/// </summary>
	void	makeSeIconMove( float xx )
	{
		
		int	ii	= 1;

		float y		= seModeSp[0].gameObject.transform.localPosition.y;

		//initial position
		seModeSp[ii].gameObject.transform.localPosition 
			= new Vector3( xx , def_se_pos_y , 5f );
		
	}


	//難易度ボタンを作成(こちらは画面に設置)
	void	makeEasyIcon( int yy )
	{
		// Builds the easyChara buttons in a row at y = wcy/2 - 1140, 100 apart, with colliders
		// named "easyChara" plus the index.
		int wcx	= StartGame.wcx;
		int wcy	= StartGame.wcy;
		
		
		//ボタン配列を作る
		easyCharaObj	= new GameObject[StartGame.easyChara.Length];
		easyCharaSp	= new UISprite[StartGame.easyChara.Length];
		
		//ボタンを作る
		for ( int ii = 0 ; ii < StartGame.easyChara.Length ; ii++ )
		{
			//ボタンのオブジェクトを作る
			easyCharaObj[ii] = objManager.makeObject("easyChara"+ii,titlePanel.transform);
			
			//オフのの画像を設定し、透明にしておく
			string	easyCharaNameOff	= StartGame.easyCharaOff[ii];

			// The button at index StartGame.easyMode uses its easyChara image; all the others use
			// the easyCharaOff image.
			if ( ii == StartGame.easyMode ) easyCharaNameOff	= StartGame.easyChara[ii];
			
			//オンのボタンを作る
			easyCharaSp[ii]	= objManager.makeSprite(easyCharaObj[ii],easyCharaNameOff,StartGame.atlas[0],0,0);
			
			                      //initial position
			easyCharaSp[ii].gameObject.transform.localPosition = new Vector3( -wcx/2+120+ii*100 , wcy/2-1020-120 , 5f );
			
			
			//depth情報を設定
			easyCharaSp[ii].depth			= 401;
			
			//Spriteの大きさから、BoxColliderサイズを計算し、設定
			UISpriteData	data =  easyCharaSp[ii].GetAtlasSprite();
			
			//BoxCollider2D
			BoxCollider2D	boxCollider2D	= easyCharaObj[ii].AddComponent<BoxCollider2D>();
			boxCollider2D.size		= new Vector2( data.width , data.height );
			
		}
	}
}
