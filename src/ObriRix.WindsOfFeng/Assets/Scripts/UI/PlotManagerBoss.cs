/*
 * Boss health bar UI. Setup records maximum HP and card id, writes the level-and-name label and
 * loads the boss icon. HpChange then animates the UISlider toward each new HP fraction. Cooldown
 * calls are forwarded unchanged to PlotManagerBossCd, and reaching zero HP shows the death overlay
 * and stops that cooldown.
 */
using UnityEngine;

public class PlotManagerBoss : MonoBehaviour
{
    public GameManager GameManager;
    public GameObject Boss;
    public GameObject ObHpbar;
    public GameObject ObBossicon;
    public GameObject ObBosslowblood;
    public GameObject ObBossdie;
    public UILabel BossnameLabel;
    public PlotManagerBossCd PlotManagerBossCd;
	public UISlider HpBar;

    UISprite _hpBar;
    UITexture _bossIcon;
    double _hpMax;
    int _bossCd;
    string _cardId;
    float _revalue;

    void Start()
    {
        ObBossdie.SetActive(false);
		HpBar.value = 0f;
        _hpBar = ObHpbar.GetComponent<UISprite>();
        _bossIcon = ObBossicon.GetComponent<UITexture>();
    }
    void SetIcon(string cardId)
    {
        if (_bossIcon != null)
        {
            // Icons load from Resources as FightHeroIcon/C followed by the card id; a missing
            // resource leaves mainTexture null.
            _bossIcon.mainTexture = Resources.Load("FightHeroIcon/C" + cardId) as Texture;

        }
    }
    public void Setup(RoleData roleData)
    {
        _hpMax = roleData.HpMax;
        _cardId = roleData.HeroId;

        if (BossnameLabel != null)
        {
            if (!string.IsNullOrEmpty(roleData.Name))
            {
                BossnameLabel.text = "LV" + roleData.Level + " " + roleData.Name;

            }
            else
            {
                BossnameLabel.text = "Lv.1 吕布";
            }
        }
        SetIcon(_cardId);
    }

    public void SetBossCd(RoleData roleData)
    {
        PlotManagerBossCd.SetBossCd(roleData);
    }

    public void HpChange(double hp)
    {
	
        // Cancels any running tween on this object so the new animation starts from the last
        // target rather than competing with an older one.
        LeanTween.cancel(gameObject);
        if (HpBar == null)
            return;

        // Setup must run first, because while _hpMax is 0 the float division yields infinity or
        // NaN. Example: 250 of 1000 HP gives 0.25, tweened from the previous target over 0.3
        // seconds.
        float fillValue = (float)hp / (float)_hpMax;
        LeanTween.value(gameObject, (float x) =>
        {
            HpBar.value = x;
        }, _revalue, fillValue, 0.3f);
        _revalue = fillValue;

        // Reads the bar's displayed value at this moment, which still lags behind the tween just
        // started.
        if (ObBosslowblood != null && HpBar.value <= 0.2)
        {
            ObBosslowblood.GetComponent<TweenAlpha>().enabled = true;
        }
        if (ObBossdie != null && hp <= 0d)
        {
            if (ObBosslowblood != null)
            {
                ObBosslowblood.SetActive(false);
            }
            ObBossdie.SetActive(true);
            StopCd();
        }

    }

    public void SetHp(double hp)
    {

        // Sets the bar instantly and stores the value in _revalue, so the next HpChange tweens
        // from here.
        float fillValue = (float)hp / (float)_hpMax;
        _revalue = fillValue;
        HpBar.value = fillValue;
    }

    public void StopCd()
    {

        PlotManagerBossCd.StopCd();
    }

    public void CD_Continue()
    {
        PlotManagerBossCd.CD_Continue();
    }

    public void ResetCd()
    {
        PlotManagerBossCd.ResetCd();
    }

	public void SkillCdUpSpeed(int i)
    {
        PlotManagerBossCd.SkillCdUpSpeed(i);
    }
    public void SkillCdUpSpeedMiao(int val)
    {
        PlotManagerBossCd.SkillCdUpSpeedMiao(val);
    }

    public void SkillCdDelay(int i)
    {
        PlotManagerBossCd.SkillCdDelay(i);
    }

}
