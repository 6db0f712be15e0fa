/*
 * Runs a 9x9 number-placement puzzle on a single Unity scene object. Start builds the UI root,
 * cameras, sprite atlas and counter digits. Each new puzzle copies the fixed grid m0 into m2,
 * applies random line and band swaps through mshuffle, and blanks cells per 3x3 block according to
 * winPoint; the result fills the masuObject grid map. Update drives everything through the
 * capStatus state machine (title, start, fade, play, dialog, clear, config, help, restart), with
 * nextStatus naming where a fade or dialog leads. During play, touches are resolved by checkPoint
 * to collider object names, whose prefix and length say which button or cell was hit. Edits go
 * into a 200-slot ring of undo entries, refresh the per-digit counts in nokoriMap, and are written
 * to mapJsonData as JSON before Sys.save is called.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using NendUnityPlugin.AD;
using LitJson;

/// <summary>
/// Much of the state is static, which lets static members such as getHelps, SoundOn and the banner
/// click handler reach it without an instance; per-game objects live in instance fields.
/// </summary>
public class StartGame : MonoBehaviour {
	/// <summary>
	/// Replaced in Start by a new GameObject carrying the UIRoot, camera and UICamera; the counter
	/// digits and the dragged number sprite are parented to it.
	/// </summary>
	public GameObject root;
	// 3x3 box images(Resources/models/prefab_0~9)
	public static GameObject[] prefabs = new GameObject[System.Enum.GetNames(typeof(Sys.prefabNum)).Length];

	public static  Texture2D texture;
	public static  Texture2D mask;

	public int str_posY;
	/// <summary>
	/// Created once by setSSCamera; its "View" child is the parent that makeNewBaseObj uses for the
	/// dialog, cursor and selecter objects.
	/// </summary>
	public static GameObject camera2DObj;
	public static GameObject camera2DObjChild;
	/// <summary>
	/// The base objects are built lazily by setNewCursor(int,int) and setNewSelecter(), then shown
	/// or hidden by cursorOn and cursorOff; the cursor marks a board cell, the selecter the picked
	/// number button.
	/// </summary>
	public static GameObject newBaseCursor;
	public static GameObject newCursor;
	public static GameObject newBaseSelecter;
	public static GameObject newSelecter;
	private GameObject obj;
	/// <summary>
	/// Only allocated in Start.
	/// </summary>
	private List<Sys.objData> objList;

	public int[] co;
	public int[, ] cols;
	/// <summary>
	/// Ratios of UIRoot units to screen pixels, used to turn Input.mousePosition into UI
	/// coordinates; for example a 720-unit-wide root on a 1080-pixel screen gives sa_x = 0.667.
	/// </summary>
	public static float sa_x = 0f;
	public static float sa_y = 0f;

	private GameObject panelM;
	// map work
	public masuObject[,] map;
	/// <summary>
	/// Set true on a press during play and false on release.
	/// </summary>
	public static bool write  = false;
	private GameObject curObj;
	private UISprite spC;
	// undo
	private int undo_pos;
	/// <summary>
	/// Ring of 200 undo entries; undo_pos points at the newest one and initUndo resets it to 0, so
	/// slot 0 stays empty until the ring wraps.
	/// </summary>
	private undoObject[] undo;

	private GameObject objHelp;
	private GameObject objUndo;
	private GameObject objRestart;
	private GameObject objCancel;
	private GameObject objConfig;
	/// <summary>
	/// objM2 to objM4 hold the per-digit count plates built by makeNokori, objM and spM the nine
	/// number buttons built by rewriteNumbers; each array has ten slots but only indices 0 to 8 are
	/// filled.
	/// </summary>
	private GameObject[] objM2;
	private GameObject[] objM3;
	private GameObject[] objM4;
	private GameObject[] objM;
	private UISprite[]   spM;

	public static GameObject windowPanel;
	public static GameObject blackObj;
	public static GameObject newPanelObj;
	public static GameObject mesObj;
	public static UILabel    mesLabel;
	public static GameObject yesObj;
	public static GameObject noObj;
	public static GameObject nendObj;
	private GameObject       completeObj;
	private GameObject  objStar;
	/// <summary>
	/// Board cell picked by tapping in inMode 1; set to the centre cell (4,4) at every game start.
	/// </summary>
	private int  select_x,select_y;

	public static UIAtlas[] atlas;
	public static GameObject objNew;

	private 	UIScrollView pnlsc;
	/// <summary>
	/// Audio holders indexed like soundList, filled lazily by SoundOn; the array has ten slots, so
	/// only the first ten sound indices can be used.
	/// </summary>
	public static GameObject[] aS;
	public UIRoot rt;
	public static Camera camera;
	public UICamera uiCamera;
	public static GameObject anchor;
	public static GameObject gamePanel;
	private title titleObj;
	public  static Fade fd;

	private int draws;
	private bool initFlag;
	/// <summary>
	/// Refreshed every frame by Sys.touchProc; Update reads its status for press (DOWN) and release
	/// (UP).
	/// </summary>
	private Sys.touchData touchData;
	private string objname;
	private int downCount;
	private int downCountMove;
	/// <summary>
	/// Reset to 0 by any board or button action and incremented at the end of each play frame, so
	/// the save block in Update runs only on frames where an action happened.
	/// </summary>
	private int noneCount;
	private Vector2 ckp;
	private Hashtable table = new Hashtable();
	private string se_name = string.Empty;
	private bool save = true;
	/// <summary>
	/// Buffer for OverlapPointNonAlloc; at most three colliders under the pointer are reported.
	/// </summary>
	private Collider2D[] hits = new Collider2D[3];
	private string deb = string.Empty;

	/// <summary>
	/// scx/scy are the screen size in pixels, wcx/wcy the UIRoot manual size; both are filled in
	/// Start and used for every layout offset.
	/// </summary>
	public static int scx = 0;
	public static int scy = 0;
	public static int wcx = 0;
	public static int wcy = 0;
	// 2D camera
	public static float cam_x0 = 0.001498f;
	/// <summary>
	/// Scale for the 2D camera object, recomputed in Start as cam_x0 times aspect/0.6; a 1080x1920
	/// screen gives 0.5625/0.6 = 0.9375 and cam_x about 0.001404.
	/// </summary>
	public static float cam_x  = 0.001465f;
	public static float cv_x   = 1.0f;
	public static float ss_x     = 0.5f;
	public static float mv_x0   = 1.7f;
	public static float mv_x    = 1.7f;
	public static float ch_x0   = 84f;
	public static float ch_x    = 84f;

	/// <summary>
	/// Dimensions for cols (fh by fw) and co (fh*fw) allocated in Start.
	/// </summary>
	public static int fw     = 2;
	public static int fh     = 2;
	// MAP Images
	public static Vector2[] vpos;

	// UIColor
	public static Color	  pcolor     = new Color(0f, 0.8f, 0f);
	public static Color	  mojiCol    = new Color(0.8f, 0f, 0f);
	public static Color   nowColor   = new Color(0.9f, 0.1f, 0.1f, 0f);
	public static Color   perCol     = new Color(0.2f, 0.2f, 0.2f);
	public static Color   chk_red_col = new Color(0.2f, 0f, 0f, 0f);
	public static Color   chk_green_col = new Color(0f, 0.7f, 0f, 0f);

	// save datas
	public static string mapJsonData = string.Empty;
	/// <summary>
	/// Filled 9x9 grid read row by row; initMapData copies it into m2 as the starting point of
	/// every generated puzzle.
	/// </summary>
	public static int[]  m0 = new int[81]
	{
		7,1,2,9,8,4,3,5,6,
		5,3,4,1,6,7,2,8,9,
		9,6,8,3,5,2,7,1,4,
		2,8,1,5,3,9,6,4,7,
		6,7,3,2,4,1,5,9,8,
		4,5,9,6,7,8,1,2,3,
		8,4,5,7,2,6,9,3,1,
		1,2,6,4,9,3,8,7,5,
		3,9,7,8,1,5,4,6,2
	};
	/// <summary>
	/// Working board in row-major order (index y*9+x); after generation it holds the puzzle with 0
	/// for blank cells, and after loading only the cells marked initFlag keep their numbers.
	/// </summary>
	public static int[]  m2 = new int[81]
	{
		7,1,2,9,8,4,3,5,6,
		5,3,4,1,6,7,2,8,9,
		9,6,8,3,5,2,7,1,4,
		2,8,1,5,3,9,6,4,7,
		6,7,3,2,4,1,5,9,8,
		4,5,9,6,7,8,1,2,3,
		8,4,5,7,2,6,9,3,1,
		1,2,6,4,9,3,8,7,5,
		3,9,7,8,1,5,4,6,2
	};
	// mの0を別の数字に変更する
	public static int[,]  mshuffle = new int[9,9]
	{
		{7,1,2,9,8,4,3,5,6},
		{5,3,4,1,6,7,2,8,9},
		{9,6,8,3,5,2,7,1,4},
		{2,8,1,5,3,9,6,4,7},
		{6,7,3,2,4,1,5,9,8},
		{4,5,9,6,7,8,1,2,3},
		{8,4,5,7,2,6,9,3,1},
		{1,2,6,4,9,3,8,7,5},
		{3,9,7,8,1,5,4,6,2}
	};
	/// <summary>
	/// Index n (1 to 9) holds 9 minus the number of cells showing n, floored at 0; index 0 is also
	/// decremented once per empty cell. A digit can only be picked while its entry is above 0.
	/// </summary>
	public static int[]  nokoriMap = new int[10]
	{
		7,1,2,9,8,4,3,5,6,9
	};
	/// <summary>
	/// Twenty swap steps, each row being [kind 0 to 3, band start 0/3/6, first offset 0 to 1,
	/// second offset 1 to 2].
	/// </summary>
	int[,]  shuffleData = new int[20, 4];
	public static int[] ana = new int[]
	{
		7,1,2,9,8,4,3,5,6,
		5,3,4,1,6,7,2,8,9,
		9,6,8,3,5,2,7,1,4,
		2,8,1,5,3,9,6,4,7,
		7,1,2,9,8,4,3,5,6,
		5,3,4,1,6,7,2,8,9,
		9,6,8,3,5,2,7,1,4,
		2,8,1,5,3,9,6,4,7,
		7,1,2,9,8,4,3,5,6,
		5,3,4,1,6,7,2,8,9,
		9,6,8,3,5,2,7,1,4,
		2,8,1,5,3,9,6,4,7,
		7,1,2,9,8,4,3,5,6,
		5,3,4,1,6,7,2,8,9,
		9,6,8,3,5,2,7,1,4,
		2,8,1,5,3,9,6,4,7
	};
    /// <summary>
    /// Rest scale of the main buttons; the tweens built by buttonScale and buttonScale1 pulse to
    /// this value plus 0.1 and back.
    /// </summary>
    public static float  button_scale   = 1.2f;
    public static float  button_scale1  = 1.0f;
    public static GameObject[] helpsObj = new GameObject[2];
    public static UISprite[]  helpsSp = new UISprite[2];
    public static float px  = 0;
    public static float py  = 0;
    public static Vector3 curP = new Vector3 (0f, 0f, 0f);

	private GameObject[] clearsObj = new GameObject[5];
	private GameObject[] playsObj = new GameObject[5];
	private UISprite[] clearsSp   = new UISprite[5];
	private UISprite[] playsSp    = new UISprite[5];

    /// <summary>
    /// capStatus selects the Update branch for the frame; nextStatus is where FADEOUT and ANIMEIN
    /// move once their animation ends.
    /// </summary>
    public static Sys.gameStatus capStatus = Sys.gameStatus.NON;
    public static Sys.gameStatus nextStatus = Sys.gameStatus.NON;

    /// <summary>
    /// clears and plays are capped at 99999 to fit five digits, helps is capped at 20 and shown as
    /// two digits, winPoint stays in 0 to 60.
    /// </summary>
    public static int clears  = 0;
    public static int plays   = 0;
    public static int helps   = 10;
    public static bool isComplete = false;
    public static bool gameStop = false;
   	public static int winPoint = 0;

   	/// <summary>
   	/// Digit picked from the number row (1 to 9), or 0 when none; Update resets it to 0 at the end
   	/// of every release.
   	/// </summary>
   	public static int getNumber = 0;
   	/// <summary>
   	/// Index into charaNo, whose entry is the prefix of the number sprite names.
   	/// </summary>
   	public static int getMode = 1;
   	public static int getModeMax = 2;
   	public static string[] charaNo  = {string.Empty,"n","n","n","n"};
   	public static string[] chara   = {"a7","na1"};
	public static string[] charaOff   = {"m1gray","na9"};
	/// <summary>
	/// 0 means a number is picked on press and dropped on a cell on release; 1 means a cell is
	/// tapped first and number taps then toggle its marks.
	/// </summary>
	public static int inMode      = 0;
	public static string[] inModeOn   = {"direct","select"};

	/// <summary>
	/// When 1, the help button works and, in inMode 0, taps on a cell's sub-positions edit its
	/// marks.
	/// </summary>
	public static int helpMode    = 0;
	public static string[] helpModeOn = {"off","on"};
	/// <summary>
	/// Used as a percentage: SoundOn and SoundVolume set AudioSource.volume to soundMode/100.
	/// </summary>
	public static int soundMode    = 0;
	public static string[] soundModeOn = {"bar", "na2"};
   	public static int seMode    = 0;
   	public static string[] seModeOn = {"bar", "na3"};
	public static string[] inModeOff   = {"direct1","select1"};
	public static string[] helpModeOff = {"off1","on1"};
	public static string[] soundModeOff = {"bar", "na2"};
   	public static string[] seModeOff = {"bar", "na3"};
   	// 簡単のレベル計算
	public static  int easyMode    = 0;
	public static  string[] easyChara  = {"nr1","nr2","nr3","nr4","nr5","nr6","nr7"};
	public static  string[] easyCharaOff   = {"nm9","nm9","nm9","nm9","nm9","nm9","nm9"};
	/// <summary>
	/// getEasy returns the first index whose threshold is at least winPoint; the last value is
	/// large enough that winPoint, capped at 60, always stops at index 4 or below.
	/// </summary>
	public static  int[]    easyPoint   = {5,10,20,40,999999};
	/// <summary>
	/// Per level, Random.Range(min, max) picks how many cells to blank in each block; the integer
	/// form excludes max, so level 2 blanks 4 to 6 cells.
	/// </summary>
	public static  int[]    easyCharaMin = {3,4,4,5,5,6};
	public static  int[]    easyCharaMax = {6,6,7,7,8,8};
    /// <summary>
    /// Index 0 is the looping play music and index 1 the clear jingle, whose playing state gates
    /// the CLEAR branch of Update.
    /// </summary>
    public static string[]  soundList = {"new_loop","new_clear","title","start","config","new_undo","new_yes","new_no","select","new_select2","big","small","ok","button","cat-cry2","pyon"};

	/// <summary>
	/// Turning vSync off lets Unity honour targetFrameRate, so the game runs at up to 20 frames per
	/// second.
	/// </summary>
	void Awake()
	{
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 20;
	}
	/// <summary>
	/// Steps depend on order: the atlas and root must exist before the counters are built, and
	/// Sys.load runs first so the counters show loaded values.
	/// </summary>
	void Start () {
		// フェードスクリプトを取得
		fd= GetComponent<Fade>();
		capStatus = Sys.gameStatus.INIT;
		objList = new List<Sys.objData>();
		gameStop = false;
		// make UIAtlas
		string path = "atlas/atlas_111";
		// Every sprite in this class is taken from this single atlas, atlas[0].
		atlas = new UIAtlas[1];
		GameObject inst = Instantiate(Resources.Load(path)) as GameObject;
		atlas[0] = inst.GetComponent<UIAtlas>();
		aS = new GameObject[10];
		// make UIRoot
		root = new GameObject();
		root.name = "root";
		rt = root.AddComponent<UIRoot>();
		// FixedSize keeps UI coordinates in the root's manual size (wcx by wcy) whatever the
		// screen resolution.
		rt.scalingStyle = UIRoot.Scaling.FixedSize;
		UIRootScale rs = root.AddComponent<UIRootScale>();

		camera = root.AddComponent<Camera>();
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3( 0f, 0f, 0f);
		camera.transform.localScale    = new Vector3( 1f, 1f, 1f);
		camera.clearFlags = CameraClearFlags.Color;
		camera.backgroundColor = Color.clear;
		// The & 31 keeps the shift within 0 to 31; a name with no matching layer gives -1, and -1
		// & 31 is 31.
		camera.cullingMask |= 1 << (LayerMask.NameToLayer("Everything") & 31);
		camera.orthographic = true;
		// Orthographic size 1 with a near plane at -10 keeps UI objects at small positive or
		// negative z visible.
		camera.orthographicSize = 1f;
		camera.nearClipPlane = -10f;
		camera.farClipPlane  = 10f;
		camera.depth = 2f;
		uiCamera = root.AddComponent<UICamera>();
		// make anchor
		anchor = new GameObject();
		anchor.name = "anchor";
		anchor.transform.parent = root.transform;
		anchor.AddComponent<UIAnchor>();
		anchor.transform.localPosition = new Vector3( 0f, 0f, 0f);
		anchor.transform.localScale    = new Vector3( 1f, 1f, 1f);

		// make gamePanel
		gamePanel = new GameObject();
		gamePanel.name = "gamePanel";
		gamePanel.transform.parent = root.transform;
		gamePanel.AddComponent<UIAnchor>();
		gamePanel.transform.localPosition = new Vector3( 0f, 0f, 0f);
		gamePanel.transform.localScale    = new Vector3( 1f, 1f, 1f);
		// SP Check
		scx = Screen.width;
		scy = Screen.height;
		Sys.dLog("scx=" + scx + " scy=" + scy);
		wcx = rs.manualWidth;
		wcy = rs.manualHeight;
		cols = new int[fh, fw];
		co = new int[fh*fw];
		sa_x = (float)wcx/(float)scx;
		sa_y = (float)wcy/(float)scy;
		// Aspect ratio divided by 0.6, so a screen exactly 0.6 as wide as tall keeps cam_x equal
		// to cam_x0.
		float cm = (float)Screen.width/(float)Screen.height/0.6f;
		cam_x = cam_x0*cm;
		setSSCamera();
		// make object prefs
		foreach (Sys.prefabNum name in System.Enum.GetValues(typeof(Sys.prefabNum))) {
			// Each Sys.prefabNum value casts to its own slot, so makeNewChar can instantiate by
			// enum number; the loaded asset itself is renamed.
			prefabs [(int)name] = (GameObject)Resources.Load ("models/" + name);
			prefabs[(int)name].name = "prefab_" + name;
		}
		// load
		Sys.load();
		// clears
		makeClearObj();
		// Counters stay hidden until initGameStart shows them.
		setClearActive(false);
		makePlayObj();
		setPlayActive(false);
		makeHelpObj();
		setHelpActive(false);
		touchData = new Sys.touchData();
		// The next Update adds the title component and starts the fade-in.
		capStatus = Sys.gameStatus.TITLE;
	}
	/// <summary>
	/// Destroys any earlier digit objects and builds five sprites 23 units apart, starting 146
	/// units from the left edge and 48 below the top, then fills them through getClears.
	/// </summary>
	public void makeClearObj()
	{
		for(int i=0;i<5;i++)
		{
			Destroy(clearsObj[i]);
			// work
			int px = -(wcx/2) +146+ i*23;
			int py = +(wcy/2)-48;
			clearsObj[i] = objManager.makeObject( "clearsObj"+i, root.transform);
			clearsSp[i] = objManager.makeSprite(clearsObj[i], "GameUI_base0_topnum_" + i, atlas[0], px, py);
			clearsSp[i].depth = Sys.depth_bg_top_number;
			clearsSp[i].MakePixelPerfect();
		}
		getClears();
	}
	public void setClearActive(bool sw)
	{
		for(int i=0;i<5;i++)
		{
			clearsObj[i].SetActive(sw);
		}
	}
	/// <summary>
	/// Pads to five characters and picks one digit sprite per position; clears = 42 gives "00042",
	/// so the sprites end in 0, 0, 0, 4, 2.
	/// </summary>
	public void getClears()
	{
		// work
		string work = clears.ToString().PadLeft(5,'0');
		for(int i=0;i<5;i++)
		{
			string str0 = work.Substring(i, 1);
			Sys.dLog("save clears i=" + i + "=" + str0);
			clearsSp[i].spriteName = "GameUI_base0_topnum_" + str0;
		}
	}

	/// <summary>
	/// Same layout as makeClearObj, starting 382 units from the left edge.
	/// </summary>
	public void makePlayObj()
	{
		for(int i=0;i<5;i++)
		{
			Destroy(playsObj[i]);
			// work
			int px = -(wcx/2) +382+ i*23;
			int py = +(wcy/2)-48;
			playsObj[i] = objManager.makeObject( "playsObj"+i, root.transform);
			playsSp[i] = objManager.makeSprite(playsObj[i], "GameUI_base0_topnum_" + i, atlas[0], px, py);
			playsSp[i].depth = Sys.depth_bg_top_number;
			playsSp[i].MakePixelPerfect();
		}
		getPlays();
	}
	public void setPlayActive(bool sw)
	{
		for(int i=0;i<5;i++)
		{
			playsObj[i].SetActive(sw);
		}
	}
	public void getPlays()
	{
		// work
		string work = plays.ToString().PadLeft(5,'0');
		for(int i=0;i<5;i++)
		{
			string str0 = work.Substring(i, 1);
			Sys.dLog("save clears i=" + i + "=" + str0);
			playsSp[i].spriteName = "GameUI_base0_topnum_" + str0;
		}
	}

	// helps
	public void makeHelpObj()
	{
		// Two digits starting 632 units from the left edge, enough for helps up to 20.
		for(int i=0;i<2;i++)
		{
			Destroy(helpsObj[i]);
			// work
			int px = -(wcx/2) +632+ i*23;
			int py = +(wcy/2)-48;
			helpsObj[i] = objManager.makeObject( "helpsObj"+i, root.transform);
			helpsSp[i] = objManager.makeSprite(helpsObj[i], "GameUI_base0_topnum_" + i, atlas[0], px, py);
			helpsSp[i].depth = Sys.depth_bg_top_number;
			helpsSp[i].MakePixelPerfect();
		}
		getHelps();
	}
	public void setHelpActive(bool sw)
	{
		for(int i=0;i<2;i++)
		{
			helpsObj[i].SetActive(sw);
		}
	}
	/// <summary>
	/// The null check lets this run before makeHelpObj has built the sprites; helps = 7 pads to
	/// "07".
	/// </summary>
	public static void getHelps()
	{
		// work
		string work = helps.ToString().PadLeft(2,'0');
		for(int i=0;i<2;i++)
		{
			string str0 = work.Substring(i, 1);
			Sys.dLog("save clears i=" + i + "=" + str0);
			if(helpsSp[i] != null)
			{
				helpsSp[i].spriteName = "GameUI_base0_topnum_" + str0;
			}
		}
	}

	/// <summary>
	/// The previous sprite is only disabled; callers in Update destroy curObj first. The position
	/// maps pointer pixels to centre-origin UI units: with sa_x 0.667 and wcx 720, pointer x 540
	/// gives 540*0.667-360, about 0.
	/// </summary>
	public void makeCurObj(string nm)
	{
		if(spC) spC.enabled = false;
		curObj = objManager.makeObject("cur0", root.transform);
		spC    = objManager.makeSprite(curObj, nm, atlas[0], 0, 0);
		spC.gameObject.transform.localPosition = new Vector3(curP.x*sa_x-(wcx/2), curP.y*sa_y-(wcy/2), 0f);
		spC.depth = 500;
		UISpriteData sprData  = spC.GetAtlasSprite();
		BoxCollider2D bc = curObj.AddComponent<BoxCollider2D>();
		// Collider sized to the atlas sprite so checkPoint can hit it.
		bc.size = new Vector2( sprData.width, sprData.height );
	}
	public static bool isMoji()
	{
		return false;
	}
	/// <summary>
	/// no is a Sys.prefabNum value cast to int; the slot must have been filled in Start.
	/// </summary>
	public static GameObject makeNewChar(int no)
	{
		return Instantiate(prefabs[no]) as GameObject;
	}
	public static void objDestroy(GameObject obj)
	{
		if(obj != null) {
			Destroy(obj);
		}
	}
	/// <summary>
	/// Each clear adds 2 to winPoint, so five clears in a row raise the level from 0 (winPoint 0)
	/// to 2 (winPoint 10 gives index 1, 12 gives index 2).
	/// </summary>
	public void addClears()
	{
		clears++;
		if(clears >= 99999)
		{
			clears = 99999;
		}
		winPoint += 2;
		if(winPoint > 60)
		{
			winPoint = 60;
		}
		Sys.save();
		Sys.dLog("save clears=" + plays);
	}
	/// <summary>
	/// Subtracts one win point, never going below 0; Update calls this when a play-ending dialog is
	/// confirmed.
	/// </summary>
	public void lost()
	{
		winPoint--;
		if(winPoint < 0)
		{
			winPoint = 0;
		}
		Sys.save();
	}
	/// <summary>
	/// Example: winPoint 12 fails 5 and 10, meets 20, and returns 2.
	/// </summary>
	public int getEasy()
	{
		for(int i=0;i<easyPoint.Length;i++)
		{
			if(winPoint <= easyPoint[i])
			{
				return i;
			}
		}
		return 0;
	}
	/// <summary>
	/// Called only when a new puzzle is generated, not when a saved board is loaded.
	/// </summary>
	public void addPlays()
	{
		plays++;
		if(plays >= 99999)
		{
			plays = 99999;
		}
		Sys.save();
		Sys.dLog("save plays=" + plays);
	}
	// button check
	public string button_str()
	{
		return string.Empty;
	}
	// 2D SSカメラを作成する
	public void setSSCamera()
	{
		// 2D作成--------------
		string assetPath = "Camera2D Pixel (1080p)";
		// Runs once; later calls find the static camera2DObj already set and do nothing.
		if(camera2DObj == null)
		{
			camera2DObj = Instantiate(Resources.Load("models/" + assetPath))as GameObject;
			camera2DObj.transform.localScale = new Vector3(cam_x, cam_x, cam_x);
			camera2DObj.transform.localPosition = new Vector3(0, 0, 0);
			// Viewだけの時は1
			camera2DObjChild = camera2DObj.transform.FindChild("View").gameObject;
			camera2DObjChild.transform.localScale = new Vector3(cv_x, cv_x, cv_x);
		}
	}
	/// <summary>
	/// First-game build of the whole play screen; game1Start handles later games and reuses what is
	/// created here.
	/// </summary>
	public void initGameStart()
	{
		capStatus = Sys.gameStatus.INIT;
		draws = 0;
		Sys.load();
		getClears();
		setClearActive(true);
		getPlays();
		setPlayActive(true);
		getHelps();
		setHelpActive(true);
		//			----	map create
		Sys.dLog("map make---00000--!!");
		// A non-empty mapJsonData means a saved board exists, so generation is skipped and
		// initLoad2Map runs further down.
		if(mapJsonData != string.Empty)
		{
		}else
		{
			initMapData();
			chgMapData();
			shuffleData = makeShuffleData();
			shuffleMapData();
			makeMapAnaData();
			retMapData();
		}
		// Allocated before rewriteNumbers and makeNokori, which fill indices 0 to 8.
		objM2 = new GameObject[10];
		objM3 = new GameObject[10];
		objM4 = new GameObject[10];
		objM  = new GameObject[10];
		spM   = new UISprite[10];
		panelM = objManager.makePanel("panelM", gamePanel.transform);
		// panelM is the parent of the board cells, set behind the buttons at z 5.
		panelM.transform.localPosition = new Vector3(0f, 0f, 5f);
        // top bar
        GameObject objTop = objManager.makeObject("topBar", gamePanel.transform);
		UISprite spr = objManager.makeSprite(objTop, "GameUI_base0_0", atlas[0], 0, 0);
		spr.gameObject.transform.localPosition = new Vector3( -(wcx/2)+400 ,wcy/2-42, 0f);
		spr.depth = Sys.depth_bg_top;
		spr.MakePixelPerfect();
		// number buttons
		rewriteNumbers();
		// create selecter
		setNewSelecter();
		// Created and then hidden; cursorOn shows whichever one matches inMode at the end of
		// setup.
		setNewSelecter(false);
		setNewCursor(0,0);
		setNewCursor(false);
		// create nokori null
		makeNokori();
        //back image
        for (int i=0;i<Mathf.Ceil(wcy/177)+2;i++)
        {
            // wcx/162 and wcy/177 are integer divisions, so a 720x1280 root gives 4+2 = 6 columns
            // and 7+2 = 9 rows of background tiles.
            for (int j=0;j<Mathf.Ceil(wcx/162)+2;j++)
            {
                GameObject objBack = objManager.makeObject ("background" , panelM.transform);
		        UISprite objBack1  = objManager.makeSprite (objBack, "GameUI_bg0", atlas[0], 0, 0);
		        objBack1.gameObject.transform.localPosition = new Vector3( -(wcx/2)+162*j ,wcy/2-177*i, 0f);
		        objBack1.depth = 190;
		        objBack1.MakePixelPerfect();
            }        
        }
		// GameObject
		completeObj = new GameObject();
		// The start button hangs under completeObj, which gets a CompleteObject component when a
		// puzzle is cleared; its name "new" is what the CLEAR branch checks.
		objNew = objManager.makeObject ("new" , completeObj.transform);
		UISprite objBtm1   =  objManager.makeSprite(objNew, "CommonUI_btn_start", atlas[0], 0, -200f);
		objBtm1.depth = 600;
		UISpriteData sprData  = objBtm1.GetAtlasSprite();
		BoxCollider2D bc = objNew.AddComponent<BoxCollider2D>();
		bc.size = new Vector2( sprData.width, sprData.height );
		buttonScale1(objNew);
		GameObject lbl = objManager.makeObject ("newLabel", gamePanel.transform);
		UILabel     lbl1 = objManager.makeLabel(lbl,".");
		lbl1.gameObject.transform.localPosition = new Vector3(-1000f, 0f);
		lbl1.fontSize = 1;
		lbl1.trueTypeFont = Resources.Load("Font/por") as Font;
		lbl1.depth = 514;
		// Stays hidden until the clear jingle stops in the CLEAR branch.
		objNew.SetActive(false);
		// back image1
		GameObject objBack3 = objManager.makeObject ("background" , panelM.transform);
		// 336 is four cells of 84 units, which centres the board background on cell (4,4).
		UISprite objBack31  = objManager.makeSprite (objBack3, "GameUI_base0_1", atlas[0], getMapOffsetX()+336, getMapOffsetY()-336);
		objBack31.depth = Sys.depth_bg;
		objBack31.MakePixelPerfect();
		GameObject objBack4 = objManager.makeObject ("background_wood" , panelM.transform);
		UISprite objBack41  = objManager.makeSprite (objBack4, "GameUI_base0_2", atlas[0], getMapOffsetX()+336, getMapOffsetY()-756-46-8);
		objBack41.gameObject.transform.localScale = new Vector3(1f, 1.2f, 1f);
		objBack41.depth = 199;
		// bottom help
		objHelp = objManager.makeObject ("bottom_help" , gamePanel.transform);
		// The collider object names given here ("bottom_help", "bottom_undo", "bottom_restart",
		// "bottom_cancel", "bottom_config") are the strings Update compares against checkPoint.
		UISprite objBtm  = objManager.makeSprite(objHelp, "GameUI_btn_main_tidy", atlas[0], 0, 0);
		objBtm.gameObject.transform.localPosition = new Vector3( getMapOffsetX()+168-20 ,getMapOffsetY()-38-910, 5f);
		objBtm.gameObject.transform.localScale = new Vector3(button_scale, button_scale, 1f);
		objBtm.depth = 490;
		UISpriteData sprDatah  = objBtm.GetAtlasSprite();
		BoxCollider2D bch = objHelp.AddComponent<BoxCollider2D>();
		bch.size = new Vector2( sprDatah.width, sprDatah.height );
		// Attaches the pulse tween that Update starts when the button is pressed.
		buttonScale(objHelp);
		// bottom undo
		objUndo = objManager.makeObject ("bottom_undo" , gamePanel.transform);
		UISprite objBtm1a  =  objManager.makeSprite(objUndo, "GameUI_btn_main_return", atlas[0], 0, 0);
		objBtm1a.gameObject.transform.localPosition = new Vector3( getMapOffsetX()+504+20 ,getMapOffsetY()-38-910, 5f);
		objBtm1a.gameObject.transform.localScale = new Vector3(button_scale, button_scale, 1f);
		objBtm1a.depth = 490;
		UISpriteData sprData1  = objBtm1a.GetAtlasSprite();
		BoxCollider2D bc1a = objUndo.AddComponent<BoxCollider2D>();
		bc1a.size = new Vector2( sprData1.width, sprData1.height );
		buttonScale(objUndo);
		// bottom restart
		objRestart = objManager.makeObject ("bottom_restart" , gamePanel.transform);
		UISprite objBtm2  =  objManager.makeSprite(objRestart, "GameUI_btn_main_first", atlas[0], 0, 0);
		objBtm2.gameObject.transform.localPosition = new Vector3( getMapOffsetX()+168-20 ,getMapOffsetY()-38-1020, 5f);
		objBtm2.gameObject.transform.localScale = new Vector3(button_scale, button_scale, 1f);
		objBtm2.depth = 490;
		UISpriteData sprData2  = objBtm2.GetAtlasSprite();
		BoxCollider2D bc2 = objRestart.AddComponent<BoxCollider2D>();
		bc2.size = new Vector2( sprData2.width, sprData2.height );
		buttonScale(objRestart);
		// bottom init
		objCancel = objManager.makeObject ("bottom_cancel" , gamePanel.transform);
		UISprite objBtm3  =  objManager.makeSprite(objCancel, "GameUI_btn_main_new", atlas[0], 0, 0);
		objBtm3.gameObject.transform.localPosition = new Vector3( getMapOffsetX()+504+20,getMapOffsetY()-38-1020, 5f);
		objBtm3.gameObject.transform.localScale = new Vector3(button_scale, button_scale, 1f);
		objBtm3.depth = 490;
		UISpriteData sprData3  = objBtm3.GetAtlasSprite();
		BoxCollider2D bc3 = objCancel.AddComponent<BoxCollider2D>();
		bc3.size = new Vector2( sprData3.width, sprData3.height );
		buttonScale(objCancel);
		// bottom config
		objConfig = objManager.makeObject ("bottom_config" , gamePanel.transform);
		UISprite objBtm4  =  objManager.makeSprite(objConfig, "GameUI_btn_option", atlas[0], 0, 0);
		objBtm4.gameObject.transform.localPosition = new Vector3( getMapOffsetX()+672+12 ,getMapOffsetY()+100, 5f);
		objBtm4.depth = 490;
		objBtm4.MakePixelPerfect();
		UISpriteData sprData4  = objBtm4.GetAtlasSprite();
		BoxCollider2D bc4 = objConfig.AddComponent<BoxCollider2D>();
		bc4.size = new Vector2( sprData4.width, sprData4.height );
		buttonScale1(objConfig);

		Sys.dLog("map make--11111---!!");
		getNumber = 0;
		// With getNumber 0 the drag sprite is "r0", hidden until a number is picked.
		makeCurObj("r" + getNumber.ToString());
		curObj.SetActive(false);

		// The undo entries exist before initLoad2Map or setMap so later edits can record into
		// them.
		undo = new undoObject[200];
		for(int i=0;i<200;i++)
		{
			undo[i] = new undoObject();
		}
		Sys.dLog("map make--3000---!!");
		// A loaded board replaces map entirely; a generated one is built by setMap, counted as a
		// play, and given marks by setHelp.
		if(mapJsonData != string.Empty)
		{
			initLoad2Map();
		}else
		{
			setMap();
			addPlays();
			getPlays();
			setHelp();
		}
		// nokori
		initNokoriMapData();
		// Recounts nokoriMap from the finished board and rebuilds the count plates, replacing the
		// ones makeNokori built earlier from the old counts.
		retNokoriMapData();
		initNokori();
		makeNokori();
		// undo
		initUndo();
		SoundOn(0, true);
		setWindows();
		// The selection cursor starts on the centre cell.
		select_x = select_y = 4;
		setSelectCur();
		setNumberCur();
		cursorOn();
		// Makes later START states go through game1Start instead of rebuilding.
		initFlag = true;
	}
	/// <summary>
	/// Builds the yes/no dialog under the 2D camera view each time it is called and stores it in
	/// the static fields; the message text is replaced by Update before the dialog is shown.
	/// </summary>
	public static void setWindows()
	{
		// make window
		string fileName = "window_00";
		Vector3 vec     = new Vector3(0f, 0f, 0f);
		windowPanel = makeNewBaseObj (vec, fileName);
		windowPanel.transform.localScale = new Vector3( 1f, 1f, 1f);
		Sys.newAnimeParam sa = new Sys.newAnimeParam();
		sa.pat = 1;
		sa.mvType = 0;
		blackObj = makeNewObj((int)Sys.prefabNum.CommonUI_bg_black, "prefab_black", windowPanel.transform, sa);
		// Scaled to wcx by wcy so the black backdrop covers the whole root area.
		blackObj.gameObject.transform.localScale = new Vector3( wcx, wcy, 0f);
		newPanelObj = makeNewObj((int)Sys.prefabNum.CommonUI_popup0_base, "prefab_win", windowPanel.transform, sa);
		mesObj  = objManager.makeObject("mesObj",windowPanel.transform);
		mesObj.transform.localScale = new Vector3( 1f, 1f, 1f);
		mesLabel    = objManager.makeLabel(mesObj, "プレイが終了しますが\nよろしいですか？");
		mesLabel.fontSize = 36;
		mesLabel.trueTypeFont = Resources.Load("Font/por") as Font;
		mesLabel.transform.localPosition = new Vector3( 0f, 38, 0f);
		mesLabel.width  = 500;
		mesLabel.height = 300;
		mesLabel.depth  = Sys.depth_window_mess;
		mesLabel.color  = new Color(0.1f, 0.1f, 0.1f, 1.0f);
		// The collider names "yes_bottom" and "no_bottom" are what the WINDOW branch compares.
		yesObj = objManager.makeObject ("yes_bottom" , windowPanel.transform);
		UISprite yesBtm  =  objManager.makeSprite(yesObj, "CommonUI_popup0_btn_yes", atlas[0], 0, 0);
		yesBtm.gameObject.transform.localPosition = new Vector3( -115f, -62, 0f);
		yesObj.gameObject.transform.localScale = new Vector3( 1f, 1f, 1f);
		yesBtm.depth = Sys.depth_window_btn;
		UISpriteData sprPackYes  = yesBtm.GetAtlasSprite();
		BoxCollider2D bcYes = yesObj.AddComponent<BoxCollider2D>();
		bcYes.size = new Vector2( sprPackYes.width, sprPackYes.height );
		buttonScale1(yesObj);
		// no button
		noObj = objManager.makeObject ("no_bottom" , windowPanel.transform);
		UISprite noBtm  =  objManager.makeSprite(noObj, "CommonUI_popup0_btn_no", atlas[0], 0, 0);
		noBtm.gameObject.transform.localPosition = new Vector3( 115f, -62, 0f);
		noObj.gameObject.transform.localScale = new Vector3( 1f, 1f, 1f);
		noBtm.depth = Sys.depth_window_btn2;
		UISpriteData sprPackNo  = noBtm.GetAtlasSprite();
		BoxCollider2D bcNo = noObj.AddComponent<BoxCollider2D>();
		bcNo.size = new Vector2( sprPackNo.width, sprPackNo.height );
		buttonScale1(noObj);
		// ことき非表示
		windowPanel.SetActive(false);
	}
	/// <summary>
	/// Left edge plus 64; cell x sits at this offset plus x*84, so with wcx 720 cell 8 is at
	/// -296+672 = 376. getMapOffsetY is the top edge minus 142, with rows going down 84 units each.
	/// </summary>
	public static int getMapOffsetX()
	{
		return -(wcx/2)+64;
	}
	public static int getMapOffsetY()
	{
		return (wcy/2)-142;
	}

	// button scale
	public static void buttonScale(GameObject obj)
 	{
		// Two steps of time 1: grow to button_scale+0.1, then back to button_scale; Update starts
		// it with tm.tw.start().
		tweenManager tm = obj.AddComponent<tweenManager>();
		Sys.tweenData[] td = new Sys.tweenData[2];
		td [0] = new Sys.tweenData ();
		td [0].time = 1;
		td [0].endx = button_scale + 0.1f;
		td [0].endy = button_scale + 0.1f;
		td [1] = new Sys.tweenData ();
		td [1].time = 1;
		td [1].endx = button_scale;
		td [1].endy = button_scale;
		tm.set (obj.gameObject.transform, "scale", td, "one");
		tm.tw.flag = false;
 	}

	public static void buttonScale1(GameObject obj)
 	{
		// Same pulse around button_scale1, used for buttons drawn at natural size.
		tweenManager tm = obj.AddComponent<tweenManager>();
		Sys.tweenData[] td = new Sys.tweenData[2];
		td [0] = new Sys.tweenData ();
		td [0].time = 1;
		td [0].endx = button_scale1 + 0.1f;
		td [0].endy = button_scale1 + 0.1f;
		td [1] = new Sys.tweenData ();
		td [1].time = 1;
		td [1].endx = button_scale1;
		td [1].endy = button_scale1;
		tm.set (obj.gameObject.transform, "scale", td, "one");
		tm.tw.flag = false;
 	}

    public void setSelectCur() {
		setNewCursor(select_x, select_y);
    }
    /// <summary>
    /// Returns false only when curObj exists and is inactive; a null curObj gives true.
    /// </summary>
    public bool isGetNum() {
		if(curObj && curObj.activeInHierarchy == false)
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// Removes only the drawn objects of a cell: its nine sub-sprites, main sprite and newObj. The
	/// masuObject keeps No and helpNo, so callers call makeSp afterwards to redraw.
	/// </summary>
	public void mapDestroy(int x, int y)
	{
		// 描画削除
		for(int j=0;j<9;j++)
		{
			Destroy(map[x, y].obj[j]);
		}
		Destroy(map[x, y].spM.gameObject);
		if(map[x, y].newObj != null)
		{
			objDestroy(map[x, y].newObj);
		}
	}
    /// <summary>
    /// Returns false if the cell is empty or any other cell in row y0 holds the same number.
    /// </summary>
    public bool isYokoNum(int x0, int y0) {

		for(int i=0;i<9;i++)
		{
			if(x0 == i)
			{
				continue;
			}
			if( map[x0, y0].No == map[i, y0].No || map[x0, y0].No == 0)
			{
				return false;
			}
		}

		return true;
    }
    /// <summary>
    /// Column check, using the same rule as isYokoNum along x0.
    /// </summary>
    public bool isTateNum(int x0, int y0) {

		for(int i=0;i<9;i++)
		{
			if(y0 == i)
			{
				continue;
			}
			if( map[x0, y0].No == map[x0, i].No || map[x0, y0].No == 0)
			{
				return false;
			}
		}

		return true;
    }
    /// <summary>
    /// dx and dy pick the block; cell (5,7) gives dx 1 and dy 2, so columns 3 to 5 and rows 6 to 8
    /// are compared.
    /// </summary>
    public bool isBlockNum(int x0, int y0) {
		// ブロックの中のNO重複が無いか
		int dx= x0/3;
		int dy = y0/3;
		// その９ブロックの１行目
		for(int j=0;j<3;j++)
		{
			for(int i=0;i<3;i++)
			{
				if(x0 == dx*3+i && y0 == dy*3+j)
				{
					continue;
				}
				if(map[x0, y0].No == map[dx*3+i, dy*3+j].No || map[x0, y0].No == 0)
				{
					return false;
				}
			}
		}
		return true;
    }
	/// <summary>
	/// Zeroes masu at every number found in row yy; empty cells zero masu[0].
	/// </summary>
	public int[] getYokoNum(int yy, int[] masu)
	{

		for(int i=0;i<9;i++)
		{
			int No = map[i, yy].No;
			masu[No] = 0;
		}

		return masu;
	}
	public int[] getTateNum(int xx, int[] masu)
	{

		for(int i=0;i<9;i++)
		{
			int No = map[xx, i].No;
			masu[No] = 0;
		}

		return masu;
	}
	public int[] getBlockNum(int x0, int y0, int[] masu) {
		// ブロックの中のNO重複が無いか
		int dx= x0/3;
		int dy = y0/3;
		// その９ブロックの１行目
		for(int j=0;j<3;j++)
		{
			for(int i=0;i<3;i++)
			{
				int No = map[dx*3+i, dy*3+j].No;
				masu[No] = 0;
			}
		}
		return masu;
	}
	/// <summary>
	/// Starts from masu[i] = i and removes every number already in the row, column and block, so
	/// the non-zero entries are the candidates; if the row holds 1 and 3, the column 5 and the
	/// block 9, masu ends as {0,0,2,0,4,0,6,7,8,0}.
	/// </summary>
	public int[] makeHelpNum(int x0, int y0)
	{
		int[] masu = new int[10] {0,1,2,3,4,5,6,7,8,9};

		masu = getYokoNum(y0, masu);
		masu = getTateNum(x0, masu);
		masu = getBlockNum(x0, y0, masu);
		return masu;
	}
	// 100コ一致してたら成功する
	public bool isSuccess() {
		// All 81 cells must pass the row, column and block checks; any empty cell fails at once
		// and leaves isComplete false.
		isComplete = false;
		for(int j=0;j<9;j++)
		{
			for(int i=0;i<9;i++)
			{
				if(isYokoNum(i, j) == false)
				{
					return false;
				}
				if(isTateNum(i, j) == false)
				{
					return false;
				}
				if(isBlockNum(i, j) == false)
				{
					return false;
				}
			}
		}
		isComplete = true;
		return true;
	}
	/// <summary>
	/// Adds one help, capped at 20.
	/// </summary>
	public static void addhelps()
	{
		helps++;
		if(helps >20)
		{
			helps = 20;
		}
	}

	// ランダムなマスの集合を作る
	public int[ ,] makeShuffleData()
	{
		// Random.Range with ints excludes the upper bound, so kind is 0 to 3, band start 0, 3 or
		// 6, first offset 0 or 1, second offset 1 or 2.
		int[ ,] Ret = new int [20, 4];
		for(int i=0;i<20;i++)
		{
			Ret[i, 0] = UnityEngine.Random.Range(0,4);
			Ret[i, 1] = UnityEngine.Random.Range(0,3)*3;
			Ret[i, 2] = UnityEngine.Random.Range(0,2);
			Ret[i, 3] = UnityEngine.Random.Range(1,3);
		}
		return Ret;
	}
	// 盤面データを一次元化する
	public void initMapData()
	{
		// Copies all 81 values of m0 into m2 in order.
		int j=0;
		for(int y=0;y<9;y++)
		{
			for(int x=0;x<9;x++)
			{
				m2[j] = m0[j];
				j++;
			}
		}
	}
	/// <summary>
	/// Unpacks row-major m2 into mshuffle[x, y]; m2[10] lands in mshuffle[1, 1].
	/// </summary>
	public void chgMapData()
	{
		int j=0;
		for(int y=0;y<9;y++)
		{
			for(int x=0;x<9;x++)
			{
				mshuffle[x, y] = m2[j];
				j++;
			}
		}
	}
	/// <summary>
	/// Inverse of chgMapData, packing mshuffle back into m2.
	/// </summary>
	public void retMapData()
	{
		int j=0;
		for(int y=0;y<9;y++)
		{
			for(int x=0;x<9;x++)
			{
				m2[j] = mshuffle[x, y];
				j++;
			}
		}
	}
	/// <summary>
	/// Must follow initNokoriMapData, which sets every entry to 9; a digit shown on 7 cells ends at
	/// 2.
	/// </summary>
	public void retNokoriMapData()
	{
		for(int y=0;y<9;y++)
		{
			for(int x=0;x<9;x++)
			{
				int j = map[x, y].No;
				nokoriMap[j]--;
				if(nokoriMap[j] < 0)
				{
					nokoriMap[j] = 0;
				}
			}
		}
	}
	public void initNokoriMapData()
	{
		for(int i=0;i<nokoriMap.Length;i++)
		{
			nokoriMap[i] = 9;
		}
	}
	/// <summary>
	/// Only swaps two lines within the same 3-line band, or two whole bands, so each row, column
	/// and block keeps the same set of numbers.
	/// </summary>
	public void shuffleMapData()
	{
		for(int i=0;i<20;i++)
		{
			// When both offsets are 1 the step would swap a line with itself and is skipped.
			if(shuffleData[i, 2] != shuffleData[i, 3])
			{
				int a = shuffleData[i, 1]+shuffleData[i, 2];
				int b = shuffleData[i, 1]+shuffleData[i, 3];
				// Kind 0 swaps first indices (x columns), kind 1 second indices (y rows); step
				// {0,3,0,2} swaps columns 3 and 5.
				if(shuffleData[i, 0] == 0)
				{
					for(int j=0;j<9;j++)
					{
						int dt = mshuffle[a, j];
						mshuffle[a, j] = mshuffle[b, j];
						mshuffle[b, j] = dt;
					}
				}else if(shuffleData[i, 0] == 1)
				{
					for(int j=0;j<9;j++)
					{
						int dt = mshuffle[j, a];
						mshuffle[j, a] = mshuffle[j, b];
						mshuffle[j, b] = dt;
					}
				}else if(shuffleData[i, 0] == 2)
				{
					// Kinds 2 and 3 ignore the band start and swap whole 3-wide bands; offsets 0
					// and 1 swap bands starting at 0 and 3.
					a = shuffleData[i, 2]*3;
					b = shuffleData[i, 3]*3;
					for(int k=0;k<3;k++)
					{
						for(int j=0;j<9;j++)
						{
							int dt = mshuffle[a+k, j];
							mshuffle[a+k, j] = mshuffle[b+k, j];
							mshuffle[b+k, j] = dt;
						}
					}
				}else if(shuffleData[i, 0] == 3)
				{
					a = shuffleData[i, 2]*3;
					b = shuffleData[i, 3]*3;
					for(int k=0;k<3;k++)
					{
						for(int j=0;j<9;j++)
						{
							int dt = mshuffle[j, a+k];
							mshuffle[j, a+k] = mshuffle[j, b+k];
							mshuffle[j, b+k] = dt;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Blanks cells per block after shuffling and before retMapData packs the result into m2.
	/// </summary>
	public void makeMapAnaData()
	{
		int ac = getEasy();
		Sys.dLog("lv==========" + ac);
		int acMin = easyCharaMin[ac];
		int acMax = easyCharaMax[ac];
		// ９ブロック毎に空ける
		for(int i=0;i<9;i++)
		{
			//１ブロックに空ける個数
			int anaNo = UnityEngine.Random.Range(acMin ,acMax);
			// anaNo comes from Random.Range(acMin, acMax), so at most 7 cells of 9 are blanked and
			// the retry loop always finishes.
			for(int j=0;j<anaNo;j++)
			{
				// ０埋め座標
				int zax = UnityEngine.Random.Range(0, 3);
				int zay = UnityEngine.Random.Range(0, 3);
				// マス位置
				int masx = i/3;
				// i/3 selects the block's y band and i%3 its x band; block 5 covers x 6 to 8 and y
				// 3 to 5.
				int masy = i - masx*3;

				if(mshuffle[masy*3 + zax, masx*3+zay] == 0)
				{
					// Picking an already blank cell repeats the draw, so exactly anaNo cells are
					// blanked in the block.
					j--;
				}else
				{
					mshuffle[masy*3+zax, masx*3+zay] = 0;
				}
			}
		}
	}
	// 盤面を消去
	public void clearMap()
	{
		// Destroys the drawn objects of all 81 cells while keeping their data.
		for(int y=0;y<9;y++)
		{
			for(int x=0;x<9;x++)
			{
				mapDestroy(x, y);
			}
		}
	}
	// 盤面データを初期化
	public void initMap()
	{
		// Reuses the existing map entries, so map must already be built; resets marks and takes
		// numbers from m2, marking non-zero ones as given. RESTART and game1Start rely on this.
		int j=0;
		for(int y=0;y<9;y++)
		{
			for(int x=0;x<9;x++)
			{
				int  no = m2[j];

				mapDestroy(x, y);
				for(int i=0;i<9;i++)
				{
					map[x,y].helpNo[i] = 0;
				}
				map[x,y].No = no;
				map[x,y].X = x;
				map[x,y].Y = y;
				map[x,y].InitFlag = false;
				if(map[x,y].No > 0)
				{
					map[x,y].InitFlag = true;
				}
				map[x,y].Size = 0;
				map[x,y].makeSp(panelM);
				j++;
			}
		}
	}
	/// <summary>
	/// Reads 81 entries in row-major order, the order makeSaveData writes, and replaces map with
	/// new entries.
	/// </summary>
	public void initLoad2Map()
	{
		Sys.saveMapData[] saveMapData = JsonMapper.ToObject<Sys.saveMapData[]>(mapJsonData);
		map = new masuObject[9, 9];
		int j=0;

		for(int y=0;y<9;y++)
		{
			for(int x=0;x<9;x++)
			{
				map[x,y] = new masuObject();
				map[x,y].No = saveMapData[j].no;
				map[x,y].X = x;
				map[x,y].Y = y;
				map[x,y].InitFlag = saveMapData[j].initFlag;
				map[x, y].helpNo = saveMapData[j].helpNo;
				map[x,y].Size = 0;
				map[x,y].makeSp(panelM);
				int ck =0;
				// m2 keeps only the given numbers, so a later RESTART through initMap returns to
				// the starting board instead of the saved progress.
				if(saveMapData[j].initFlag)
				{
					ck = saveMapData[j].no;
				}

				m2[j] = ck;
				j++;
			}
		}
	}
	/// <summary>
	/// Buttons are named "number0" to "number8"; the seven-character name is what Update parses to
	/// find the digit.
	/// </summary>
	public void rewriteNumbers()
	{
		destroyNumbers();
		for (int i = 0; i < 9; i++) {
			Destroy(objM [i]);
			objM [i] = objManager.makeObject ("number" + i, gamePanel.transform);
			// Sprite name is the charaNo prefix plus "a" plus the digit; setNumberCur later
			// rewrites these names.
			spM [i] = objManager.makeSprite (objM [i], charaNo[getMode] + "a" + (i + 1), atlas[0], 0, 0);
			spM [i].gameObject.transform.localPosition = new Vector3(getMapOffsetX()+i*84,getMapOffsetY()-38-756, 5f);
			spM [i].depth = 490;
			UISpriteData sprData  = spM [i].GetAtlasSprite();
			BoxCollider2D bc = objM [i].AddComponent<BoxCollider2D>();
			bc.size = new Vector2( sprData.width, sprData.height );
			UISprite objBtnf = objManager.makeSprite (objM [i], "GameUI_base0_btn_chrfrm0_0", atlas[0], 0, 0);
			objBtnf.gameObject.transform.localPosition = new Vector3(getMapOffsetX()+i*84,getMapOffsetY()-38-756, 5f);
			objBtnf.depth = 489;
			UISprite objBtnfb = objManager.makeSprite (objM [i], "GameUI_base0_btn_chrfrm0_1", atlas[0], 0, 0);
			objBtnfb.gameObject.transform.localPosition = new Vector3(getMapOffsetX()+i*84,getMapOffsetY()-38-756, 5f);
			objBtnfb.depth = 491;

		}
	}
	// 盤面を別の破棄
	public void destroyNumbers()
	{
		// Destroys the UISprite components in spM, not their GameObjects.
		for (int i = 0; i < 9; i++)
		{
			Destroy (spM [i]);
		}
	}
	// 盤面データを初期化
	public void setMap()
	{
		// 盤面データ
		map = new masuObject[9, 9];
		// map is reallocated here; every cell takes its number from m2, and non-zero cells are
		// marked as given.
		int j=0;
		for(int y=0;y<9;y++)
		{
			for(int x=0;x<9;x++)
			{
				// 初期盤面
				int no = m2[j];
				map[x,y] = new masuObject();
				map[x,y].No = no;
				map[x,y].X = x;
				map[x,y].Y = y;
				// 元々の初期値は触れない
				map[x,y].InitFlag = false;
				if(map[x,y].No > 0)
				{
					map[x,y].InitFlag = true;
				}
				map[x,y].Size = 0;
				map[x,y].makeSp(panelM);
				j++;
			}
		}
	}
	// helpに数字をセットする
	public void setHelp()
	{
		// サイズ
		for(int j=0;j<9;j++)
		{
			// Only empty cells get marks; each is redrawn after its candidates are written.
			for(int i=0;i<9;i++)
			{
				if(map[i,j].No == 0)
				{
					mapDestroy(i, j);
					int[] helpNo = makeHelpNum(i, j);
					// Candidate k goes to sub-position (xx, yy) with k = yy*3+xx+1, so 5 lands in
					// the centre (1,1).
					int k=1;
					for(int yy=0;yy<3;yy++)
					{
						for(int xx=0;xx<3;xx++)
						{
							map[i,j].setHelpNo(xx, yy, helpNo[k]);
							k++;
						}
					}
					map[i,j].makeSp(panelM);
				}
			}
		}
	}
	/// <summary>
	/// Writes y-outer, x-inner so the array order matches initLoad2Map.
	/// </summary>
	public string makeSaveData()
	{
		Sys.saveMapData[] saveMapData = new Sys.saveMapData[map.Length];
		int j=0;
		for(int y=0;y<9;y++)
		{
			for(int x=0;x<9;x++)
			{
				saveMapData[j] = new Sys.saveMapData();
				saveMapData[j].no = map[x,y].No;
				saveMapData[j].initFlag = map[x,y].InitFlag;
				saveMapData[j].helpNo = map[x,y].helpNo;
				j++;
			}
		}
		string jsonStr = JsonMapper.ToJson(saveMapData);
		Sys.dLog("save:" + jsonStr);
		return jsonStr;
	}
	// セッティングを行う
	public string makeSaveDataM2()
	{
		// Serialises the flat m2 array as JSON.
		string jsonStr = JsonMapper.ToJson(m2);
		Sys.dLog("m2 save:" + jsonStr);
		return jsonStr;
	}
	// UNDO
	// queueのリセット
	public void initUndo()
	{
		// Clears every entry and points undo_pos back at slot 0.
		undo_pos = 0;
		for(int i=0;i<200;i++)
		{
			undo[i].init();
		}
	}
	// enqueue
	public void setUndo(int xx, int yy, int old, int new1, int[] olds)
	{
		// Pre-increments undo_pos; past 199 it wraps to slot 0, which is cleared and then
		// overwritten, so only the newest 200 edits are kept.
		Sys.dLog(" set_undo pos:" + undo_pos + " x:" + xx + " y:" + yy + " moto:" + old + " no:" + new1);
		undo_pos++;
		if(undo_pos > 199)
		{
			undo_pos = 0;
			undo[undo_pos].Flag = false;
			undo[undo_pos].X = 0;
			undo[undo_pos].Y = 0;
			undo[undo_pos].Moto = 0;
			undo[undo_pos].No = 0;
			// help init
			for(int i=0;i<9;i++)
			{
				undo[undo_pos].motos[i] = 0;
			}
		}
		undo[undo_pos].Flag = true;
		undo[undo_pos].X = xx;
		undo[undo_pos].Y = yy;
		undo[undo_pos].Moto = old;
		undo[undo_pos].No = new1;
		// help
		for(int i=0;i<9;i++)
		{
			// The nine marks are copied value by value, so later edits to the cell do not change
			// the stored entry; olds needs at least nine elements.
			undo[undo_pos].motos[i] = olds[i];
		}
	}
	/// <summary>
	/// Restores the newest entry's number and marks, redraws the cell, clears the entry and steps
	/// back, wrapping from 0 to 199; after three pushes into slots 1 to 3, three undos restore them
	/// and the fourth finds slot 0 empty.
	/// </summary>
	public void bakUndo()
	{
		if(undo[undo_pos].Flag == true)
		{
			int xx = undo[undo_pos].X;
			int yy = undo[undo_pos].Y;
			mapDestroy(xx, yy);
			Sys.dLog("bakUndo moto" + undo[undo_pos].Moto);
			map[xx,yy].Size = 0;
			map[xx,yy].No = undo[undo_pos].Moto;
			for(int j=0;j<9;j++)
			{
				map[xx,yy].helpNo[j] = undo[undo_pos].motos[j];
			}
			map[xx,yy].makeSp(panelM);
			undo[undo_pos].Flag = false;
			undo[undo_pos].X = 0;
			undo[undo_pos].Y = 0;
			undo[undo_pos].Moto = 0;
			undo[undo_pos].No = 0;
			// help
			for(int i=0;i<9;i++)
			{
				undo[undo_pos].motos[i] = 0;
			}
			undo_pos--;
			if(undo_pos < 0)
			{
				undo_pos = 199;
			}
		}
	}
	// yesButton
	private void CompleteHandler(string message) { 
		// Expects one of four field names as message, resets that button's scale, then stops all
		// iTween animations.
		Sys.dLog("CompleteHandler!" + message);
		if (message.Equals("objHelp")) {
			objHelp.transform.localScale = new Vector3 (button_scale, button_scale, 1f);
		}
		if (message.Equals("objUndo")) {
			objUndo.transform.localScale = new Vector3 (button_scale, button_scale, 1f);
		}
		if (message.Equals("objRestart")) {
			objRestart.transform.localScale = new Vector3 (button_scale, button_scale, 1f);
		}
		if (message.Equals("objCancel")) {
			objCancel.transform.localScale = new Vector3 (button_scale, button_scale, 1f);
		}
		iTween.Stop ();
		table = null;
	} 

	// miniNumber
	private void initNokori()
	{
		// Destroying the objM2 plates also removes their objM3 and objM4 children.
		for (int i = 0; i < 9; i++) {
			Destroy (objM2 [i]);
			Destroy (objM3 [i]);
			Destroy (objM4 [i]);
		}

	}
	/// <summary>
	/// For digit i+1 the plate sprite name ends in nokoriMap[i+1]; a digit with 2 left uses
	/// "GameUI_base0_btmnum_2".
	/// </summary>
	private void makeNokori()
	{
		for (int i = 0; i < 9; i++) {
			objM2 [i] = objManager.makeObject ("number_s" + i, gamePanel.transform);
			UISprite objB = objManager.makeSprite (objM2 [i], "GameUI_base0_btmnum_" + nokoriMap[i+1], atlas[0], 0, 0);
			objB.gameObject.transform.localPosition = new Vector3(getMapOffsetX()+i*84+14,getMapOffsetY()-858, 0f);
			objB.depth = 490;
			objB.MakePixelPerfect();
			// 絵プレート
			objM3 [i] = objManager.makeObject ("number_m", objM2 [i].transform);
			UISprite objC = objManager.makeSprite (objM3 [i], charaNo[getMode] + "mss" + (i + 1), atlas[0], 0-38, 0f);
			objC.depth = 490;
			objC.MakePixelPerfect();
			// burokku
			objM4 [i] = objManager.makeObject ("number_batu", objM2 [i].transform);
			UISprite objD = objManager.makeSprite (objM4 [i], "GameUI_icon0", atlas[0], 0-16, 0-4);
			objD.depth = 489;
			objD.MakePixelPerfect();
		}
	}
	/// <summary>
	/// Later-game path that reuses map, panelM and the buttons built by initGameStart.
	/// </summary>
	private void game1Start()
	{
		// clears
		objNew.SetActive(false);
		isComplete = false;
		makeClearObj();
		makePlayObj();
		makeHelpObj();

		//			----	map create
		if(mapJsonData != string.Empty)
		{
			// A loaded board replaces map, so the old drawings are destroyed first.
			clearMap();
			initLoad2Map();
		}else
		{
			initMapData();
			chgMapData();
			shuffleData = makeShuffleData();
			shuffleMapData();
			makeMapAnaData();
			retMapData();
			// A generated board reuses the existing map entries through initMap.
			initMap();
			addPlays();
			getPlays();
			setHelp();
		}

		rewriteNumbers();

		select_x = select_y = 4;
		setSelectCur();
		setNumberCur();
		// undo
		initUndo();
		// nokori
		initNokoriMapData();
		retNokoriMapData();
		initNokori();
		makeNokori();
		// Builds a new dialog, replacing the static references from the previous game.
		setWindows();
		cursorOn();
		SoundOn(0, true);

	}
	// cursorOn
	public void cursorOn()
	{
		// inMode 0 shows the number-row selecter, inMode 1 the board cursor.
		if(inMode == 0)
		{
			setNewSelecter(true);
			setNewCursor(false);
		}else
		{
			setNewSelecter(false);
			setNewCursor(true);
		}
	}
	public void cursorOff()
	{
		setNewSelecter(false);
		setNewCursor(false);
	}

	/// <summary>
	/// Resets every cell's timers and mode to "m" before anm0; clear calls this once, while
	/// setMapAnime runs each CLEAR frame and setMapAnime2 each play frame.
	/// </summary>
	public void setMapAnime0()
	{
		// サイズ
		for(int j=0;j<9;j++)
		{
			for(int i=0;i<9;i++)
			{
				map[i,j].Sleep_time = 0;
				map[i,j].time = 0;
				map[i,j].mode = "m";
				map[i,j].anm0();
			}
		}
	}
	public void setMapAnime()
	{
		// サイズ
		for(int j=0;j<9;j++)
		{
			for(int i=0;i<9;i++)
			{
				map[i,j].anmSp();
			}
		}
	}
	public void setMapAnime2()
	{
		// サイズ
		for(int j=0;j<9;j++)
		{
			for(int i=0;i<9;i++)
			{
				map[i,j].anm();
			}
		}
	}
	public void setNewCursor(bool flag)
	{
		// making
		if(newBaseCursor != null)
		{
			newBaseCursor.SetActive(flag);
		}
	}
	/// <summary>
	/// Builds the cursor on first use or after clsSSCameraObj destroyed it, then moves it to cell
	/// (x, y) on the 84-unit grid.
	/// </summary>
	public void setNewCursor(int x, int y)
	{

		if(newBaseCursor == null)
		{
			string fileName = "cursorBase";
			newBaseCursor = makeNewBaseObj (Vector3.zero, fileName);
			Sys.newAnimeParam sa = new Sys.newAnimeParam();
			sa.pat = 0;
			sa.mvType = 1;
			newCursor = makeNewObj((int)Sys.prefabNum.cursor, "cursor", newBaseCursor.transform, sa);
		}
		Vector3 vec     = new Vector3(getMapOffsetX()+x*84, getMapOffsetY()-y*84, 0.09f);
		newBaseCursor.transform.localPosition = vec;
	}

	public void setNewSelecter(bool flag)
	{
		// making
		if(newBaseSelecter != null)
		{
			newBaseSelecter.SetActive(flag);
		}
	}

	/// <summary>
	/// Sits 20 units right of button getNumber-1; getNumber 3 gives offset+188, and getNumber 0
	/// gives offset-64.
	/// </summary>
	public void setNewSelecter()
	{
		// making
		if(newBaseSelecter == null)
		{
			string fileName = "selecterBase";
			newBaseSelecter = makeNewBaseObj (Vector3.zero, fileName);
			Sys.newAnimeParam sa = new Sys.newAnimeParam();
			sa.pat = 0;
			sa.mvType = 1;
			newSelecter = makeNewObj((int)Sys.prefabNum.cursor, "selecter", newBaseSelecter.transform, sa);
		}
		Vector3 vec     = new Vector3(getMapOffsetX()+(getNumber-1)*84+20, getMapOffsetY()-38-732, 0f);
		newBaseSelecter.transform.localPosition = vec;
	}
	/// <summary>
	/// Parents to camera2DObjChild, so setSSCamera must have run first.
	/// </summary>
	public static GameObject makeNewBaseObj(Vector3 v, string name)
	{
		// スコアプレート画像
		GameObject obj  = objManager.makeObject(name, camera2DObjChild.transform);
		obj.gameObject.transform.localPosition = v;
		obj.transform.localScale    = new Vector3( 1f, 1f, 1f);
		return obj;
	}
	public static GameObject makeNewObj(int no, string name, Transform tr, Sys.newAnimeParam mv)
	{
		GameObject obj  = StartGame.makeNewChar(no);
		obj.name    = name;
		obj.transform.parent = tr;
		obj.transform.localScale    = new Vector3( 1f, 1f, 1f);
		chgNewAnimeCharAnim(obj, mv);
		return obj;
	}
	/// <summary>
	/// Plays animation mv.pat with mv.mvType only when the object has a SpriteStudio root
	/// component.
	/// </summary>
	public static void chgNewAnimeCharAnim(GameObject obj, Sys.newAnimeParam mv)
	{
		if(obj != null)
		{
			Script_SpriteStudio_Root ss = obj.GetComponent<Script_SpriteStudio_Root>();
			if(ss != null)
			{
				ss.AnimationPlay(mv.pat, mv.mvType, -1, 0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, "", int.MinValue, string.Empty, int.MaxValue);
			}
		}
	}
	/// <summary>
	/// Returns true only when that component exists and reports playing.
	/// </summary>
	public static bool isNewAnimeCharAnim(GameObject obj)
	{
		if(obj != null)
		{
			Script_SpriteStudio_Root ss = obj.GetComponent<Script_SpriteStudio_Root>();
			if(ss != null)
			{
				if(ss.StatusIsPlaying)
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Destroys everything under the view, including the dialog, cursor and selecter; Unity then
	/// compares them equal to null, so the lazy builders recreate them next time.
	/// </summary>
	public void clsSSCameraObj()
	{
		camera2DObj.SetActive(false);
		foreach (Transform child in camera2DObjChild.transform)
		{
			Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// Instantiates the banner prefab under trans and hooks the click event of its "NendAdBanner1"
	/// child.
	/// </summary>
	public static GameObject setBanner(Transform trans) {
		GameObject gobj = (GameObject)Instantiate (Resources.Load ("bannerCamera"));
		gobj.name = "nendAd";
		gobj.gameObject.transform.parent = trans;
		gobj.transform.localPosition = new Vector3 (0, 0, 0);
		gobj.transform.localScale = new Vector3 (1, 1, 1);
		gobj.SetActive (true);

		GameObject ban = gobj.transform.FindChild ("NendAdBanner1").gameObject;
		NendAdBanner banner = ban.GetComponent<NendAdBanner> ();
		banner.AdClicked += new EventHandler (OnClickBannerAdcallBack);

		return gobj;
	}

	/// <summary>
	/// Each banner click grants one help, capped at 20, refreshes the digits and calls Sys.save.
	/// </summary>
	public static void OnClickBannerAdcallBack (object sender, EventArgs args)
	{
		addhelps ();
		getHelps ();
		Sys.save ();
	}
	/// <summary>
	/// Destroys the banner made by setBanner, if any.
	/// </summary>
	public static void clearBanner()
	{
		if(nendObj != null)
		{
			Destroy(nendObj);
		}
	}
	// Update is called once per frame
	void Update () 
	{
		// Pointer position and touch state are refreshed before the state branches so every branch
		// reads the same frame's input.
		curP = Input.mousePosition;
		touchData = Sys.touchProc(touchData);
		// Waits for the fade to finish, hides the dialog and start button, then starts a slow fade
		// back (-0.01 per step) and switches to nextStatus.
		if(capStatus == Sys.gameStatus.FADEOUT)
		{
			if(fd.getMoveFlag() == false)
			{
				windowPanel.SetActive(false);
				objNew.SetActive(false);
				CompleteObject comp = completeObj.GetComponent<CompleteObject>();
				if(comp != null)
				{
					comp.resume();
				}
				clearBanner();
				fd.fadeAdd(-0.01f);
				fd.fadeStart();
				capStatus = nextStatus;
			}
			return;
		}else if(capStatus == Sys.gameStatus.FADEIN)
		{
			// Input is ignored until the fade-in ends.
			if(fd.getMoveFlag() == false)
			{
				capStatus = Sys.gameStatus.MOVE;
			}
			return;
		}else if(capStatus == Sys.gameStatus.ANIMEIN)
		{
			// Waits for the "no" button pulse to finish before hiding the dialog.
			if(noObj.GetComponent<tweenManager>().isMoving() == false)
			{
				windowPanel.SetActive(false);
				capStatus = nextStatus;
			}
			return;
		}else if(capStatus == Sys.gameStatus.START || capStatus == Sys.gameStatus.START2)
		{
			// START2 clears the saved board first, so the paths below generate a new puzzle
			// instead of loading.
			if(capStatus == Sys.gameStatus.START2)
			{
				mapJsonData = string.Empty;
				Sys.save();
			}
			gamePanel.SetActive(true);
			camera2DObj.SetActive(true);
			// First game builds everything; later games reuse it.
			if(initFlag == true)
			{
				game1Start();
			}else
			{
				initGameStart();
			}
			nendObj = setBanner(gamePanel.transform);
			// Saves the fresh board right away, so a restart of the app finds it in mapJsonData.
			mapJsonData = makeSaveData();
			Sys.save();
			capStatus = Sys.gameStatus.FADEIN;
			fd.changeTexture(Color.black);
			fd.fadeAlpha(1f);
			fd.fadeAdd(-0.1f);
			fd.fadeStart();
		}else if(capStatus == Sys.gameStatus.TITLE)
		{
			// Adds the title component and parks in WAIT.
			anchor.AddComponent<title>();
			capStatus = Sys.gameStatus.WAIT;
			fd.changeTexture(Color.black);
			fd.fadeAlpha(1f);
			fd.fadeAdd(-0.1f);
			fd.fadeStart();
		}else if(capStatus == Sys.gameStatus.WINDOW)
		{
			// Only a release on "yes_bottom" or "no_bottom" does anything; the state stays WINDOW
			// otherwise.
			if(touchData.status == Sys.touchType.UP)
			{
				string objhit = checkPoint();
				Sys.dLog("window botton:" + objhit);
				if(objhit.Equals("no_bottom") == true)
				{
					tweenManager tm = noObj.GetComponent<tweenManager>();
					tm.tw.start();
					Singleton<SoundPlayer>.instance.playSE("new_no", -1);
					capStatus = Sys.gameStatus.ANIMEIN;
					nextStatus = Sys.gameStatus.MOVE;
				}else if(objhit.Equals("yes_bottom") == true)
				{
					// gameStop is set by the config and new-game buttons but not by restart, so
					// only those cost a win point.
					if(gameStop)
					{
						lost();
					}
					gameStop = false;
					tweenManager tm = yesObj.GetComponent<tweenManager>();
					tm.tw.start();
					Singleton<SoundPlayer>.instance.playSE("new_yes", -1);
					capStatus = Sys.gameStatus.FADEOUT;
					fd.changeTexture(Color.black);
					fd.fadeAdd(0.1f);
					fd.fadeStart();
				}
			}
			return;
		}else if(capStatus == Sys.gameStatus.CONFIG)
		{
			// Tears down play visuals and hands control to a config component, parking in WAIT.
			SoundOff(0);
			gamePanel.SetActive(false);
			clearBanner();
			clsSSCameraObj();
			setClearActive(false);
			setPlayActive(false);
			setHelpActive(false);
			// config
			anchor.AddComponent<config>();
			capStatus = Sys.gameStatus.WAIT;
			fd.changeTexture(Color.black);
			fd.fadeAlpha(1f);
			fd.fadeAdd(-0.1f);
			fd.fadeStart();
		}else if(capStatus == Sys.gameStatus.HELP)
		{
			// Same teardown as CONFIG, adding the help component instead.
			SoundOff(0);
			gamePanel.SetActive(false);
			clearBanner();
			clsSSCameraObj();
			setClearActive(false);
			setPlayActive(false);
			setHelpActive(false);
			// config
			anchor.AddComponent<help>();
			capStatus = Sys.gameStatus.WAIT;
			fd.changeTexture(Color.black);
			fd.fadeAlpha(1f);
			fd.fadeAdd(-0.1f);
			fd.fadeStart();
		}else if(capStatus == Sys.gameStatus.WAIT)
		{
		}else if(capStatus == Sys.gameStatus.RESTART)
		{
			// 問題をリスタートする
			initMap();
			// initMap has just reset every cell from m2, which holds only the given numbers; the
			// rest rebuilds buttons, marks, undo, counts and the save, then fades in.
			rewriteNumbers();
			setHelp();
			setNumberCur();
			cursorOn();
			// undo
			initUndo();
			// nokori
			initNokoriMapData();
			retNokoriMapData();
			initNokori();
			makeNokori();
			mapJsonData = makeSaveData();
			Sys.save();
			// banner_set
			nendObj = setBanner(gamePanel.transform);
			capStatus = Sys.gameStatus.FADEIN;
			// フェードスクリプトを取得
			fd.changeTexture(Color.black);
			// 初期化
			fd.fadeAlpha(1f);
			// 足したり引いたり※現在は黒の減少で使っている
			fd.fadeAdd(-0.1f);
			// スタートメソッドだよ
			fd.fadeStart();
		}else if(capStatus == Sys.gameStatus.STOP)
		{
			// A release here only clears write.
			if(touchData.status == Sys.touchType.UP)
			{
				write = false;
			}
		}else if(capStatus == Sys.gameStatus.INIT)
		{
		}else if(capStatus == Sys.gameStatus.CLEAR2)
		{
			// Starts the next puzzle once the start button's pulse has finished.
			if(objNew.GetComponent<tweenManager>().isMoving() == false)
			{
				game1Start();
				mapJsonData = makeSaveData();
				Sys.save();
				nendObj = setBanner(gamePanel.transform);
				capStatus = Sys.gameStatus.MOVE;
			}
		}else if(capStatus == Sys.gameStatus.CLEAR)
		{
			// The start button appears, and taps are accepted, only after the clear jingle (sound
			// 1) stops.
			if(isSoundPlaying(1) == false)
			{
				objNew.SetActive(true);
			}
			if(touchData.status == Sys.touchType.UP && isSoundPlaying(1) == false)
			{
				string objhit = checkPoint();
				if(objhit.Equals("new") == true)
				{
					tweenManager tm = objNew.GetComponent<tweenManager>();
					tm.tw.start();
					Singleton<SoundPlayer>.instance.playSE("button", -1);
					capStatus = Sys.gameStatus.FADEOUT;
					// フェードスクリプトを取得
					fd.changeTexture(Color.black);
					// 追加でフェードアウト
					fd.fadeAdd(0.1f);
					// スタートメソッドだよ
					fd.fadeStart();
					nextStatus = Sys.gameStatus.CLEAR2;
					return;
				} else if(objhit.Equals("bottom_config") == true)
				{
					Singleton<SoundPlayer>.instance.playSE("button", -1);
					capStatus = Sys.gameStatus.FADEOUT;
					// フェードスクリプトを取得
					fd.changeTexture(Color.black);
					// 追加でフェードアウト
					fd.fadeAdd(0.1f);
					// スタートメソッドだよ
					fd.fadeStart();
					nextStatus = Sys.gameStatus.CONFIG;
					return;
				}
			}
			// Runs every CLEAR frame, including frames with no input.
			setMapAnime();
		}
		else if(capStatus == Sys.gameStatus.MOVE)
		{
			// Frames with more than one touch are skipped entirely.
			if(Input.touchCount > 1)
			{
				return;
			}

			// Drag sprite follows the pointer; same pixel-to-UI mapping as makeCurObj.
			spC.gameObject.transform.localPosition = new Vector3(curP.x*sa_x-(wcx/2), curP.y*sa_y-(wcy/2), 5f);
			if(touchData.status == Sys.touchType.DOWN)
			{
				write = true;
				downCount = 0;
				downCountMove = 0;

				string objhit = checkPoint();

				// yoko
				if(inMode == 0)
				{
					// Seven-character names are the number buttons; "number4" gives digit 5.
					if(objhit.Length == 7)
					{
						cursorOn();
						string nm1 = objhit.Substring(0, 6);
						string z = objhit.Substring(6, 1);
						int   nn = Int32.Parse(z)+1;
						if(nm1.Equals("number") == true)
						{
							// A digit already shown on nine cells cannot be picked.
							if(nokoriMap[nn] > 0)
							{
								// The old drag sprite is destroyed before makeCurObj builds one
								// for the new digit.
								Destroy(curObj);
								getNumber = nn;
								makeCurObj(charaNo[getMode] + "a" + getNumber.ToString());
								// セレクター
								setNewSelecter();
							}
						}
					}
				}
				// Opens the dialog; nextStatus decides what "yes" leads to.
				if(objhit.Equals("bottom_config") == true)
				{
					tweenManager tm = objConfig.GetComponent<tweenManager>();
					tm.tw.start();
					Singleton<SoundPlayer>.instance.playSE("button", -1);
					gameStop = true;
					mesLabel.text = "プレイを終了しますが\nよろしいですか？";
					windowPanel.SetActive(true);
					capStatus = Sys.gameStatus.WINDOW;
					nextStatus = Sys.gameStatus.CONFIG;
				}
				// Refills all empty cells' marks with candidates, costing one help.
				if(objhit.Equals("bottom_help") == true && helpMode == 1)
				{
					if(helps > 0)
					{
						noneCount = 0;
						tweenManager tm = objHelp.GetComponent<tweenManager>();
						tm.tw.start();
						Singleton<SoundPlayer>.instance.playSE("new_undo", -1);
						setHelp();
						helps--;
						getHelps();
						setNumberCur();
					}
				}
				// 再開始
				if(objhit.Equals("bottom_restart") == true)
				{
					// Restart leaves gameStop false, so confirming it does not call lost.
					tweenManager tm = objRestart.GetComponent<tweenManager>();
					tm.tw.start();
					Singleton<SoundPlayer>.instance.playSE("button", -1);
					gameStop = false;
					mesLabel.text = "現在の問題をプレイ開始から\nやり直しますか？";
					windowPanel.SetActive(true);
					capStatus = Sys.gameStatus.WINDOW;
					nextStatus = Sys.gameStatus.RESTART;
				}
				// 完全リセット
				if(objhit.Equals("bottom_cancel") == true)
				{
					// Confirming leads to START2, which discards the saved board.
					tweenManager tm = objCancel.GetComponent<tweenManager>();
					tm.tw.start();
					Singleton<SoundPlayer>.instance.playSE("button", -1);
					gameStop = true;
					mesLabel.text = "現在のプレイを終了し、\n新しくやり直しますが\nよろしいですか？";
					windowPanel.SetActive(true);
					capStatus = Sys.gameStatus.WINDOW;
					nextStatus = Sys.gameStatus.START2;
				}
				if(objhit.Equals("bottom_undo") == true)
				{
					// Counts are rebuilt because the undone cell may have changed a digit's total.
					noneCount = 0;
					tweenManager tm = objUndo.GetComponent<tweenManager>();
					tm.tw.start();
					Singleton<SoundPlayer>.instance.playSE("new_undo", -1);
					bakUndo();
					// nokori
					initNokoriMapData();
					retNokoriMapData();
					initNokori();
					makeNokori();
					if(inMode == 1)
					{
						setNumberCur();
					}
				}
			}
			if(touchData.status == Sys.touchType.UP)
			{
				write = false;
				// Hides the drag sprite on release when it exists.
				if(isGetNum())
				{
					curObj.SetActive(false);
				}
				// The name of whatever lies under the release point decides the action; an empty
				// string matches nothing.
				string objhit = checkPoint();
				if(inMode == 1)
				{
					cursorOn();
					string hit1 = string.Empty;
					Sys.dLog("touch up name:" + objhit + " curx:" + curP.x + " cury:" + curP.y);
					// Five or eight characters means a board name starting with "map", seven means
					// a number button.
					if(objhit.Length == 5 || objhit.Length == 8)
					{
						hit1 = objhit.Substring(0, 3);
						Sys.dLog("touch up name:" + hit1);
					}
					if(objhit.Length == 7)
					{
						hit1 = objhit.Substring(0, 6);
						Sys.dLog("touch up name:" + hit1);
					}
					if(hit1.Equals("number") == true)
					{
						noneCount = 0;
						string x = objhit.Substring(6, 1);
						int   nm = Int32.Parse(x);
						Sys.dLog("touch up number:" + nm);
						se_name = string.Empty;
						// Given cells cannot be edited; taps on their numbers do nothing.
						if(map[select_x, select_y].InitFlag == false)
						{
							// member backup
							int[] helpNo = new int[9]
							{
								1,2,3,
								4,5,6,
								7,8,9
							};
							int old_no = map[select_x, select_y].No;
							for(int j=0;j<helpNo.Length;j++)
							{
								helpNo[j] = map[select_x, select_y].helpNo[j];
							}
							// 正解の数字bug
							String ssp = spM [nm].spriteName.Substring(0, getMode+1);
							// ssp is the first getMode+1 characters (the prefix plus one letter)
							// and sspNo the rest; a rest of "0" means the mark is off.
							String sspNo = spM [nm].spriteName.Substring(getMode+1);
							Sys.dLog("spriteName=" + ssp + " +++++++++" + sspNo);
							se_name = "pyon";
							// Tapping button 4 while it is off sets its name to ssp+"5" and mark
							// (1,1) to 5; tapping again sets it back to ssp+"0" and clears the
							// mark.
							if(sspNo == "0")
							{
								spM [nm].spriteName = ssp + (nm + 1);
								int no  = nm % 3;
								int no2 = nm/3;
								map[select_x, select_y].setHelpNo(no, no2, (nm+1));
							} else
							{
								spM [nm].spriteName = ssp + "0";
								int no  = nm % 3;
								int no2 = nm/3;
								map[select_x, select_y].setHelpNo(no, no2, 0);
								se_name = "pyon";
								if(getMode == 1)
								{
									se_name = "cat-cry2";
								}
							}
							noneCount = 0;
							// Commits or clears the cell number from the marks and records undo.
							setNum1cur(old_no, helpNo);
							if(isSuccess() == true)
							{
								clear(207);
								se_name = string.Empty;
							}
							if(se_name != string.Empty)
							{
								Singleton<SoundPlayer>.instance.playSE(se_name, -1);
							}
						}
					}else if(hit1.Equals("map") == true)
					{
						// "map37" selects cell (3,7).
						newBaseCursor.SetActive(true);
						string x = objhit.Substring(3, 1);
						string y = objhit.Substring(4, 1);
						select_x = Int32.Parse(x);
						select_y = Int32.Parse(y);
						Sys.dLog("touch up x:" + x + " y:" + y);
						setSelectCur();
						setNumberCur();
						// member backup
						// memo　キーボードを開くボタン
						int[] helpNo = new int[9]
						{
							1,2,3,
							4,5,6,
							7,8,9
						};
						int old_no = map[select_x, select_y].No;
						for(int j=0;j<helpNo.Length;j++)
						{
							helpNo[j] = map[select_x, select_y].helpNo[j];
						}
						se_name = "button";
						// Unlike setNum1cur, this only commits when the cell is empty and has
						// exactly one mark, and records undo only then.
						setNum1cur2(old_no, helpNo);
						if(isSuccess() == true)
						{
							clear(208);
							se_name = string.Empty;
						}else if(old_no != 0 && map[select_x, select_y].No == old_no)
						{
							// If the tapped cell already held its number and keeps it, its first
							// animation replays.
							map[select_x, select_y].Sleep_time = 0;
							map[select_x, select_y].anm0();
						}
						if(se_name != string.Empty)
						{
							Singleton<SoundPlayer>.instance.playSE(se_name, -1);
						}
					}
				}else if(inMode == 0)
				{
					cursorOn();
					string hit1 = string.Empty;
					// Any name longer than three characters is tested for the "map" prefix.
					if(objhit.Length > 3)
					{
						hit1 = objhit.Substring(0, 3);
						Sys.dLog("touch up name:" + hit1);
					}
					if(hit1.Equals("map"))
					{
						string x = objhit.Substring(3, 1);
						string y = objhit.Substring(4, 1);
						int x1 = Int32.Parse(x);
						int y1 = Int32.Parse(y);
						Sys.dLog("touch up x:" + x + " y:" + y + " getnumber=" + getNumber);
						// 通常のセット
						if(getNumber > 0 && nokoriMap[getNumber] > 0 && map[x1, y1].InitFlag == false)
						{
							// Placing a picked digit records undo with the current marks, draws
							// the cell under gamePanel and recounts.
							setUndo(x1, y1, map[x1, y1].No, getNumber,map[x1, y1].helpNo);
							mapDestroy(x1, y1);
							map[x1,y1].Size = 0;
							map[x1,y1].No = getNumber;
							map[x1,y1].makeSp(gamePanel);
							initNokoriMapData();
							retNokoriMapData();
							initNokori();
							makeNokori();
							if(isSuccess() == true)
							{
								clear(209);
							}
						}else if(objhit.Length == 8 && helpMode == 1)
						{
							// Eight-character names carry a sub-position in characters 6 and 7.
							string x2 = objhit.Substring(6, 1);
							string y2 = objhit.Substring(7, 1);
							int x3 = Int32.Parse(x2);
							int y3 = Int32.Parse(y2);
							Sys.dLog("touch up3 nm:" + objhit + " x:" + x2 + " y:" + y2);
							int j=0;
							for(int yy=0;yy<3;yy++)
							{
								for(int xx=0;xx<3;xx++)
								{
									if(x3 == xx && y3 == yy)
									{
										continue;
									}
									// j sums the other eight marks; 0 means the tapped mark is the
									// only one left.
									j += map[x1,y1].getHelpNo(xx, yy);
								}
							}
							Sys.dLog("j:" + j);
							// The only remaining mark becomes the cell's number.
							if(j == 0)
							{
								getNumber = map[x1, y1].getHelpNo(x3,y3);
								setUndo(x1, y1, map[x1, y1].No, getNumber,map[x1, y1].helpNo);
								mapDestroy(x1, y1);
								map[x1,y1].Size = 0;
								map[x1,y1].No = getNumber;
								map[x1,y1].makeSp(gamePanel);
								initNokoriMapData();
								retNokoriMapData();
								initNokori();
								makeNokori();
								if(isSuccess() == true)
								{
									clear(210);
								}
							}else
							{
								setUndo(x1, y1, map[x1, y1].No, 0,map[x1, y1].helpNo);
								mapDestroy(x1, y1);
								int gn = getNumber;
								if(map[x1, y1].getHelpNo(x3, y3) == 0)
								{
									// An empty sub-position gets its own digit, y3*3+x3+1, so
									// (2,1) becomes 6; a filled one takes getNumber, which is 0
									// here unless a number was picked.
									gn = y3*3+x3+1;
								}
								map[x1, y1].setHelpNo(x3, y3, gn);
								map[x1,y1].makeSp(panelM);
							}
						}else if(objhit.Length == 8 && getNumber > 0)
						{
							// With helps off, a picked digit is written straight into the tapped
							// sub-position without an undo entry.
							string x2 = objhit.Substring(6, 1);
							string y2 = objhit.Substring(7, 1);
							Sys.dLog("touch up4 x:" + x2 + " y:" + y2);
							int x3 = Int32.Parse(x2);
							int y3 = Int32.Parse(y2);
							mapDestroy(x1, y1);
							map[x1, y1].setHelpNo(x3, y3, getNumber);
							map[x1,y1].makeSp(gamePanel);
						}
					}
				}
				// Every release drops the picked digit.
				getNumber = 0;
			}

			// The save flag blocks re-entry while mapJsonData is rebuilt; nothing is saved after a
			// clear, so clear's empty mapJsonData is kept.
			if(noneCount == 0 && isComplete == false && save == true)
			{
				save = false;
				mapJsonData = makeSaveData();
				Sys.save();
				save = true;
			}
			noneCount++;
			setMapAnime2();
		}
	}
	// SE,BGMだよ
    public static void SoundAllOff()
    {
		// Stops all ten slots.
		for(int i=0;i<10;i++)
		{
			SoundOff(i);
		}
    }
    public static void SoundOff(int no)
    {
		if(aS[no] != null) {
			AudioSource aud = aS[no].GetComponent<AudioSource>();
            aud.Stop();
        }
    }
    public static void SoundVolume()
    {
		// Only the first three slots get the volume change.
		for(int i=0;i<3;i++)
		{
			if(aS[i] != null)
			{
				AudioSource aud = aS[i].GetComponent<AudioSource>();
				aud.volume = soundMode/100f;
			}
		}
	}
    /// <summary>
    /// Returns false for slots that were never started.
    /// </summary>
    public static bool isSoundPlaying(int no)
    {

		if(aS[no] != null) {
			AudioSource aud = aS[no].GetComponent<AudioSource>();
            return aud.isPlaying;
        }
        return false;
    }
    /// <summary>
    /// First use creates the holder through SoundPlayer.playSD; later calls set the volume from
    /// soundMode and replay the same AudioSource.
    /// </summary>
    public static bool SoundOn(int no, bool loop)
    {
		if(soundList[no] == null) {
			return false;
        }
		string name = soundList [no];
		if(aS[no] == null) {
			aS[no] = Singleton<SoundPlayer>.instance.playSD(name, loop, aS[no]);
		} else
		{
			AudioSource aud = aS[no].GetComponent<AudioSource>();
			aud.volume = soundMode/100f;
			aud.Play();
		}
        return true;
    }
    /// <summary>
    /// no is only logged. The order matters: the jingle starts before the CLEAR state waits on it,
    /// and mapJsonData is emptied so the next START generates a new puzzle.
    /// </summary>
    void clear(int no)
    {
		Sys.dLog("success" + no);
		// SE
		SoundOn(1, false);
		newBaseCursor.SetActive(false);
		isComplete = true;
		completeObj.name = "complete_object";
		completeObj.AddComponent<CompleteObject>();
		CompleteObject comp = completeObj.GetComponent<CompleteObject>();
		destroyNumbers();
		setMapAnime0();
		addhelps();
		getHelps();
		addClears();
		getClears();
		// canvasスクリプト無効
		cursorOff();
		SoundOff(0);
		// sevedataを初期化
		mapJsonData = string.Empty;
		// Saves with an empty board, so a later launch starts fresh.
		Sys.save();

		capStatus = Sys.gameStatus.CLEAR;
    }
	/// <summary>
	/// Resets all nine buttons to "m0", then lights either the cell's number or its nine marks.
	/// </summary>
	void setNumberCur()
	{
		for(int i=0;i<9;i++)
		{
			spM [i].spriteName = charaNo[getMode] + "m0";
		}
		// 答え
		if(map[select_x, select_y].No > 0)
		{
			if(map[select_x, select_y].InitFlag == true)
			{
				// Button index is the number minus 1, so a 7 lights spM[6].
				spM [map[select_x, select_y].No - 1].spriteName = charaNo[getMode] + "a" + (map[select_x, select_y]).No;
			}else
			{
				spM [map[select_x, select_y].No - 1].spriteName = charaNo[getMode] + "a" + (map[select_x, select_y]).No;
			}
		}else
		{
			// Marks are read in sub-position order, so spM[i] shows the mark at (i%3, i/3); an
			// empty mark gives a name ending in "a0".
			int i=0;
			for(int y=0;y<3;y++)
			{
				for(int x=0;x<3;x++)
				{
					int no = map[select_x, select_y].getHelpNo(x, y);
					spM [i].spriteName = charaNo[getMode] + "a" + no;
					i++;
				}
			}
		}
	}
	/// <summary>
	/// Counts the non-zero marks; exactly one sets the number to that mark's digit, otherwise the
	/// number becomes 0. It always records undo, redraws and recounts.
	/// </summary>
	void setNum1cur(int old_no, int[] helpNo)
	{
		int ck = 0;
		int no = 0;
		for(int j=0;j<9;j++)
		{
			int no1 = map[select_x, select_y].helpNo[j];
			if(no1 > 0)
			{
				no = j;
				ck++;
			}
		}
		// 正解の場所
		if(ck == 1)
		{
			if(map[select_x, select_y].No == 0)
			{
				se_name = "pyon";
				if(getMode == 1)
				{
					se_name = "cat-cry2";
				}
				noneCount = 0;
			}
			map[select_x, select_y].No = no + 1;
		}else
		{
			se_name = "button";
			map[select_x, select_y].No = 0;
		}
		setUndo(select_x, select_y, old_no, map[select_x, select_y].No, helpNo);
		mapDestroy(select_x, select_y);
		map[select_x,select_y].makeSp(panelM);
		// nokori
		initNokoriMapData();
		retNokoriMapData();
		initNokori();
		makeNokori();
	}
	/// <summary>
	/// When the cell already has a number or does not have exactly one mark, it returns without
	/// undo or redraw.
	/// </summary>
	void setNum1cur2(int old_no, int[] helpNo)
	{
		int ck = 0;
		int no = 0;
		for(int j=0;j<9;j++)
		{
			int no1 = map[select_x, select_y].helpNo[j];
			if(no1 > 0)
			{
				no = j;
				ck++;
			}
		}
		// 正解の場所
		if(ck == 1)
		{
			if(map[select_x, select_y].No == 0)
			{
				se_name = "pyon";
				if(getMode == 1)
				{
					se_name = "cat-cry2";
				}
				noneCount = 0;
			}else
			{
				return;
			}
			map[select_x, select_y].No = no + 1;
		}else
		{
			se_name = "button";
			map[select_x, select_y].No = 0;
			return;
		}
		setUndo(select_x, select_y, old_no, map[select_x, select_y].No, helpNo);
		mapDestroy(select_x, select_y);
		map[select_x,select_y].makeSp(panelM);
		// nokori
		initNokoriMapData();
		retNokoriMapData();
		initNokori();
		makeNokori();
	}
	/// <summary>
	/// Uses Camera.main, the root camera tagged MainCamera in Start, to map the pointer to world
	/// space.
	/// </summary>
	private string checkPoint()
	{
		string Ret = string.Empty;
		ckp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		int count = Physics2D.OverlapPointNonAlloc(ckp, hits);
		// Walks hits from last to first, so the result is the name of hits[0], or empty when
		// nothing is under the pointer.
		while (count-- > 0) {
			GameObject obj = hits [count].gameObject;
			deb = " Test 2 HIT " + obj.name + " Layer was: " + LayerMask.LayerToName (obj.layer);
			Ret = obj.name;
		}
		return Ret;
	}
	void OnGUI()
	{
	}
}
