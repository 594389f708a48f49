/*
 * Help popup for one limited-dungeon channel. SetInfo picks a title and a description by tab index
 * from two parallel three-entry arrays, then passes the combined drop strings of the channel's
 * configs to a single DropRewardItem. The close button only hides the popup.
 */
using UnityEngine;

public class NewLitmitDupInfoView : BaseView
{
    public GameObject closeBtn;
    string[] titleData = new string[] { Localization.Get("金币来了"), Localization.Get("狂暴试炼"), Localization.Get("将魂秘境") };
    string[] desData = new string[] { Localization.Get("通关副本可获得大量金币卡"), Localization.Get("通关副本可获得大量经验卡"), Localization.Get("通关副本可获得稀有武将碎片") };
    UILabel desLab;
    UILabel timeLab;
    UILabel titleLab;

    DropRewardItem rewardItem;
    public NewLitmitDupInfoView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        rewardItem = new DropRewardItem(mTrans.Find("Reward/Item").gameObject, null);
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        timeLab = mTrans.Find("Label_tips").GetComponent<UILabel>();
        desLab = mTrans.Find("desLab2").GetComponent<UILabel>();
        titleLab = mTrans.Find("Label_Title").GetComponent<UILabel>();

    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = btnsHander;
    }

    private void btnsHander(GameObject source)
    {
        Show(false);
    }
    /// <summary>
    /// value是这个时间段关卡，selectTap 是点击的table位置
    /// </summary>
    /// <param name="value"></param>
    /// <param name="selectTap"></param>
    public void SetInfo(System.Collections.Generic.List<ZhenConfig> value, int selectTap)
    {

        // selectTap must be 0, 1 or 2, since it indexes both arrays.
        titleLab.text = titleData[selectTap];
        desLab.text = desData[selectTap];
        if (value == null)
            return;

        // Starts null; each config with a Drop appends its DropStForShow plus ';', so drops A and
        // B give "A;B;". With no drops, null is passed on.
        string reardStr = null;

        for (int i = 0, len = value.Count; i < len; i++)
        {
            ZhenConfig m = value[i];
            if (m.Drop == null) continue;
            reardStr += m.Drop.DropStForShow + ";";
        }
        rewardItem.ResetItemVO(reardStr);
    }
}
