/* UIRootScale.cs
 * NGUIのrootサイズ変更
 */

using UnityEngine;

[ExecuteInEditMode]
public class UIRootScale : MonoBehaviour {
        
    private UIRoot uiRoot_;
    
    public int manualWidth = 800;
    public int manualHeight = 1280;

    /// <summary>
    /// Factor from NGUI virtual height to real pixels. A 1920-pixel-high screen with manualHeight
    /// 1280 gives 1.5, and the factor is 1 until Awake finds the UIRoot.
    /// </summary>
    public float ratio {
        get {
            if (!uiRoot_)
                return 1.0f;
            else {
                return (float)Screen.height / (float)uiRoot_.manualHeight;
            }
        }
    }

    void Awake() {
        // Keeps the screen's aspect. With 800 wide on a 1080x1920 screen, the height is 800 * 1920
        // / 1080 = 1422.
        manualHeight = (int)((float)manualWidth * ((float)Screen.height / (float)Screen.width));
        uiRoot_ = GetComponent<UIRoot>();
    }

    void Update() {
        if (!uiRoot_ || manualWidth <= 0 || manualHeight <= 0)
            return;

        // dis compares the screen aspect with manualWidth x manualHeight. A taller screen gets a
        // proportionally larger height, so manualWidth still fits across.
        int height = manualHeight;

        //画面全体の使用率計算
        float dis = (float)(Screen.height * manualWidth) / (float)(Screen.width * manualHeight);

        //高さベースの使用率１以上なら従える
        if (dis > 1.0f)
            height = (int)((float)height * dis);

        //高さに合わせてリサイズ
        if (uiRoot_.scalingStyle != UIRoot.Scaling.FixedSize)
            uiRoot_.scalingStyle = UIRoot.Scaling.FixedSize;

        if (uiRoot_.manualHeight != height)
            uiRoot_.manualHeight = height;
        // Opening the min and max limits lets FixedSize use the computed height without clamping.
        if (uiRoot_.minimumHeight > 1)
            uiRoot_.minimumHeight = 1;
        if (uiRoot_.maximumHeight < int.MaxValue)
            uiRoot_.maximumHeight = int.MaxValue;
    }
}
