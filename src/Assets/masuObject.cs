/*
 * Holds one cell of a 9×9 grid: its value, its position and the nine candidate slots shown as
 * small hints. Setting X or Y recomputes the cell index and the 3×3 block index. makeSp builds the
 * cell's sprite and collider, and then either a single value sprite or a 3×3 set of candidate
 * sprites. anm is a per-frame idle timer that drives an animated character, which makeNewObj
 * creates under a base object made once by makeNewBaseObj.
 */
using UnityEngine;

public class masuObject {

	int no;
	/// <summary>
	/// Slot k holds k+1 when that candidate is shown and 0 when it is not; it is indexed as
	/// yy*3+xx.
	/// </summary>
	public int[] helpNo = new int[]{1, 2, 3, 4, 5, 6, 7, 8, 9};
	bool initFlag;
	int size;
	int x;
	int y;
	
	public int masuNo;
	int bx;
	int by;
	public int blockNo;
	
	public int time;
	bool sleep;
	int sleep_time;
	public Sys.patAnime patanm;
	public string mode = string.Empty;
	
	public GameObject[] obj;
	public UISprite spM;
	public GameObject newBaseObj;
	public GameObject newObj;
	
	
	//プロパティ
	public int No{
		get{return no;}
		set{no = value;}
	}
	public bool InitFlag{
		get{return initFlag;}
		set{initFlag = value;}
	}
	public int X{
		get{return x;}
		set{x = value;
			setNo();
		}
	}
	public int Y{
		get{return y;}
		set{y = value;
			setNo();
		}
	}
	
	public int Bx{
		get{return bx;}
	}
	public int By{
		get{return by;}
	}
	public int Size{
		get{return size;}
		set{size = value;}
	}
	public int Sleep_time{
		get{return sleep_time;}
		set{sleep_time = value;}
	}

	
	//メソッド
	
	public int getHelpNo(int xx, int yy){
		// For example, xx=2 and yy=1 give index 5, which holds 6 when shown.
		return helpNo[yy*3+xx];
	}
	public void setHelpNo(int xx, int yy, int n){
		helpNo[yy*3+xx] = n;
	}
	/// <summary>
	/// Toggles a slot: a zero slot becomes index+1, and any other value becomes 0; for example,
	/// xx=0 and yy=2 switch index 6 between 7 and 0.
	/// </summary>
	public void setHelpNo(int xx, int yy){
		int chk = 0;
		if(helpNo[yy*3+xx] == 0){
			chk = yy*3+xx+1;
		}
		helpNo[yy*3+xx] = chk;
	}
	
	//番号の設定
	public void setNo(){
		// Example: x=4 and y=7 give masuNo 67, bx 1, by 2 and blockNo 7.
		masuNo = y*9+x;
		bx = x/3;
		by = y/3;
		blockNo = by*3+bx;
	}


	//サイズ名取得
	string getSizeCode(){
		// initFlag forces the "r" code whatever the size; unknown sizes fall back to "m".
		int sz = size;
		if(initFlag == true){sz = 1;}
		switch(sz){
		case 0:
			return "m";
		case 1:
			return "r";
		case 2:
			return "s";
		default:
			return "m";
		}
	}
	
