/*
 * Drives one opponent slot in the arena list. It holds a JjcRole, shows the role's head hero
 * through a CardGridItem, and fills the name, rank and fighting-power labels. Clicking the icon
 * opens RoleDetailView for the role, and the challenge button forwards the role to
 * ChallengeMediator. The item is built without data, and the role arrives later through
 * UpdateItemVO.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeRoleItem : BaseItem
{
    public JjcRole role;

    public List<HeroConfig> teamConfigs; 
    public List<UILabel> Labels;
    public UIButton ChallegenBtn;

    CardGridItem cardGrid;
    public ChallengeRoleItem(GameObject go)
        : base(go, null)
    {
        teamConfigs = new List<HeroConfig>();
    }

    protected override void InitStatic()
    {
        #region "排名和名字和战斗力"
        // Label positions are fixed: 0 is the name, 1 the rank and 2 the fighting power. Update
        // and SetChallengeRoleInfo index by these positions.
        Labels = new List<UILabel>();
        GameObject roleNameGo = mTrans.Find("Label_Name").gameObject;
        Labels.Add(roleNameGo.GetComponent<UILabel>());
        Labels[0].text = string.Empty;
        GameObject rankingLevelGo = mTrans.Find("Label_Ranking").gameObject;
        Labels.Add(rankingLevelGo.GetComponent<UILabel>());
        Labels[1].text = string.Empty;
        GameObject fightGo = mTrans.Find("Label_fight").gameObject;   //战斗力
        Labels.Add(fightGo.GetComponent<UILabel>());
        Labels[2].text = string.Empty;
        #endregion

        ChallegenBtn = mTrans.Find("Button_Challenge").gameObject.GetComponent<UIButton>();        //冲撞按钮

        cardGrid = new CardGridItem(mTrans.Find("Icon").gameObject);
    }

    protected override void AddEvent()
    {
        EventDelegate.Add(ChallegenBtn.onClick, ClickChallengeBtn);
        MouseClickEvent.Get(cardGrid.cachedGO).onClick = ClickIcon;
    }

    private void ClickIcon(GameObject go)
    {
        RoleDetailView.Instance.Show(role);
    }

    private void ClickChallengeBtn()
    {
        AudioTool.PlaySound("Ui_button.mp3");
        ChallengeMediator.Instance.ChallengeBtn(role);
    }
    protected override void UpdateItemVO(object itemVO)
    {
        // Data that is null or not a JjcRole leaves role null, and Update then clears the icon and
        // the name and rank labels.
        this.role = itemVO as JjcRole;
        base.UpdateItemVO(itemVO);
    }
    public override void Update()
    {

        if (role != null)
        {
            // The head icon is built with the role's own TalentLevel.
            HeroConfig card = role.headCard.GetHeroConfigFromSimple(false, role.TalentLevel);
            cardGrid.ResetItemVO(card);


            SetChallengeRoleInfo(role.Nick, role.jjcRank.ToString());
            Labels[2].text = Localization.Get("战斗力:") + role.Fighting.ToString();
        }
        else
        {
            cardGrid.ResetItemVO(null);
            SetChallengeRoleInfo(string.Empty, string.Empty);
        }

    }

    public void SetChallengeRoleInfo(string roleName, string roleRanking)
    {
        Labels[0].text = roleName;
        // The rank is shown after a localized prefix, so rank 12 displays the prefix followed by
        // "12". An empty rank leaves only the prefix.
        Labels[1].text = Localization.Get("排名:") + roleRanking;
    }
}
