/*
 * A lazily created shared popup that shows one player's name, level, a ranking or contribution
 * line, fighting power and up to five team cards. Show fills it from an arena role and ShowGuild
 * from a guild member. Both set the same four labels and the head icon, then fill the team slots
 * from the entry's teamConfigs, building those configs on first use. The slot row is built once in
 * InitStatic by cloning a template item, and clicking the mask hides the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoleDetailView : BaseView
{
    private static RoleDetailView instance;
    /// <summary>
    /// Creates the view on first access from the RoleDetail object in the centre panel; later calls
    /// return the same instance.
    /// </summary>
    public static RoleDetailView Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RoleDetailView(UITool.FindUIGameObject("RoleDetail", UITool.PanelType.Center));
            }
            return instance;
        }
    }
    public RoleDetailView(GameObject go)
        : base(go)
    {
    }

    /// <summary>
    /// Fixed order: 0 name, 1 level, 2 ranking or contribution, 3 fighting power; the Show methods
    /// index into it by position.
    /// </summary>
    private List<UILabel> SurfaceLabels;
    private GameObject maskGO;
    private GameObject closeBtn;
    private List<CardGridItem> roleTeam;
    private CardGridItem roleIcon;

    protected override void InitStatic()
    {
        maskGO = mTrans.Find("Sprite_Mask").gameObject;
        MouseClickEvent.Get(maskGO).onClick = ClickCloseBtn;
        SurfaceLabels = new List<UILabel>();
        SurfaceLabels.Add(mTrans.Find("Name/Label_Name").gameObject.GetComponent<UILabel>());
        SurfaceLabels.Add(mTrans.Find("Name/Label_Level").gameObject.GetComponent<UILabel>());
        SurfaceLabels.Add(mTrans.Find("Label_Ranking").gameObject.GetComponent<UILabel>());
        SurfaceLabels.Add(mTrans.Find("Label_WinNum").gameObject.GetComponent<UILabel>());

        roleIcon = new CardGridItem(mTrans.Find("Icon").gameObject);

        roleTeam = new List<CardGridItem>();
        GameObject itemGo = mTrans.Find("Roles/Item").gameObject;
        Vector3 orignalPos = itemGo.transform.localPosition;
        CardGridItem itemCard = new CardGridItem(itemGo);
        roleTeam.Add(itemCard);
        // Adds four clones to the template for five slots, each 95 units further right on x, so
        // slot 3 sits at the template position plus 285. Only the clones are scaled to 0.7; the
        // template keeps its own scale.
        for (int i = 1; i < 5; i++)
        {
            var tempGo = UnityEngine.Object.Instantiate(itemGo) as GameObject;
            UITool.AddChild(tempGo, itemGo.transform.parent.gameObject);
            tempGo.transform.localPosition = orignalPos + new Vector3(i * 95, 0, 0);
            tempGo.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            itemCard = new CardGridItem(tempGo);
            roleTeam.Add(itemCard);
        }
    }
    private JjcRole role;

    private void ClickCloseBtn(GameObject go)
    {
        this.Show(false);
    }

    public void Show(JjcRole role)
    {
        this.role = role;
        // A null role is stored, but nothing is redrawn or shown, so the popup keeps its previous
        // state.
        if (role == null)
        {
            return;
        }
        SurfaceLabels[0].text = role.Nick;
        SurfaceLabels[1].text = "Lv:" + role.Level;
        SurfaceLabels[2].text = Localization.Get("竞技场排名") + ":" + role.jjcRank;
        // The icon uses the role's TalentLevel, whereas the leaderboard row passes a fixed 1.
        var card = role.headCard.GetHeroConfigFromSimple(false, role.TalentLevel);
        roleIcon.ResetItemVO(card);
        SetDetail();
        this.Show(true);
    }

    public void ShowGuild(SociatyMembeInfo guildRole)
    {
        // Stored separately from role, so each path fills the slots from its own source.
        this.guildRole = guildRole;
        if (guildRole == null)
        {
            return;
        }
        SurfaceLabels[0].text = guildRole.Nick;
        SurfaceLabels[1].text = "Lv:" + guildRole.Level;
        // Slot 2 holds the last contribution value instead of a ranking.
        SurfaceLabels[2].text = Localization.Get("公会贡献值:") + guildRole.LastSociatyContribution;
        var card = guildRole.headCard.GetHeroConfigFromSimple(false, guildRole.TalentLevel);
        roleIcon.ResetItemVO(card);
        SetGuildDetail();
        this.Show(true);
    }

    private void SetDetail()
    {
        // Team configs are built on first display and kept on the role object.
        if (role.teamConfigs == null)
        {
            role.InitTeamConfig();
        }
        int i = 0;
        int count = role.teamConfigs.Count;
        for (int max = roleTeam.Count; i < max; i++)
        {
            // Slots past the team size are cleared: with three configs, slots 3 and 4 get null.
            roleTeam[i].ResetItemVO(i >= count ? null : role.teamConfigs[i]);
        }
        SurfaceLabels[3].text = Localization.Get("战斗力:") + role.Fighting.ToString();
    }

    private SociatyMembeInfo guildRole;

    private void SetGuildDetail()
    {
        // Uses the same lazy build and slot fill as SetDetail, reading from the guild member.
        if (guildRole.teamConfigs == null)
        {
            guildRole.InitTeamConfig();
        }
        int i = 0;
        int count = guildRole.teamConfigs.Count;
        for (int max = roleTeam.Count; i < max; i++)
        {
            roleTeam[i].ResetItemVO(i >= count ? null : guildRole.teamConfigs[i]);
        }
        SurfaceLabels[3].text = Localization.Get("战斗力:") + guildRole.Fighting.ToString();
    }
}
