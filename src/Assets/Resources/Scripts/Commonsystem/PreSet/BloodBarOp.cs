/*
 * Shows a hero's health as a bar that tweens from the last shown fraction to Hp/HpMax, stays above
 * the hero each frame and fades out after a second. Setup must run before BarChange, because
 * BarChange reads the stored RoleData and hero transform. When a tween ends, CheckDie hides the
 * bar if Hp is zero or below.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// 血条控制器
/// </summary>
public class BloodBarOp : MonoBehaviour
{
    public RoleData RoleData;
    public UISeat MyUiSeat;
    public UISlider UiSlider;
    public Transform MyHeroTransform;
    public HeroManager Myhero;
    public UISprite FrontUiSlider;
    public UISprite BackUiSlider;
    public UISprite UiHpSprite;
    public TweenAlpha MyTweenAlpha;
    int _count;

    public Transform Transform;
    public GameObject GameObject;
    private bool _bBarNotMove;
    private List<string> ExcludeList = new List<string>();
    /// <summary>
    /// Fraction the next tween starts from; it begins full at 1 and takes each new target.
    /// </summary>
    private float c = 1;
    private float s = 0.999f;

    void Awake()
    {
        GameObject = gameObject;
        Transform = transform;
        DoExcludeList();
    }

    void DoExcludeList()
    {
        ExcludeList = new List<string>
        {
            "40125",
            "40126",
            "40127",
            "40128",
            "40129",
            "40130",
            "40131",
            "40132",
            "40133"
        };
    }
	public void Setup (RoleData roleData,HeroManager hero){
        MyHeroTransform = hero.Transform;
        Myhero=hero;
        RoleData = roleData;
        if (roleData!=null)
        {
        UiHpSprite= roleData.UiHpBloodBar;
        }
        GameObject.SetActive(false);
    }

    public void BarChange()
    {
        // Example: Hp 30 of HpMax 120 gives 0.25, so the slider and sprite slide from c to 0.25
        // over 0.3 seconds.
        s = (float)RoleData.Hp/ (float)RoleData.HpMax;
        LeanTween.value(GameObject, v =>
        {
            UiSlider.value = v;
            if (UiHpSprite != null)
            {
                UiHpSprite.fillAmount = v;
            }        
        }, c, s, 0.3f).setOnComplete(CheckDie);
        // Set at once rather than on completion, so a change that arrives mid-tween starts from
        // this target.
        c= s;
        Transform.position = MyHeroTransform.position + new Vector3(0, 6.5f, 0);
        GameObject.SetActive(true);
        // Activating the bar above already ran OnEnable, which started a Follow; stopping
        // everything first leaves one Follow and one Disappear running.
        StopAllCoroutines();
        StartCoroutine(Follow());
        StartCoroutine(Disappear());
    }

    public void BarDisappear()
    {
        StopAllCoroutines();
        GameObject.SetActive(false);
    }

    public void BarRemove()
    {
        if (GameObject.activeSelf && UiHpSprite != null)
            UiHpSprite.fillAmount = 0;
        GameObject.SetActive(false);
    }

    IEnumerator Disappear()
    {
        MyTweenAlpha.ResetToBeginning();
        MyTweenAlpha.enabled = false;
        // The alpha tween is reset and paused, so the bar shows fully for one second before a
        // one-second fade to zero.
        yield return new WaitForSeconds(1f);
        TweenAlpha.Begin(GameObject, 1f, 0).steeperCurves = true;

    }

    public  void SetAngerBar()
    {
        // Ids in ExcludeList never update the seat's anger value; a missing seat also skips the
        // call.
        if (MyUiSeat && !ExcludeList.Contains(RoleData.HeroId)) 
            MyUiSeat.SetAngryValue();
    }

    public void DisappearFinish()
    {
        StopAllCoroutines();
        GameObject.SetActive(false);
    }

    void CheckDie()
    {
        // Runs after each tween; at zero Hp or below it cancels tweens and coroutines, empties the
        // sprite and hides the bar.
        if (RoleData.Hp<=0)
        {
            LeanTween.cancel(GameObject);
            StopAllCoroutines();
            if (UiHpSprite != null)
            {
                UiHpSprite.fillAmount = 0;
            }
            GameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        _bBarNotMove = true;
        StartCoroutine(Follow());
    }
    void OnDisable()
    {
    }

    IEnumerator Follow()
    {
        if (!MyHeroTransform)
        {
            yield break;
        }
        while (true)
        {
            yield return null;
            if (SkillTool.CheckHeroDie(Myhero))
                yield break;
            // The height scales with the hero's y scale, unlike the fixed 6.5 used when the bar is
            // first placed.
            Transform.position = MyHeroTransform.position + new Vector3(0, MyHeroTransform.localScale.y * 6.5f, 0);
        }
    }
}