	// スプライト作成
	public void makeSp(GameObject panelM){
		sleep_time = 0;
		obj = new GameObject[9];
		makeNewBaseObj();
		
		string sz = getSizeCode();
		
		// Cells with a value, or any cell while helpMode is 0, get one sprite, with helpNo cleared
		// except slot no-1. Other empty cells draw their nine candidates.
		if(no != 0 || (StartGame.helpMode == 0 && no == 0)){
			string name = "map"+x+y;
		
			makeNewObj(no);
			
			obj[0] = objManager.makeObject(name, panelM.transform);
			spM = objManager.makeSprite(obj[0], StartGame.charaNo[StartGame.getMode]+sz+"0", StartGame.atlas[0], 0, 0);
			// Cells are 84 units apart, and y grows downward from the map offset.
			spM.gameObject.transform.localPosition = new Vector3(StartGame.getMapOffsetX()+x*84, StartGame.getMapOffsetY()-y*84, 5f);
			spM.depth = 10;
			spM.MakePixelPerfect();
			
			UISpriteData spDt = spM.GetAtlasSprite();
			BoxCollider2D mask2D = obj[0].AddComponent<BoxCollider2D>();
			mask2D.size = new Vector2(spDt.width, spDt.height);
			
			for(int i=1;i < 9;i++){
				obj[i] = objManager.makeObject(name+i, panelM.transform);
			}
			for(int i=0;i < 9;i++){
				helpNo[i] = 0;
			}
			if(no > 0){
				helpNo[no-1] = no;
			}
		}else{
			string name = "map"+x+y;

			makeNewObj(no);
			
			obj[0] = objManager.makeObject(name, panelM.transform);
			spM = objManager.makeSprite(obj[0], StartGame.charaNo[StartGame.getMode]+sz+"0", StartGame.atlas[0], 0, 0);
			spM.gameObject.transform.localPosition = new Vector3(StartGame.getMapOffsetX()+x*84, StartGame.getMapOffsetY()-y*84, 5f);
			spM.depth = 10;
			spM.MakePixelPerfect();
			
			UISpriteData spDt = spM.GetAtlasSprite();
			BoxCollider2D mask2D = obj[0].AddComponent<BoxCollider2D>();
			mask2D.size = new Vector2(spDt.width, spDt.height);
			int cnt=0;
			for(int yy = 0 ;yy < 3 ;yy++){
				for(int xx = 0 ;xx < 3 ;xx++){
					int no = helpNo[cnt];
					// Because cnt starts at 0, obj[0] ends up holding the first small sprite; the
					// cell sprite stays reachable through spM.
					obj[cnt] = objManager.makeObject(name+"_"+xx+yy, panelM.transform);
					UISprite sp = objManager.makeSprite(obj[cnt], StartGame.charaNo[StartGame.getMode]+"ss"+no, StartGame.atlas[0], 0, 0);
					// Candidates sit on a 28-unit grid shifted so that the 3×3 set centres on the
					// 84-unit cell.
					sp.gameObject.transform.localPosition = new Vector3(StartGame.getMapOffsetX()+x*84+2+(xx*28)-29, 
						StartGame.getMapOffsetY()-y*84-(yy*28)+27, 0f);
					sp.depth = Sys.depth_help_no;
					sp.MakePixelPerfect();

					cnt++;
				}
			}
		}
	}
	
	
	// アニメ
	public void anm(){
		// Only filled cells animate. When sleep_time reaches 100, it resets with a 4 in 5 chance;
		// otherwise, every 21 frames while no animation plays, a move animation runs. After each
		// move, a 1 in 5 chance resets the timer and plays the special pattern.
		if(no > 0){
			sleep_time++;
			
			if(sleep_time == 100){time = 0;
				if(UnityEngine.Random.Range (0, 5) != 1){
					sleep_time = 0;
				}
			}
			
			if(sleep_time >= 100){
				if(StartGame.isNewAnimeCharAnim(newObj) == false){
					// Cells with the "r" size code, which includes every cell with initFlag set,
					// never animate.
					if(getSizeCode() != "r"){	
						time++;
						if(time > 20){
							anmMove();
							time = 0;
							if(UnityEngine.Random.Range (0, 5) == 1){
								sleep_time = 0;
								anmSp();
							}
						}
					}
				}
			}
		}
	}


	public void anm0(){
		spM.spriteName = ""+StartGame.charaNo[StartGame.getMode]+getSizeCode()+"0";
	}

	public void anmSp(){
		Sys.newAnimeParam prm = new Sys.newAnimeParam();
		prm.pat     =  1;
		prm.mvType  =  0;
		StartGame.chgNewAnimeCharAnim(newObj, prm);
	}

	public void anmMove(){
		Sys.newAnimeParam prm = new Sys.newAnimeParam();
		prm.pat     =  0;
		prm.mvType  =  1;
		StartGame.chgNewAnimeCharAnim(newObj, prm);
	}
	
	
	public void makeNewBaseObj(){
		// The base is created only once and then reused by every later makeNewObj call.
		if(newBaseObj == null){
			string name = "base_"+x+y;		
			Vector3 vec = new Vector3(-StartGame.wcx/2 +x*84+42 + 20, StartGame.wcy/2 -y*84-42 -100, 0.1f);
			newBaseObj = StartGame.makeNewBaseObj(vec, name);
		}
		
	}
	
	
	public void makeNewObj(){
		makeNewObj(no);
	}
	
	public void makeNewObj(int no){
		// Any earlier character is destroyed first, so each cell keeps at most one.
		if(newObj != null){
			StartGame.objDestroy(newObj);
		}
		// The value is offset by mode; for example, mode 1 with value 3 asks for 13.
		no += StartGame.getMode*10;
		Sys.newAnimeParam param = new Sys.newAnimeParam();
		param.pat     =  0;
		param.mvType  =  1; 
		
		// Needs newBaseObj, so makeNewBaseObj must run first, as makeSp does.
		newObj = StartGame.makeNewObj(no, "prefab"+x+y, newBaseObj.transform, param);
	}
}
