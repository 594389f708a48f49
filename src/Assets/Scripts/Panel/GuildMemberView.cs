/*
 * Defines one row of the guild application list, showing an applicant's name, level and
 * application date from a SociatyApplyConfig. UpdateItemVO stores the cast object before the base
 * update, and Update does nothing when the object was not that type.
 */
using UnityEngine;
using System;
using SPacket;


public class EnrollCheckItem : BaseItem
{
    UILabel nameLabel;
    UILabel timelLabel;
    UILabel levelLabel;
    UISprite sexSprite;

    SociatyApplyConfig vo;

    public EnrollCheckItem(GameObject go, object itemVO) : base(go, itemVO)
    {

    }

    protected override void InitStatic()
    {
        base.InitStatic();
        nameLabel = mTrans.Find("Name/Label").GetComponent<UILabel>();
        timelLabel = mTrans.Find("Time/Label").GetComponent<UILabel>();
        levelLabel = mTrans.Find("Level/Label").GetComponent<UILabel>();
        sexSprite = mGO.transform.Find("Sex/Sprite").GetComponent<UISprite>();
    }

    protected override void UpdateItemVO(object itemVO)
    {
        vo = itemVO as SociatyApplyConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            levelLabel.text = "LV." + vo.Level;
            nameLabel.text = vo.Name;

            // ApplyTime is read as a tick count by the DateTime(long) constructor. The date is
            // shown as year/month/day without zero padding, and the time of day is dropped.
            DateTime tranTime = new DateTime(vo.ApplyTime);
            timelLabel.text = tranTime.Year + "/" + tranTime.Month + "/" + tranTime.Day;
        }
    }
}
