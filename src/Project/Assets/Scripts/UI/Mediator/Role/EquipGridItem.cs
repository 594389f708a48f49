/*
 * Draws one grid cell for either an owned piece (EquipmentBag) or an equipment config.
 * UpdateItemVO resolves the config before calling the base, and Update draws from that config.
 * Only the icon is required in the prefab; the background, name and count widgets may be missing
 * and are skipped when absent.
 */
using UnityEngine;

/// <summary>
/// 装备格子：显示一件背包装备（EquipmentBag）或一种装备配置（EquipmentConfig）
/// </summary>
public class EquipGridItem : BaseItem
{
    /// <summary>
    /// 背包中的装备，显示装备配置时为空
    /// </summary>
    public EquipmentBag vo;
    /// <summary>
    /// 显示的装备配置
    /// </summary>
    public EquipmentConfig configVO;

    private UISprite iconSprite;
    private UISprite iconBg;
    private UILabel nameLabel;
    private UILabel countLabel;

    public EquipGridItem(GameObject go, object itemVO) : base(go, itemVO)
    {
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        var uTrans = mTrans.Find("IconBg");
        if (uTrans != null) iconBg = uTrans.GetComponent<UISprite>();
        uTrans = mTrans.Find("Name");
        if (uTrans != null) nameLabel = uTrans.GetComponent<UILabel>();
        uTrans = mTrans.Find("Count");
        if (uTrans != null) countLabel = uTrans.GetComponent<UILabel>();
    }

    protected override void UpdateItemVO(object itemVO)
    {
        vo = itemVO as EquipmentBag;
        // An owned piece is resolved through its config name; any value that is neither type
        // leaves configVO null, and the cell is drawn empty.
        configVO = vo != null ? vo.GetEquipmentConfig() : itemVO as EquipmentConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (configVO == null)
        {
            // With no config the icon is made transparent, the labels are blanked and the
            // background goes back to the empty frame sprite.
            iconSprite.alpha = 0;
            if (iconBg != null) iconBg.spriteName = "kuang1";
            if (nameLabel != null) nameLabel.text = string.Empty;
            if (countLabel != null) countLabel.text = string.Empty;
            return;
        }

        UITool.SetEquipIcon(iconSprite, iconBg, configVO);
        if (nameLabel != null) nameLabel.text = configVO.ForeignName;
        if (countLabel != null)
        {
            // 背包装备显示穿戴者，装备配置显示拥有数量
            if (vo != null)
                countLabel.text = vo.UserCard != null ? vo.UserCard.Name : string.Empty;
            else
                countLabel.text = configVO.count.ToString();
        }
    }
}
