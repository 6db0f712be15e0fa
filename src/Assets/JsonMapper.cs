using UnityEngine;
using System;
using LitJson;


/// <summary>
/// Json mapper.
/// </summary>
public class JsonMapper
{
    /// <summary>
    /// コンストラクタ
	/// 安全に float/double 間でbindできるように、改めて定義しています
	/// UnityシリアライザでFloatが出力され、LitJson標準デシリアライザでDoubleが要求されるため
    /// </summary>
	static JsonMapper ()
	{
		// LitJson has no built-in float handling, so floats are written as doubles. This lets
		// Unity-serialized float fields round-trip.
		LitJson.JsonMapper.RegisterExporter<float> ((obj, writer) => writer.Write(Convert.ToDouble (obj)));
		// JSON numbers with a fraction are read as double, so float fields need this
		// double-to-float importer.
		LitJson.JsonMapper.RegisterImporter<double, float> (input => Convert.ToSingle (input));
		// JSON integers are read as int, so long fields need this widening importer to bind.
		LitJson.JsonMapper.RegisterImporter<int, Int64> (input => Convert.ToInt64 (input));
	}

    /// <summary>
	/// Jsonをデシリアライズ
    /// </summary>
    /// <returns>デシリアライズ結果</returns>
    /// <param name="json">Json文字列</param>
    /// <typeparam name="T">デシリアライズの型</typeparam>
	public static T ToObject<T> (string json)
	{
        return LitJson.JsonMapper.ToObject<T>(json);
    }

    /// <summary>
    /// Jsonを JsonData に読み込む
    /// </summary>
    /// <returns>読込結果</returns>
    /// <param name="json">Json文字列</param>
    public static JsonData ToObject (string json)
    {
        return LitJson.JsonMapper.ToObject(json);
    }

    /// <summary>
    /// objをjsonに変換
    /// </summary>
    /// <returns>変換結果</returns>
    /// <param name="obj">シリアライズ対象</param>
	public static string ToJson (object obj)
	{
        return LitJson.JsonMapper.ToJson(obj);
	}		
}
