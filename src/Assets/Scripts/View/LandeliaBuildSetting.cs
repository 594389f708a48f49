using UnityEngine;

/// <summary>
/// The English build: the words written into a screen's labels are changed for their English text.
/// </summary>
public class LandeliaBuildSetting
{
    public static void ChangeWords(GameObject go)
    {
        foreach (UILabel label in go.GetComponentsInChildren<UILabel>(true))
        {
            if (!string.IsNullOrEmpty(label.text))
            {
                label.text = Localization.Get(label.text);
            }
        }
    }
}
