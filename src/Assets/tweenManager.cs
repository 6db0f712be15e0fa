/*
 * Owns one Sys.tweenProc built by set and advances it every frame; set must run before the first
 * Update.
 */
using UnityEngine;

// ボタンの拡縮などの Sys.tweenProc を毎フレーム動かす
public class tweenManager : MonoBehaviour
{
	public Sys.tweenProc tw;

	public void set(Transform tr, string mode, Sys.tweenData[] td, string type)
	{
		tw = new Sys.tweenProc();
		tw.init(tr, mode, td, type);
	}

	void Update ()
	{
		tw.proc();
	}

	// 動作中：真
	public bool isMoving()
	{
		return tw.flag;
	}
}
