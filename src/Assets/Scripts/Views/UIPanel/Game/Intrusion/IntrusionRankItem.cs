/*
 * One row of the invasion ranking list. It keeps the NanManRoleConfig given as its item value, and
 * in Update it writes the nickname and merit, dims every other row's background, and shows the top
 * three places as medal sprites instead of numbers.
 */
using UnityEngine;
using PureMVC.Patterns;

public class IntrusionRankItem : BaseItem
{
    public NanManRoleConfig role;
    private UILabel rankLabel;
    private UILabel nameLabel;
    private UILabel gongxuLabel;
    private UISprite rankSprite;
    private UISprite bgSprite;

    public IntrusionRankItem(GameObject go, object itemVO) : base(go, itemVO)
    {

    }

    /// <summary>
    /// 初始化静态子元素
    /// </summary>
    protected override void InitStatic()
    {
        rankLabel = mTrans.Find("Rank/Label").GetComponent<UILabel>();
        nameLabel =
            mTrans.Find("Name/Label").GetComponent<UILabel>();
        gongxuLabel = mTrans.Find("Gongxu/Label").GetComponent<UILabel>();
        // The rank sprite and the row background are optional in the prefab. Missing ones are left
        // null.
        Transform sprite = mTrans.Find("Rank/Sprite");
        if (sprite != null)
        {
            rankSprite = sprite.GetComponent<UISprite>();
        }

        sprite = mTrans.Find("SpriteBg");
        if (sprite != null)
        {
            bgSprite = sprite.GetComponent<UISprite>();
        }
    }

    protected override void OnClickItem(GameObject source)
    {
        base.OnClickItem(source);
    }

    protected override void UpdateItemVO(object itemVO)
    {
        role = itemVO as NanManRoleConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (role != null)
        {
            nameLabel.text = role.Nick.ToString();
            gongxuLabel.text = role.mFeats.ToString();
            if (bgSprite != null)
            {
                // Odd rows get alpha 0.6 and even rows full opacity; for example, voIndex 1 and 3
                // are dimmed.
                bgSprite.alpha = voIndex % 2 != 0 ? 0.6f : 1;
            }
            // voIndex is zero-based. Indices 0 to 2 show sprites rank1 to rank3, with first place
            // larger (145 by 134 against 124 by 93). Index 3 and beyond hide the sprite and print
            // voIndex + 1, so 3 prints "4".
            if (voIndex < 3)
            {
                rankLabel.text = string.Empty;
                rankSprite.alpha = 1;
                rankSprite.spriteName = "rank" + (voIndex + 1);
                rankSprite.width = voIndex == 0 ? 145 : 124;
                rankSprite.height = voIndex == 0 ? 134 : 93;
            }
            else
            {
                rankSprite.alpha = 0;
                rankLabel.text = (voIndex + 1).ToString();
            }
        }
    }
}
