// Stand-in for NGUI's UIInput: a text field holding its value, writing it into its label (its default text, the
// label's text at start, when the value is empty) and running onChange when it changes. NGUI's `label` is set in
// the inspector; on the blank placeholders of the missing art it is the UILabel of the input's child "Label", the
// child the game's views read (`Input_Name/Label`, `Sprite_Bg/Input/Label`).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public delegate char OnValidate(string text, int charIndex, char addedChar);

    public UILabel label;
    public int characterLimit;
    public OnValidate onValidate;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue = string.Empty;
    string mDefaultText = string.Empty;
    bool mDoInit = true;

    public string defaultText
    {
        get
        {
            Init();
            return mDefaultText;
        }
        set
        {
            Init();
            mDefaultText = value ?? string.Empty;
            UpdateLabel();
        }
    }

    public string value
    {
        get
        {
            Init();
            return mValue;
        }
        set
        {
            Init();
            if (value == null)
                value = string.Empty;
            if (mValue == value)
                return;
            mValue = value;
            UpdateLabel();
            EventDelegate.Execute(onChange);
        }
    }

    public string text
    {
        get { return value; }
    }

    void Start()
    {
        Init();
    }

    void Init()
    {
        if (!mDoInit)
            return;
        mDoInit = false;
        if (label == null)
        {
            Transform child = transform.Find("Label");
            label = child == null ? null : child.GetComponent<UILabel>();
        }
        if (label != null)
            mDefaultText = label.text;
    }

    void UpdateLabel()
    {
        if (label != null)
            label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
    }
}
