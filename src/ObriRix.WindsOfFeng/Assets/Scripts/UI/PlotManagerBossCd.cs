/*
 * Drives the boss skill cooldown slider from 0 to 1 with LeanTween, taking the skill's base
 * cooldown in seconds as the duration. SetBossCd starts a fill from the role data and ResetCd
 * restarts it. StopCd and CD_Continue pause and resume the fill. The SkillCd methods cancel the
 * running tween, shift the fill by a percent or by seconds, and tween the remainder at the same
 * rate.
 */
using UnityEngine;

public class PlotManagerBossCd : MonoBehaviour
{
    public static PlotManagerBossCd Instance;
    public GameObject ObCdbar;

    UISprite _cdBar;

    int _bossCd;
    public int CdCount;
    RoleData infoData;
    public UISlider CdSlider;
    int _resetCount;

    int _c;
    int _s;
    float _bossJueXingvalue;
    void Awake()
    {
        Instance = this;
        
        _cdBar = ObCdbar.GetComponent<UISprite>();
        CdSlider.value = 0f;

    }
    public void SetBossCd(RoleData info)
    {
        if (info == null)
            return;

        

		infoData = info;
        // When IsBeiDongSkill is 1, the bar is tinted halfway between red and yellow and follows
        // BossJueXingCdRun instead of a timed fill.
        if (info.IsBeiDongSkill == 1)
        {
			_cdBar.color = Color.Lerp (Color.red, Color.yellow,0.5f);
            BossJueXingCdRun();
        }
        else if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS && _resetCount == 0)
        {
            // Only the first setup in BOSS mode starts half charged: a base of 10 gives
            // SkillCd_Current 5 and a slider tween from 0.5 to 1 over 10 seconds. ResetCd raises
            // _resetCount, so later setups take the full branch.
            info.SkillCd_Current = info.SkillCD_Base / 2;
            _bossCd = info.SkillCD_Base;


            LeanTween.value(gameObject, (float x) =>
            {
                CdSlider.value = x;
            }, 0.5f, 1f, _bossCd);
        }
        else
        {
            info.SkillCd_Current = info.SkillCD_Base;
            _bossCd = info.SkillCD_Base;

            LeanTween.value(gameObject, (float x) =>
            {
                CdSlider.value = x;
            }, 0f, 1f, _bossCd);
        }
    }
    void BossJueXingCdRun()
    {
        // The target is HeroJueXingValue() * 0.9 capped at 0.9, so 0.5 gives 0.45 and 1.2 gives
        // 0.9, and this bar never shows full. The target is kept as the start point of the next
        // call.
        LeanTween.value(gameObject, (float x) =>
        {
            CdSlider.value = x;
        }, _bossJueXingvalue, infoData.HeroJueXingValue()*0.9f>0.9f?0.9f:infoData.HeroJueXingValue() * 0.9f, 0.3f);
        _bossJueXingvalue = infoData.HeroJueXingValue() * 0.9f > 0.9f ? 0.9f : infoData.HeroJueXingValue() * 0.9f;

    }

    public void StopCd()
    {
        LeanTween.cancel(gameObject);
    }
    public void ResetCd()
    {
        if (_cdBar == null)
            return;

        _resetCount++;
        SetBossCd(infoData);
    }
    public void CD_Continue()
    {
        if (_cdBar == null)
            return;

        // CdCount is only read here. The resumed tween runs from the current slider value to 1
        // over _bossCd minus CdCount seconds.
        int cdtime = _bossCd - CdCount;


        float cdvalue = CdSlider.value;

        LeanTween.value(gameObject, (float x) =>
        {
            CdSlider.value = x;
        }, cdvalue, 1f, cdtime);
    }
    public void SkillCdUpSpeed(int i)//0.01  1%
    {
        if (_cdBar == null)
            return;

        // i is a percent of the bar. With _bossCd 20, slider 0.4 and i 10, the slider jumps to 0.5
        // and the rest fills in 20 - 10 = 10 seconds.
        var val = i * 0.01;

        if (CdSlider.value + (float)val >= 1f)
        {
            LeanTween.cancel(gameObject);
            CdSlider.value = 1f;
        }
        else
        {

            LeanTween.cancel(gameObject);

            CdSlider.value += (float)val;

            var cameCd = CdSlider.value * _bossCd;



            float stillNeedTime = _bossCd - cameCd;


            LeanTween.value(gameObject, (float x) =>
            {
                CdSlider.value = x;
            }, CdSlider.value, 1f, stillNeedTime);
        }
    }

    public void SkillCdUpSpeedMiao(int val)
    {
        if (_cdBar == null)
            return;

        if (CdSlider.value * _bossCd + val >= _bossCd)
        {
            LeanTween.cancel(gameObject);
            CdSlider.value = 1f;
        }
        else
        {

            LeanTween.cancel(gameObject);

            // val is in seconds. With _bossCd 20, slider 0.25 and val 3, the slider moves by 0.15
            // to 0.4 and 12 seconds remain.
            float increase = (float)val / (float)_bossCd;
            CdSlider.value += increase;

            var cameCd = CdSlider.value * _bossCd;



            float stillNeedTime = _bossCd - cameCd;


            LeanTween.value(gameObject, (float x) =>
            {
                CdSlider.value = x;
            }, CdSlider.value, 1f, stillNeedTime);
        }
    }

    public void SkillCdDelay(int i)//0.01  1%
    {
        if (_cdBar == null)
            return;

        LeanTween.cancel(gameObject);

        var val = i * 0.01;

        // Subtracts i percent: with _bossCd 20, slider 0.6 and i 10, the slider drops to 0.5 and
        // 10 seconds remain.
        CdSlider.value -= (float)val;
        float sliderCd = _bossCd * CdSlider.value;

        float stillNeedTime = _bossCd - sliderCd;

        LeanTween.value(gameObject, (float x) =>
        {
            CdSlider.value = x;
        }, CdSlider.value, 1f, stillNeedTime);
    }
}
