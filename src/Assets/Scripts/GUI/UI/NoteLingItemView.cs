/*
 * Lists every ZhuLing upgrade level in one label, one line per entry of
 * DataReader.zhuLingUpgradeConfigList in list order. The text is rebuilt each time the panel is
 * shown, and the close button hides the panel again.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// 注灵等级一览：列出每个注灵等级所需灵石和效果，点击主卡时弹出
/// </summary>
public class NoteLingItemView : BaseView
{
    private UILabel listLabel;
    private GameObject closeBtn;

    public NoteLingItemView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        listLabel = mTrans.Find("Label").GetComponent<UILabel>();
        closeBtn = mTrans.Find("Button_close").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        Show(false);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        // The text is only rebuilt when showing. If the config list is null, the label keeps
        // whatever text it had before.
        if (isShow && DataReader.zhuLingUpgradeConfigList != null)
        {
            var sb = new StringBuilder();
            foreach (var config in DataReader.zhuLingUpgradeConfigList)
            {
                // An entry with _id 2, Type 1 and Count 5 gives "2级：1级灵石x5" followed by its Desc.
                sb.AppendLine(string.Format(Localization.Get("{0}级：{1}级灵石x{2} {3}"), config._id, config.Type, config.Count, config.Desc));
            }
            listLabel.text = sb.ToString();
        }
    }
}
