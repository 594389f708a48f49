/*
 * An activation-code form with one input and one button. Clicks pass the button's name to
 * onClickBtn.
 */
using UnityEngine;

/// <summary>
/// 激活码界面控制类
/// </summary>
public class ActivationCodeView :BaseView {

    public UIInput inputLab;//输入框
    public GameObject btn;//激活码
    //点击事件
    public StringDelegate onClickBtn;
    public ActivationCodeView(GameObject go)
        : base(go)
    { }

    protected override void InitStatic(){
        btn = mTrans.Find("Btn/ActivationCodBtn").gameObject;
        inputLab = mTrans.Find("Input_Description").GetComponent<UIInput>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(btn).onClick = OnBtnClicked;
    }

    /// <summary>
    /// Does nothing unless a handler is assigned.
    /// </summary>
    private void OnBtnClicked(GameObject go)
    {
        if (onClickBtn != null)
        {
            onClickBtn(go.name);
        }
    }
}
