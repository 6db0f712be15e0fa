/*
 * Builds and runs a completion screen: Start creates a base object at the origin, parents a black
 * background and a complete-animation object to it, and switches sound channel 0 off and 1 on.
 * Update then keeps the animation going, and resume tears everything down, this component
 * included.
 */
using UnityEngine;

// 
// CompleteObject
//

public class CompleteObject : MonoBehaviour
{
    GameObject completeObj = null;
    GameObject newObj00 = null;
    GameObject newObjCOM = null;

    GameObject objNew = null;
    GameObject objLabel = null;

    // Use this for initialization
    void Start()
    {

        string name = "comp_00";
        Vector3 pos = new Vector3(0, 0, 0);  // 背景
        completeObj = StartGame.makeNewBaseObj(pos, name);

        Sys.newAnimeParam newPara = new Sys.newAnimeParam();
        newPara.pat = 1;
        newPara.mvType = 1;

        // BACK
        newObj00 = StartGame.makeNewObj((int)Sys.prefabNum.CommonUI_bg_black, "prefab_black", completeObj.transform, newPara);
        // Scales the background to StartGame.wcx by StartGame.wcy so it covers the play area
        // behind the animation.
        newObj00.gameObject.transform.localScale = new Vector3(StartGame.wcx, StartGame.wcy);
        // A z of 0.030 against the animation's 0.020 keeps the black background layered behind it.
        newObj00.gameObject.transform.localPosition = new Vector3(0, 0, 0.030f); // background

        // コンプリート

        newObjCOM = StartGame.makeNewObj((int)Sys.prefabNum.complete, "prefab_complete", completeObj.transform, newPara);
        newObjCOM.gameObject.transform.localPosition = new Vector3(0, 0, 0.020f);
        newObjCOM.gameObject.transform.localScale = new Vector3(1, 1, 1);

        StartGame.SoundOff(0);
        StartGame.SoundOn(1, false);
    }

    // Update is called once per frame
    void Update()
    {
        // Whenever the complete animation is no longer playing, it is restarted with pattern 0 and
        // type 0, so after the first run it keeps repeating that pattern.
        if (completeObj != null && false == StartGame.isNewAnimeCharAnim(newObjCOM))
        {
            chgAnime(0, 0);
        }
    }

    public void setActive(bool flag)
    {
        if (completeObj != null)
        {
            completeObj.SetActive(flag);
        }
    }

    public void chgAnime(int pat, int loop)
    {
        Sys.newAnimeParam newPara = new Sys.newAnimeParam();
        newPara.pat = pat;
        newPara.mvType = loop;
        StartGame.chgNewAnimeCharAnim(newObjCOM, newPara);
    }

    public void resume()
    {
        // The children are destroyed before their parent, and the component itself last, which
        // leaves none of the screen's objects behind.
        Destroy(newObj00);
        Destroy(newObjCOM);
        Destroy(completeObj);
        Destroy(this);
    }
}
