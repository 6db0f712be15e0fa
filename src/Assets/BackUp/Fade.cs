/*
 * Draws a full-screen one-colour texture whose alpha is stepped by a set amount on each OnGUI
 * call, fading the screen in or out.
 */
using UnityEngine;

//
//    FadeIn, Out
//
public class Fade : MonoBehaviour
{
    private Texture2D tx;
    private float alpha;
    private float add;
    private float addBack;
    private bool moveFlag;

    // Use this for initialization
    void Start()
    {
        fadeAdd(0.0f);
        changeTexture(Color.white);
    }

    void OnGUI()
    {
        // The alpha advances on every OnGUI call whatever moveFlag says, so the fade speed is set
        // per call rather than per second.
        alpha += add;
        // On reaching either end the alpha is clamped to 0 or 1 and moveFlag is cleared, which is
        // how getMoveFlag reports that the fade has ended.
        if (alpha > 1)
        {
            alpha = 1;
            moveFlag = false;
        }
        if (alpha < 0)
        {
            alpha = 0;
            moveFlag = false;
        }

        GUI.color = new Color(255, 255, 255, alpha);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tx);
    }
    public bool getMoveFlag()
    {
        return moveFlag; // true:動き中
    }
    public void fadeStart()
    {
        moveFlag = true; //　動き開始
    }
    public void fadeAlpha(float a)
    {
        alpha = a;
    }
    public void fadeAdd(float _add)
    {
        addBack = _add;  // Back  
        add = _add;    // アルファ値に足す値（‐:暗く、＋:明るく）　．
    }
    public void changeTexture(Color col)
    {
        // The previous texture is destroyed before a new 1x1 one replaces it, so repeated colour
        // changes do not leave old textures behind.
        Destroy(tx); // 前のテクスチャを破棄
        tx = new Texture2D(1, 1, TextureFormat.ARGB32, false); // Create new texture
        tx.SetPixel(0, 0, col); // Fill it with the new Color
        tx.Apply();  // Apply all SetPixel calls
    }

}
