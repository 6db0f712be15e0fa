// UNDO の１手分
public class undoObject {

	bool flag;
	int x;
	int y;
	int moto;
	int no;
	public int[] motos = new int[9];

	//プロパティ
	public bool Flag{
		get{return flag;}
		set{flag = value;}
	}
	public int X{
		get{return x;}
		set{x = value;}
	}
	public int Y{
		get{return y;}
		set{y = value;}
	}
	public int Moto{
		get{return moto;}
		set{moto = value;}
	}
	public int No{
		get{return no;}
		set{no = value;}
	}

	//メソッド
	public void init(){
		// Returns the entry to its unset state: flag false, every number zero and all nine motos
		// cleared.
		flag = false;
		x = 0;
		y = 0;
		moto = 0;
		no = 0;
		for(int i=0;i < 9;i++){
			motos[i] = 0;
		}
	}
}
