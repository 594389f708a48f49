/*
 * Starts and stops an alpha tween that flashes a red sprite on an icon, acting only while the
 * object is active.
 */
using UnityEngine;

public class IconFlashRed : MonoBehaviour {

    public UISprite Red;
    public TweenAlpha MyTweenAlpha;
	
	void Awake () 
    {
        if(MyTweenAlpha == null)
        {
            // Added disabled, so no flashing runs until FlashGo is called.
            MyTweenAlpha = gameObject.AddComponent<TweenAlpha>();
            MyTweenAlpha.enabled = false;
        }
	}
	

    /// <summary>
    /// 开启 图标 闪红
    /// </summary>
    public void FlashGo()
    {
        if (NGUITools.GetActive(gameObject))
        {
            MyTweenAlpha.enabled = true;
        }
    }

    /// <summary>
    /// 关闭 图标闪红
    /// </summary>
    public void FlashOff()
    {
        if (NGUITools.GetActive(gameObject))
        {
            MyTweenAlpha.enabled = false;
            // Zero alpha hides the red overlay once the tween stops.
            Red.alpha = 0;
        }
    }
}
