using System;
using UnityEngine;
using VersionControl;

/// <summary>
/// A progress screen: a bar for the part done and a line of tips.
/// </summary>
public class Progress : BaseView, IProgress
{
    protected UISlider bar;
    protected UILabel tipsLabel;

    public Progress(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        bar = mTrans.Find("Bar").GetComponent<UISlider>();
        tipsLabel = mTrans.Find("Tips").GetComponent<UILabel>();
    }

    /// <summary>
    /// Shows the screen with an empty bar.
    /// </summary>
    public virtual void Show()
    {
        Update(0f);
        Show(true);
    }

    public void SetTips(string tips)
    {
        tipsLabel.text = tips;
    }

    public void Update(float progress)
    {
        bar.value = Mathf.Clamp01(progress);
    }

    public void Close()
    {
        Close(null);
    }

    /// <summary>
    /// Fills the bar, hides the screen, then calls back.
    /// </summary>
    public void Close(Action callBack)
    {
        Update(1f);
        Show(false);
        if (callBack != null)
        {
            callBack();
        }
    }
}
