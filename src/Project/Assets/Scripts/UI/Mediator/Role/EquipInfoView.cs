/*
 * Shows one equipment config in the info pane. SetVO stores the config and redraws at once, and
 * Update can be called again to redraw the same config, for example after the owned count changes.
 * InitStatic reads all six child widgets without null checks, so each of them must exist in the
 * prefab.
 */
using UnityEngine;

/// <summary>
/// 装备信息：图标、名称、拥有数量、战斗力和属性描述
/// </summary>
public class EquipInfoView : BaseView
{
    private EquipmentConfig vo;

    private UISprite iconSprite;
    private UISprite iconBg;
    private UILabel nameLabel;
    private UILabel countLabel;
    private UILabel forceLabel;
    private UILabel descLabel;

    public EquipInfoView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        iconBg = mTrans.Find("IconBg").GetComponent<UISprite>();
        nameLabel = mTrans.Find("Name").GetComponent<UILabel>();
        countLabel = mTrans.Find("Count").GetComponent<UILabel>();
        forceLabel = mTrans.Find("Force").GetComponent<UILabel>();
        descLabel = mTrans.Find("Desc").GetComponent<UILabel>();
    }

    public void SetVO(EquipmentConfig vo)
    {
        this.vo = vo;
        Update();
    }

    /// <summary>
    /// 按当前装备重新显示（拥有数量会随背包变化）
    /// </summary>
    public void Update()
    {
        // A null config leaves the previously drawn values in place; EquipBagView hides the pane
        // in that case.
        if (vo == null)
        {
            return;
        }
        UITool.SetEquipIcon(iconSprite, iconBg, vo);
        nameLabel.text = vo.ForeignName;
        countLabel.text = string.Format(Localization.Get("拥有：{0}"), vo.count);
        forceLabel.text = Localization.Get("战斗力") + "+" + vo.Force;
        // Semicolons in the description become line breaks, so each part shows on its own line.
        descLabel.text = string.IsNullOrEmpty(vo.Desc) ? string.Empty : vo.Desc.Replace(";", "\n");
    }
}
