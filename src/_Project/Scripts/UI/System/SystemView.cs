/*
 * Builds the system panel, creating the settings sub-view from its Setting child and forwarding
 * close clicks by GameObject name to onClickBtn.
 */
using UnityEngine;
using Zaldara;


public class SystemView : BasePanel
{
    private GameObject closeBtn;

    public StringDelegate onClickBtn;

    public SystemSettingView settingView;
    
    public SystemView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        
        GameObject settingGo = mTrans.Find("Setting").gameObject;
        settingView = new SystemSettingView(settingGo);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source)
    {
        // Without a listener, the click is ignored.
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
}
