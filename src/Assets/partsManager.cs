using UnityEngine;
using System.Collections.Generic;

//何でもGOリストにできる
public class partsManager<Type> {

	/// <summary>
	/// Null until init() is called; every other method needs it.
	/// </summary>
	public Dictionary<string, Type> list = null;
	
	//コンストラクタ
	public partsManager(){}

	public void init()
	{
		list = new Dictionary<string, Type>();
	}

	/// <param name="name">名前</param>
	/// <param name="oj">指定</param>
	/// <returns>加算成功：真　既に有る：偽</returns>
	public bool add(string name, Type oj)
	{
		// An existing key is never overwritten.
		if(isKey(name) == false){
			list[name] = oj;
			return true;
		}
		return false;
	}

	public bool isKey(string name)
	{
		return list.ContainsKey (name);
	}

	/// <summary>
	/// リストの指定したキーの物を取得
	/// </summary>
	/// <param name="name">キー名</param>
	/// <returns>指定したオブジェ</returns>
	public Type get(string name){
		if(isKey (name) == true){
			return list[name];
		}
		// A missing key returns the type default instead of throwing.
		return default(Type);
	}

	/// <summary>
	/// リストを取得
	/// </summary>
	/// <returns>リスト</returns>
	public Dictionary<string, Type> getList(){
		return list;
	}

	/// <summary>
	/// リストの物を削除
	/// </summary>
	/// <param name="name">キー名</param>
	public bool remove(string name){
		if(isKey (name) == true){
			list[name] = default(Type);
			list.Remove(name);
			return true;
		}
		return false;
	}

}
