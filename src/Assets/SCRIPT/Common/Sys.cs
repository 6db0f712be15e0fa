/*
 * Shared helpers and data types for the game: tick-counted timers and tweens that advance one step
 * each time their move or proc method is called, plain data holders for items, sprites, story text
 * and save state, and enums used across screens. tweenProc picks its per-tick method by name
 * through reflection, so start must fill the step values and set flag before proc does anything.
 * save copies static fields of StartGame into a saveData, turns it into JSON with LitJson,
 * encrypts it with Rijndael under sKy and sIV, and writes it to saveFileName under the persistent
 * data path. load reverses that chain, or sets first-run defaults when the file is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using System.Security.Cryptography;
using LitJson;

public static class Sys{
    /// <summary>
    /// Tick counter: set arms it with a limit, then move is called once per tick until it reports
    /// the end.
    /// </summary>
    public class timerData{
	    public int time;
	    public int limit;
        public gameStatus status;

	    public timerData(){
	    }

	    public void init()
	    {
            time = 0;
            limit = 0;
            status = gameStatus.NON;
		}

	    public void set(int m)
        {
            time = 0;
            limit = m;
            status = gameStatus.MOVE;
	    }

	    // 動作中
	    // return  終了:true
        public bool move()
        {
            if (status == gameStatus.MOVE)
            {
                if (time >= limit)
                {
				    init();
                    return true;
			    }
                time++;
		    }
            return false;
	    }

    }

    public class objData
    {
        public int itemCode; //アイテムコード
        public string itemName;
        public int itemPrice;
        public string atlas; //imgがあるアトラス名
        public string img; //使用する画像名
        public int x; //表示される画面の配置座標
        public int y; //表示される画面の配置座標
    }

    public class patData {
        public int no;			// パターン番号
        public int time;		// 表示時間
    }

    public class spriteData{
        public objData data;
	    public GameObject obj; // スプライトオブジェクト
	    public sprite spr;     // 画像データ
    }

    // ストーリー用データ
    public class storyData {
        public string title;            // タイトル
        public string mojis;            // 取得文字
        public string[] mess;           // セリフ
    }

    // ネットでの転送用
    public class svData{
        public string sv;               // jsonデータ
    }
    public class saveData {
        public int clears;
        public int plays;
        public int helps;

        public int getMode;          // 取得モードを5文字表示するかどうか
        public int getModeMax;          // 上限
        public int inMode;
        public int soundMode;
        public int seMode;
        public int helpMode;
        public int winPoint;
        public string date;
        public string mapData;
    }
    public class saveMapData {
        public int no;
        public bool initFlag;
        public int[] helpNo;
    }
    //画面タッチ用データ
    public class touchData{
	    public Vector3 v;
	    public touchType status;		// 長押し用

	    public touchData(){
            v = Vector3.zero;
            status = touchType.NON;
	    }
    }
    public class tweenData{
	    public int time;        //移動時間
	    public float endx, endy;        //終了値

        public tweenData()
	    {
	    }
	  };

    public class newAnimeParam
    {
        //開始位置
        public int pat;     // パターン番号
        public int mvType;
    }
  // TemporaryTween　class-----------------------------------
  public class tweenProc{
	    public bool flag;	//動作中
	    public Transform trn;	//使用するTransform

        public string mode = "";
        public int time;        //移動時間
	    public float endx, endy;    //終了値
	    public float add_x, add_y;  //1回あたりの加算値

	    public tweenData[] td;
	    public int no;      //移動中

	    public string type = "loop";        //indexが多いとき「loop」 index--
	    //方式（"loop" or ""）
	    // "loop"	  :終了値に到達したら繰り返す
	    // ""           :終了値に到達したら止まる
        public tweenProc(){
        }

	    //-----
	    public void init(Transform tr, string md, tweenData [] tw, string ty)
        {
            time = 0;
            endx = 0.0f;
            endy = 0.0f;
            add_x = 0.0f;
            add_y = 0.0f;
            flag = false;
            trn = tr;
            mode = md;
            td = tw;
            type = ty;

            no = 0;
        }

	    /// <summary>
	    /// Clears the step state and stores a target, but leaves flag false, so proc does nothing
	    /// yet; start then overwrites endx and endy from td.
	    /// </summary>
	    public void setEnd(float x, float y) {
            time = 0;
            endx = 0.0f;
            endy = 0.0f;
            add_x = 0.0f;
            add_y = 0.0f;
            flag = false;
            endx = x;
            endy = y;
        }
	    public void setTime(int t){
            time = t;
	    }

	    //メイン
	    public void proc()
        {
		    if(!flag)return;

            // Looks up a public parameterless method whose name equals mode and calls it, so mode
            // must spell one of move, scale or anim exactly.
            var method = this.GetType().GetMethod(mode, System.Type.EmptyTypes);
            method.Invoke(this, null);
	    }

	    //リスタート
	    public void start(){

            no = 0;

            // For mode "move" this calls moveCalc, which loads td[0] and derives the per-tick
            // increments before flag lets proc run.
            var method = this.GetType().GetMethod(mode + "Calc", System.Type.EmptyTypes);
            method.Invoke(this, null);


            flag = true;//動作中
	    }

	    //--移動
	    public void moveCalc(){
		    //移動計算
            time = td[no].time;
            endx = td[no].endx;
            endy = td[no].endy;

            Vector3 trpos = trn.localPosition;

            // The per-tick increment is the remaining distance divided by the step's tick count.
            // From x 0 to endx 100 over time 20, add_x is 5.
            float diff = endx - trpos.x;
            add_x = diff / time;
            diff = endy - trpos.y;
            add_y = diff / time;
	    }

	    public void move(){
            // Each tick adds the increments and counts time down. The tick that finds time at 0
            // does not move; it only moves on to the next target.
            if (time > 0)
            {
			    //移動
                Vector3 trpos = trn.localPosition;
			    trpos.x += add_x;
			    trpos.y += add_y;
                trn.localPosition = trpos;

                time--; //時間更新
		    }
            else
            {
			    //移動完了

                no++;       //次のGOALへ
                // Past the last target, "loop" starts again at td[0], with increments measured
                // from where the Transform now is; any other type clears flag, so proc stops.
                if (td.Length <= no) { //最後のGOALまで来たとき
                    if (type == "loop")
                    {
                        no = 0;
                        moveCalc();
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                { //次の移動値計算
				    moveCalc();
			    }
		    }
	    }

	    //--拡縮
	    public void scaleCalc(){
		    //移動計算
            time = td[no].time;
            endx = td[no].endx;
            endy = td[no].endy;

            // Same derivation as moveCalc, but it works on localScale x and y instead of position.
            Vector3 trpos = trn.localScale;

            float diff = endx - trpos.x;
            add_x = diff / time;
            diff = endy - trpos.y;
            add_y = diff / time;
	    }

	    public void scale(){
		    if(time > 0){
			    //移動
                Vector3 trpos = trn.localScale;
			    trpos.x += add_x;
			    trpos.y += add_y;
                trn.localScale = trpos;

                time--; //時間更新
		    }else{
			    //移動完了

                no++;       //次のGOALへ
                if (td.Length <= no){ //最後のGOALまで来たとき
                    if (type == "loop")
                    {
				        no = 0;
				        scaleCalc();
                    }
                    else
                    {
				        flag = false;
			        }
                }else{ //次の移動値計算
                    scaleCalc();
		        }
		    }
	    }

	    //--パターン
	    public void animCalc(){
		    //移動計算
            time = td[no].time;
            endx = td[no].endx;
	    }

	    public void anim(){
            if (time > 0)
            {
			    //移動
                time--; //時間更新
    		}else{
			    //移動完了

                no++;       //次のGOALへ
                if (td.Length <= no){     //最後のGOALまで来たとき
                    if (type == "loop")
                    {
				        no = 0;
				        animCalc();
                    }
                    else
                    {
				        flag = false;
			        }
                }else{    //次の移動値計算
                    animCalc();
			    }
		    }
	    }
    }
// --------------------------------------------------------

public enum twMode{
	    STOP,
	    LOOP,
};

/// <summary>
/// Single-value tween: set gives it a start, an end and a tick count, then move adds add to pos
/// once per tick.
/// </summary>
public class twData{
	    public twMode mode;
	    public int time;     // 移動時間
	    public int timebk;
	    public float pos;		// 現在値
	    public float end;		// 終了地点
	    public float add;		// 1回あたりの加算値

        public twData() {
		    mode = twMode.STOP;
		    time = 0;
		    timebk = 0;
		    pos = 0;
		    end = 0;
		    add = 0;
	    }

        public float Pos {
        	get {
        		return pos;
        	}
        }

		public void set(twMode md, float st, float ed, int tm) {
		    mode = md;
		    pos = st;
		    end = ed;
		    time = tm;
		    timebk = tm;

            // With start 0, end 10 and tm 5, add is 2 per tick.
            float diff = end - pos;
		    add = diff / time;
		}

	    // ループ可能
        public bool move()
        {
            // Returns true while ticks remain. In LOOP mode, when time reaches 0 it is reloaded
            // from timebk and add is negated, so pos swings between start and end and move keeps
            // returning true.
            if (time > 0)
            {
                pos += add;
                time--;

                if (time == 0 && mode == twMode.LOOP)
                {
                    time = timebk;
                    add *= -1;
                }

                return true;
            }

            return false;
        }
}

public enum animeType
{
	    MOVE,           // 移動
        WAIT            // 止まる
};

// パターンアニメ用
public class patAnime{
	    public List<patData> data;		// アニメデータ
        public int pos;			        // アニメ位置
        public int time;		        // アニメ時間
        public twMode mode = twMode.LOOP;		// ループ機能
        public bool status = true;

	    public patAnime() {
	    }

	    public void init(List<patData> dt, twMode tm) {
		    data = dt;
            mode = tm;
            pos = 0;
            time = 0;
            status = true;
		}

	    /// <summary>
	    /// data must be non-empty; pos never goes past the last index, because move only increments
	    /// it when pos + 1 &lt;= Count - 1.
	    /// </summary>
	    public int getPat() {
		    dLog("get_no pos=" + pos);
            return data[pos].no;
	    }

	    public bool getStatus() {
            return status;
        }

	    public void move() {
	        if (!status) return;

	        // time is reset to 0 and then incremented in the same call. With times 2 and 1 in LOOP
	        // mode, getPat after each move returns 0, 0, 1, 0, 0, 1.
	        if (time >= data[pos].time) {
                if (pos + 1 > data.Count - 1) {
	                // ループするか
				    switch (mode) {

				    case twMode.LOOP:
					    pos = 0;
                        time = 0;
					    break;

				    // STOP leaves pos on the last entry, so getPat keeps returning that pattern
				    // while status is false and later moves return at once.
				    case twMode.STOP:
					    status = false;
					    break;
				    }
			    } else {
				    pos++;
                    time = 0;
			    }
		    }
            time++;
	    }
};
    // HTTPで使用
    public enum httpType{
        STOP,
        INIT,
        CONNECT,
        END,
        DELETE,
        ERROR
    };

    public enum gameStatus
    {
        NON,
		INIT,       //イニット
		MOVE,       //滑り
		STOP,       //止める
		WAIT,       //ブロック消え待ち
		FADEOUT,    //ブロックフェードアウト
		FADEIN,     //ブロックフェードイン
		TITLE,      //タイトル
        START,      //状況説明
        START2,     //状況説明２
        CLEAR,      //クリア
        CLEAR2,     //クリア２
        MAKE,       //作成中
        CONFIG,
        FADEOUT2,   //画像フェードアウト
        FADEOUT3,   //画像フェードアウト
        HELP,       //ヘルプ表示
        WINDOW,     //ウィンドウ表示
        RESTART,    //やり直し
        ANIMEIN     //アニメ待機中
	};
	// キャラステータス
	public enum objStatus { NON, INIT, MOVE, DELETE, ERROR };

	// プレハブ番号
	public enum prefabNum {
        chr_0, chr_1, chr_2, chr_3, chr_4, chr_5, chr_6, chr_7, chr_8, chr_9,
        nchr_0, nchr_1, nchr_2, nchr_3, nchr_4, nchr_5, nchr_6, nchr_7, nchr_8, nchr_9,
		cursor, complete, CommonUI_popup0_base, CommonUI_bg_black
	};

	// タッチ状態
	public enum touchType{ NON, DOWN, UP, ON };
    // 暗号化
    private static string EncryptRJ256(string prm_key, string prm_iv, string prm_text_to_encrypt)
    {
        // Rijndael in CBC mode with a 256-bit key and a 256-bit block, and zero padding. The key
        // and IV are the UTF-8 bytes of the given strings, and the result is the ciphertext in
        // Base64.
        RijndaelManaged RijndaelCipher = new RijndaelManaged();

        RijndaelCipher.Padding = PaddingMode.Zeros;
        RijndaelCipher.Mode = CipherMode.CBC;
        RijndaelCipher.KeySize = 256;
        RijndaelCipher.BlockSize = 256;

        byte[] EncryptedData, SourceArray;

        Byte[] KeyArray = new byte[0];
        Byte[] IVArray = new byte[0];
        KeyArray = System.Text.Encoding.UTF8.GetBytes(prm_key);
        IVArray = System.Text.Encoding.UTF8.GetBytes(prm_iv);

        ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(KeyArray, IVArray);
        MemoryStream memoryStream = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(memoryStream, Encryptor, CryptoStreamMode.Write);

        SourceArray = System.Text.Encoding.UTF8.GetBytes(prm_text_to_encrypt);
        cryptoStream.Write(SourceArray, 0, SourceArray.Length);
        cryptoStream.FlushFinalBlock();

        EncryptedData = memoryStream.ToArray();

        return Convert.ToBase64String(EncryptedData);
    }

    /// <summary>
    /// 文字列の復号化です。鍵生成用のキー・初期化ベクトル・暗号化された文字列の3つが必要です。
    /// </summary>
    /// <param name="prm_key">鍵生成用のキー</param>
    /// <param name="prm_iv">初期化ベクトル</param>
    /// <param name="prm_text_to_decrypt">文字列</param>
    /// <returns>復号化された文字列</returns>
    private static string DecryptRJ256(string prm_key, string prm_iv, string prm_text_to_decrypt)
    {
        // Must use the same cipher settings as EncryptRJ256, or the decrypted bytes will not
        // match.
        RijndaelManaged RijndaelCipher = new RijndaelManaged();

        RijndaelCipher.Padding = PaddingMode.Zeros;
        RijndaelCipher.Mode = CipherMode.CBC;

        RijndaelCipher.KeySize = 256;
        RijndaelCipher.BlockSize = 256;

        Byte[] KeyArray = new byte[0];
        Byte[] IVArray = new byte[0];

        KeyArray = System.Text.Encoding.UTF8.GetBytes(prm_key);
        IVArray = System.Text.Encoding.UTF8.GetBytes(prm_iv);

        ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(KeyArray, IVArray);

        byte[] EncryptedData = Convert.FromBase64String(prm_text_to_decrypt);
        // decryptedDataの値が足りない可能性を修正
        byte[] decryptedData = new byte[EncryptedData.Length];
        MemoryStream memoryStream = new MemoryStream(EncryptedData);
        CryptoStream cryptoStream = new CryptoStream(memoryStream, Decryptor, CryptoStreamMode.Read);

        cryptoStream.Read(decryptedData, 0, decryptedData.Length);

        string decryptedString = System.Text.Encoding.UTF8.GetString(decryptedData);
        // Zero padding leaves trailing NUL characters after decoding. TrimEnd removes them,
        // together with any unfilled tail of the buffer, so a plaintext that ends in NUL loses
        // those characters too.
        decryptedString = decryptedString.TrimEnd('\0');

        return decryptedString;
    }

	/// <summary>
	/// Assetsに直接入ってるファイルの場合は, Resources.Loadでデータが読み込まれる
	/// </summary>
	/// <param name="_fileName"></param>
	public static string ReadTextData( string _fileName){

		// Loads a TextAsset from Resources by path, then removes every space and newline
		// character. That suits compact JSON, but it also strips spaces inside string values.
		string _str ;

		{
			TextAsset AsstTextFile = Resources.Load( _fileName ) as TextAsset;
			_str = AsstTextFile.text;

		}

		_str = _str.Replace(" ", string.Empty);
		_str = _str.Replace("\n", string.Empty);

		return _str;
	}

	/// <summary>
	/// タッチの取得
	/// </summary>
	/// <returns>The proc.</returns>
    public static touchData touchProc(touchData dt)
    {
		int _i= 0;

        // Status is reset on each call, so it stays NON when there is no touch or the phase is
        // Canceled, while v keeps its last position. Only the first touch (index 0) is read.
        dt.status = touchType.NON;

        if (Input.touchCount > 0)
        {
			Touch _t = Input.touches[ _i ];

            //タッチ中
			if( 
				_t.phase == TouchPhase.Moved ||
				_t.phase == TouchPhase.Stationary 
			){
                dt.status = touchType.ON;
				dt.v = Input.touches[ _i ].position;
            }

            //タッチ開始
			if( _t.phase == TouchPhase.Began ){
                dt.status = touchType.DOWN;
                dt.v = Input.touches[_i].position;
            }

            //タッチ終了
			if( _t.phase == TouchPhase.Ended ){
                dt.status = touchType.UP;
                dt.v = Input.touches[_i].position;
            }
        }

        return dt;
    }

    public static string color2string( Color c ){
		// Six lowercase hex digits for RGB, with alpha ignored. For r 1, g 0.5, b 0 the result is
		// ff7f00, because 0.5 * 255 = 127.5 truncates to 127.
		string str = string.Format("{0:x2}{1:x2}{2:x2}",
									(int)(c.r * 255),
									(int)(c.g * 255),
									(int)(c.b * 255) );
		return str;
	}

	public static void dLog(string str){
	}

	public static void save(){
		try{
            DateTime dt = DateTime.Now;

            saveData d = new saveData();

            d.clears = StartGame.clears;
            d.plays = StartGame.plays;
            d.helps = StartGame.helps;
            d.getMode = StartGame.getMode;
            d.getModeMax = StartGame.getModeMax;
            d.inMode = StartGame.inMode;
            d.soundMode = StartGame.soundMode;
            d.seMode = StartGame.seMode;
            d.helpMode = StartGame.helpMode;
            d.winPoint = StartGame.winPoint;
            // load does not read date back into StartGame.
            d.date = dt.ToString();
            d.mapData = StartGame.mapJsonData;

            string s = JsonMapper.ToJson(d);
			dLog ("save:" + s);

			// 暗号化
			string secret = EncryptRJ256 (sKy, sIV, s);

            String sPath = Application.persistentDataPath + "/" + saveFileName;
            // FileMode.Create replaces any earlier save file.
            FileStream fs = new FileStream(sPath, FileMode.Create, FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(fs);
            // BinaryWriter.Write(string) writes a length prefix before the text, which is why load
            // reads it back with BinaryReader.ReadString.
            bw.Write(secret);
            bw.Close();

		}catch( System.Exception e){
			dLog("save error!");
		}
	}

	public static void load(){

		try{
			
            string sPath = Application.persistentDataPath + "/" + saveFileName;

			dLog( "load path:" + sPath );

			if( System.IO.File.Exists( sPath ) == true ){
				
				dLog( "load:path ok" );

				FileStream fs = new FileStream( sPath, FileMode.Open, FileAccess.Read );
	            BinaryReader br = new BinaryReader(fs);


	            if( br != null ){
		
					dLog( "load:reader ok" );

					string s = br.ReadString();
					br.Close();

					dLog( "load:" + s );

					// 暗号解読して
					string secret = DecryptRJ256(sKy,sIV,s);

					// 読込
                    dLog("load:reader ok:" + 250 + " " + secret);

                    // The decrypted text is the JSON written by save, so the keys and value types
                    // read below must match the saveData fields.
                    JsonData jd = JsonMapper.ToObject(secret);

                    dLog("load:reader ok:" + depth_complete);

                    // The explicit casts expect clears through winPoint stored as JSON ints and
                    // mapData as a string, as save writes them.
                    StartGame.clears = (int)jd["clears"];
                    StartGame.plays = (int)jd["plays"];
                    StartGame.helps = (int)jd["helps"];
                    StartGame.getMode = (int)jd["getMode"];
                    StartGame.getModeMax = (int)jd["getModeMax"];
                    StartGame.inMode = (int)jd["inMode"];
                    StartGame.soundMode = (int)jd["soundMode"];
                    StartGame.seMode = (int)jd["seMode"];
                    StartGame.helpMode = (int)jd["helpMode"];
                    StartGame.winPoint = (int)jd["winPoint"];
                    StartGame.mapJsonData = (string)jd["mapData"];

                    dLog ("load:reader ok:" + 900 );

	            }

			}else{

                // No save file yet: first-run defaults for every field that save stores.
                StartGame.clears = 0;
                StartGame.plays = 0;
                StartGame.helps = 10;
                StartGame.getMode = 1;
                StartGame.getModeMax = 2;
                StartGame.inMode = 1;
                StartGame.soundMode = 25;
                StartGame.seMode = 25;
                StartGame.helpMode = 1;
                StartGame.winPoint = 0;
                StartGame.mapJsonData = "";
      		}
			

		}catch( System.Exception e){
			dLog("load error!");
		}
	}
	/// <summary>
	/// 定数
	/// </summary>
	public	const bool DEBUG_MODE = false;

	public	const string jsonPath = "json/";
	public	const string atlasPath = "atlas/";
	public	const string fontPath = "Font/";
	public	const string saveFileName = "save.txt";
	public	const string storyJsonName = "moji0";			// 物語文言用json

	// game
	public const string str_gameClear = "クリア！";
	public const string str_gameOut =  "アウト！";
    public const string str_gameOneMore = "もう一度！";
    public const string str_gameNext = "次へ";

	/// <summary>
	/// Key and IV for the save file cipher. Changing either makes files written under the old
	/// values decrypt to unreadable text.
	/// </summary>
	public	static string sKy = "REPLACE_WITH_32_BYTE_SAVE_KEY_00";
	public	static string sIV = "REPLACE_WITH_32_BYTE_SAVE_IV_000";


	public const float BACKGROUND_COLOR_R = 0;
	public const float BACKGROUND_COLOR_G = 0;
	public const float BACKGROUND_COLOR_B = 0;

	// 画像の表示順
    public const int depth_window_bg = 510;
    public const int depth_window_title = 511;
    public const int depth_window_mess = 512;
    public const int depth_window_btn = 513;
    public const int depth_window_btn2 = 514;

	public	const int depth_title     = 401;      //タイトル画面
	public	const int depth_title_btn  = 400;   //タイトル画面ボタン

	public	const int depth_complete = 300;
    public const int depth_no = 220;
    public const int depth_help_no = 210;

    public	const int depth_bg_bg = 190;		//背景透明タップ用
	public	const int depth_bg_top = 195;   // フレーム
	public	const int depth_bg_top_number = 198;	// 数字

	public	const int depth_bg = 200;		//背景

	public		const int depth_percent = 500;      // 割合表進

	public	const int depth_menu_str = 491;
    public const int depth_menu = 490;   // フレーム

    public	const int depth_skin = 100;	//スキン

	public const int depth_scroll_view = -10;

	//-------------------

	public const int init_chara_max = 2;	  // 最初のキャラ数
	public const int chara_max =  5;  		  // 最大キャラ数

    public const string moji_font = "por";

}
