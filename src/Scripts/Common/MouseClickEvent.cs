/*
 * Handles NGUI clicks. Every click plays "Ui_button.mp3", including clicks that are then ignored.
 * When needCheckTime is set, further clicks are ignored for setTime seconds; otherwise onClick is
 * called with this GameObject.
 */
using UnityEngine;

public class MouseClickEvent : MonoBehaviour
{
    public delegate void MouseClick(GameObject go);
    public MouseClick onClick;
    private GameObject mGO;
    private bool mPressed;
    private int mTouchID;

    public static MouseClickEvent Get(GameObject go, float setTime = 1f)
    {
        MouseClickEvent script = go.GetComponent<MouseClickEvent>();
        if (script == null) script = go.AddComponent<MouseClickEvent>();
        // Every Get resets setTime, back to 1 second when no value is given.
        script.setTime = setTime;
        return script;
    }

    private bool canClick = true;
    public bool needCheckTime = true;
    public float setTime = 1f;

    void Awake()
    {
        mGO = gameObject;
    }

    void OnClick()
    {
        AudioTool.PlaySound("Ui_button.mp3");
        if (needCheckTime)
        {
            if (!canClick)
                return;
            canClick = false;
            // Invoke refers to SetClickEnale by name, so renaming it means changing this string
            // and the one in CancelInvoke.
            Invoke("SetClickEnale", setTime);
        }
        if (onClick != null)
            onClick(mGO);
    }
    void OnPress(bool pressed)
    {
        if(NGUITools.GetActive(gameObject))
        {
            if (pressed)
            {
                if (!mPressed)
                {
                    mTouchID = UICamera.currentTouchID;
                    mPressed = true;
                }
            }
            else if (mPressed && mTouchID == UICamera.currentTouchID)
            {
                mPressed = false;
            }
        }
    }

    private void SetClickEnale()
    {
        CancelInvoke("SetClickEnale");
        canClick = true;
    }
}
