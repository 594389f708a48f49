/*
 * Shows a dropped hero card: Setup loads it from the drop's hero config, shows it, fades it in and
 * sets IsAction; MyClick fades it out once and ignores clicks while IsAction is false.
 */
using static DataSource;

using UnityEngine;

public class ShowFightCard : MonoBehaviour
{
    public CardMsLoad CardMsLoad;
    public UIPanel MyPanel;
    public TweenAlpha MyTweenAlpha;
    public bool IsAction=false;

    /// <summary>
    /// 设置掉落
    /// </summary>
    /// <param name="info"></param>
    public void Setup(DropFightCard info)
    {
        CardMsLoad.Setup(info.MyHeroConfig, false, true);
        CardMsLoad.gameObject.SetActive(true);
        MyTweenAlpha.PlayForward();
        IsAction = true;
    }

    public void MyClick()
    {
        if (IsAction==false)
        {
            return;
        }
        IsAction = false;
        MyTweenAlpha.PlayReverse();
    }
}
