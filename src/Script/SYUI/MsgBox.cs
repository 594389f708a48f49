/*
 * Singleton message box whose title, content and button labels are filled in by one of two Show
 * overloads. Show stores a BoolDelegate and turns off UITool.camera3D while the box is open. Any
 * of the three buttons hides the box, turns the camera back on and calls the delegate with true
 * only for Btn_Confirm. The two-button overload shows cancel and puts confirm at x = -120; the
 * one-button overload hides cancel and centres confirm at x = 0.
 */
using UnityEngine;

public class MsgBox : BasePanel
{
    static MsgBox instance;
    private BoolDelegate callBack;

    GameObject cancelBtn;
    GameObject confirmBtn;
    UILabel cancel;
    UILabel confirm;
    UILabel content;
    UILabel title;
    Vector3 confirmPos;


    bool closeNeedCallBack = true;


    MsgBox(GameObject go) : base(go)
    {
        mainPanel.depth = UIManager.Instance.GetLayerTopDepth(UIManager.Layer.MessageBox);
    }

    public static MsgBox Instance
    {
        get
        {
            if (instance == null)
                instance = new MsgBox(UITool.FindUIGameObject("MsgBox", UITool.PanelType.Center));
            if (instance.cachedGO == null)
                instance = new MsgBox(UITool.FindUIGameObject("MsgBox", UITool.PanelType.Center));
            return instance;
        }
    }

    protected override void InitStatic()
    {
        cancelBtn = mTrans.Find("Btn_Cancel").gameObject;
        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        // The original position is kept so that Show changes only its x and leaves y and z as laid
        // out.
        confirmPos = confirmBtn.transform.localPosition;
        cancel = mTrans.Find("Btn_Cancel/Label").GetComponent<UILabel>();
        confirm = mTrans.Find("Btn_Confirm/Label").GetComponent<UILabel>();
        content = mTrans.Find("Content").GetComponent<UILabel>();
        title = mTrans.Find("Title").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(cancelBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(mTrans.Find("Btn_Close").gameObject).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        Show(false);
        UITool.camera3D.enabled = true;
        // When _closeNeedCallBack was false, the close button dismisses the box without a
        // callback, while the cancel button still reports false.
        if (source.name == "Btn_Close" && !closeNeedCallBack)
            return;
        if (callBack != null)
            callBack(source.name == "Btn_Confirm");
    }

    public void Show(BoolDelegate callBack, string title, string content, string yes, string no, bool _closeNeedCallBack = true)
    {
        Show(true);
        UITool.camera3D.enabled = false;
        this.callBack = callBack;
        this.title.text = title;
        this.content.text = content;
        confirm.text = yes;
        cancel.text = no;
        confirmPos.x = -120f;
        closeNeedCallBack = _closeNeedCallBack;
        NGUITools.SetActive(cancelBtn, true);
        confirmBtn.transform.localPosition = confirmPos;
    }

    public void Show(BoolDelegate callBack, string title, string content, string yes)
    {
        Show(true);
        UITool.camera3D.enabled = false;
        this.callBack = callBack;
        this.title.text = title;
        this.content.text = content;
        confirm.text = yes;
        // closeNeedCallBack is not set here, so the close button keeps whatever behaviour the last
        // two-button Show chose.
        NGUITools.SetActive(cancelBtn, false);
        confirmPos.x = 0;
        confirmBtn.transform.localPosition = confirmPos;
    }
}
