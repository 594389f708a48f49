/*
 * Describes one guide step as a protobuf table row, plus a small purchase request. Every guide
 * member except ActionType is a string. That includes step numbers, ids and flags such as
 * Compulsory, IsAutoClose and IsSubmit, so any numeric or yes/no meaning must be parsed from text
 * by the reader. ActionType is the only int, and its value decides how ActionParam is read.
 */
using ProtoBuf;

//新手引导
[ProtoContract]//protobuf 特性
public class NewbiGuideConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string GuideAction
    {
        get;
        set;
    }

    [ProtoMember(3)]
    public string GuideNum
    {
        get;
        set;
    }

    [ProtoMember(4)]
    public string NextGuide
    {
        get;
        set;
    }

    [ProtoMember(5)]
    public string Compulsory
    {
        get;
        set;
    }

    /// <summary>
    /// 0 文字 1 图片 2 动画
    /// </summary>
    [ProtoMember(6)]
    public int ActionType
    {
        get;
        set;
    }

    /// <summary>
    /// ActionType  0  文字  有点击不消失     1  图片     高亮的对象      2 动画    2d
    /// </summary>
    [ProtoMember(7)]
    public string ActionParam
    {
        get;
        set;
    }

    /// <summary>
    /// 教学第几步
    /// </summary>
    [ProtoMember(8)]
    public string Type
    {
        get;
        set;
    }

    [ProtoMember(9)]
    public string FinishId
    {
        get;
        set;
    }

    [ProtoMember(10)]
    public string FixId
    {
        get;
        set;
    }

    //手指（方向）点击  箭头 (固定|旋转) 精灵框 卡牌选中框  信息框 修饰框 图片 文字
    [ProtoMember(11)]
    public string GuidanceType
    {
        get;
        set;
    }

    //tip类型
    [ProtoMember(12)]
    public string GuideType
    {
        get;
        set;
    }

    //tip自动关闭
    [ProtoMember(13)]
    public string IsAutoClose
    {
        get;
        set;
    }

    [ProtoMember(14)]
    public string IsSubmit
    {
        get;
        set;
    }

    [ProtoMember(15)]
    public string Text
    {
        get;
        set;
    }

    [ProtoMember(16)]
    public string TextPosition
    {
        get;
        set;
    }

    //阶段备注
    [ProtoMember(17)]
    public string StageRemark
    {
        get;
        set;
    }

    //操作备注
    [ProtoMember(18)]
    public string Remarks
    {
        get;
        set;
    }
}

/// <summary>
/// BuyData has no base class and numbers its members from 1; chapter and stage are plain ints
/// beside the BuyShopItemType string.
/// </summary>
[ProtoContract]
public class BuyData
{
    //购买类别 quickfinish
    [ProtoMember(1)]
    public string BuyShopItemType;
    [ProtoMember(2)]
    public int chapter;
    [ProtoMember(3)]
    public int stage;
}
