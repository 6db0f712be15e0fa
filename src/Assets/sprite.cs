/*
 * A per-frame timer: the first Update moves status from 0 through 2, and then totalTime collects
 * deltaTime.
 */
using UnityEngine;

public class sprite : MonoBehaviour {

	public Sys.objData objDt;
	public GameObject obj;
	public float totalTime;
	public int status;

	public OnComplete finishCallback;
	
	public delegate void OnComplete(string s, float t);

	void Start () {
		status = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(status == 0){
			totalTime = 0;
			status = 1;
		}
		if(status == 1){
			status = 2;
		}
		
		if(status == 2){
			totalTime += Time.deltaTime;
			Sys.dLog("obj x="+obj.transform.localPosition.x);
		}
	}
	
	public void finish(OnComplete Callback, string s){
		// The callback fires only once timing has started.
		if(status == 2){
			Callback (s, totalTime);
		}
	}
}
