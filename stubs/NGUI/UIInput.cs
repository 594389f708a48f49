// Stand-in for NGUI's UIInput: a text field holding its value and running onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public delegate char OnValidate(string text, int charIndex, char addedChar);

    public int characterLimit;
    public OnValidate onValidate;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue = string.Empty;

    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null)
                value = string.Empty;
            if (mValue == value)
                return;
            mValue = value;
            EventDelegate.Execute(onChange);
        }
    }

    public string text
    {
        get { return value; }
    }
}
