/*
 * Renders one leaderboard row bound to a JjcRole. The list view hands in the role as the item
 * value, and Update fills the head card, fight, level, guild and name labels. The row index sets
 * the stripe alpha and chooses either a medal sprite or a numeric rank. Clicking a row opens the
 * shared RoleDetailView for that role. The player's own row uses the same class without an item
 * value, and its labels are set through public setters such as SetRank.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankItem : BaseItem
{
    public JjcRole role;

    private UILabel fightLabel;
    private UILabel levelLabel;
    private UILabel rankLabel;
    private UILabel guildLabel;
    private UILabel nameLabel;
    private UISprite rankSprite;
    private UISprite bgSprite;
    private CardGridItem cardGrid;
    private List<HeroConfig> teamConfigs;

    public RankItem(GameObject go, object itemVO = null)
        : base(go, itemVO)
    {
    }

    protected override void InitStatic()
    {
        fightLabel = mTrans.Find("Fight/Label").GetComponent<UILabel>();
        levelLabel = mTrans.Find("Level/Label").GetComponent<UILabel>();
        rankLabel = mTrans.Find("Rank/Label").GetComponent<UILabel>();
        guildLabel = mTrans.Find("Guild/Label").GetComponent<UILabel>();
        nameLabel = mTrans.Find("Name/Label").GetComponent<UILabel>();
        // Rank/Sprite and SpriteBg are looked up optionally, so these two fields can stay null.
        Transform rankSpriteTrans = mTrans.Find("Rank/Sprite");
        if (rankSpriteTrans != null)
        {
            rankSprite = rankSpriteTrans.GetComponent<UISprite>();
        }
        Transform bgSpriteTrans = mTrans.Find("SpriteBg");
        if (bgSpriteTrans != null)
        {
            bgSprite = bgSpriteTrans.GetComponent<UISprite>();
        }
        cardGrid = new CardGridItem(mTrans.Find("Icon").gameObject);
    }

    protected override void OnClickItem(GameObject source)
    {
        base.OnClickItem(source);
        RoleDetailView.Instance.Show(role);
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // A value that is not a JjcRole leaves role null, which makes Update clear the card.
        role = itemVO as JjcRole;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (role != null)
        {
            // When no head card resolves, the whole row update is skipped and the previous label
            // text remains.
            var card = role.headCard.GetHeroConfigFromSimple(false, 1);
            if (card == null)
            {
                return;
            }
            cardGrid.ResetItemVO(card);
            fightLabel.text = role.Fighting.ToString();
            levelLabel.text = role.Level.ToString();
            // An empty or null guild name falls back to a localized placeholder.
            guildLabel.text = !string.IsNullOrEmpty(role.SociatyName) ? role.SociatyName : Localization.Get("无");
            nameLabel.text = role.Nick.ToString();
            if (bgSprite != null)
            {
                // Zebra striping by index: odd rows are drawn at 0.6 alpha and even rows are
                // opaque.
                bgSprite.alpha = voIndex % 2 != 0 ? 0.6f : 1.0f;
            }

            // The first three indices show sprites rank1 to rank3 and blank the number; index 0
            // gets the larger 145x134 size, while 1 and 2 get 124x93.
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
                // Index 3 and beyond hide the sprite and show the one-based rank, so index 7 shows
                // 8.
                rankLabel.text = (voIndex + 1).ToString();
            }
        }
        else
        {
            cardGrid.ResetItemVO(null);
        }
    }

    public void SetRankingInfo(string name, string guild, int level, HeroConfig headCard)
    {
        levelLabel.text = level.ToString();
        guildLabel.text = guild;
        nameLabel.text = name;
        // The labels are still set when headCard is null; only the card is left as it was.
        if (headCard == null)
        {
            return;
        }
        cardGrid.ResetItemVO(headCard);
    }

    public void SetFight(double fight)
    {
        this.fightLabel.text = fight.ToString();
    }

    public void SetRank(int rank)
    {
        // Only writes the number; the medal sprite is left untouched.
        rankLabel.text = rank.ToString();
    }
}
