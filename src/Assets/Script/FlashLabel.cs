/*
 * Animates a floating combat number on a label. Each StarAni_ method sets the label's gradient
 * colours and tweens the object's scale to a punch size over TimePunch. When that tween completes,
 * FRise starts Rise, which fades the alpha through AValue while moving the object up every frame.
 * When the fade ends, DestroySelf stops the movement, restores scale and alpha, and hands the
 * object back through Breed's "FlashLabel" entry so the instance can be started again.
 */
using UnityEngine;
using System.Collections;

public class FlashLabel : MonoBehaviour
{
    #region Reference Values
    public UILabel MyLabel;
    public Color WhiteColor, NorColorTop, NorColorBottom, ProColorBottom, CriColorBottom, CriColorTop, CriOutColor, ReColor, SkillColor;
    public Vector3 PunchScaleNormal, PunchScaleCri, PunchScaleCriLabel;
    public float TimePunch, SpeedRise, TimeDisapper;
    /// <summary>
    /// Filled in Awake from the component's own transform; Rise moves it every frame and Reset
    /// restores its scale.
    /// </summary>
    public Transform Transform;
    public GameObject GameObject;
    /// <summary>
    /// Passed as the ease of the alpha fade, so it shapes how alpha goes from 1 to 0 over
    /// TimeDisapper.
    /// </summary>
    public AnimationCurve Disappear;
    #endregion

    #region Built-In Methods
    void Awake()
    {
        Transform = transform;
        GameObject = gameObject;
    }

    void Reset()
    {
        // Puts back the resting scale, because each start tweens the scale up to a punch size that
        // would otherwise carry over into the next use.
        Transform.localScale = new Vector3(0.069f, 0.069f, 1f);
        MyLabel.alpha = 1f;
    }
    #endregion

    #region CallBacks
    // To alpha label
    void AValue(float v)
    {
        // Called by name from the value tween in Rise, once per update with the current faded
        // alpha.
        MyLabel.alpha = v;
    }

    // Movve label
    void FRise()
    {
        StartCoroutine(Rise());
    }
    // Delay desTroy OBJECT
    IEnumerator Rise()
    {
        // No upward movement happens until this delay has passed.
        yield return new WaitForSeconds(0.1f);
        // Fades alpha from 1 to 0 over TimeDisapper seconds by sending each value to AValue, then
        // calls DestroySelf on the same object.
        LeanTween.value(GameObject, "AValue", 1f, 0f, TimeDisapper, new object[] { "ease", Disappear, "onCompleteTarget", GameObject, "onComplete", "DestroySelf" });
        // This loop has no exit of its own; it ends only when DestroySelf calls StopAllCoroutines.
        // Example: with SpeedRise 2 and TimeDisapper 1, the label moves about 2 units up during
        // the fade.
        while (true)
        {
            Transform.Translate(0, SpeedRise * Time.deltaTime, 0);
            yield return null;
        }
    }

    void SetNorData()
    {
        MyLabel.gradientTop = NorColorTop;
        MyLabel.gradientBottom = NorColorBottom;
    }

    void SetCriData()
    {
        MyLabel.gradientTop = CriColorTop;
        MyLabel.gradientBottom = CriColorBottom;
    }

    void SetCriAndProData()
    {
        MyLabel.gradientTop = WhiteColor;
        MyLabel.gradientBottom = ProColorBottom;
    }

    void SetProData()
    {
        MyLabel.gradientTop = WhiteColor;
        MyLabel.gradientBottom = ProColorBottom;
    }

    void SetSkillData()
    {
        MyLabel.gradientTop = WhiteColor;
        MyLabel.gradientBottom = SkillColor;
    }

    void SetRecoverData()
    {
        MyLabel.gradientTop = WhiteColor;
        MyLabel.gradientBottom = ReColor;
    }

    void DestroySelf()
    {
        // Comes first so the endless rising loop stops before the object is reset and handed back.
        StopAllCoroutines();
        Reset();
        Breed.Instance().Get("FlashLabel").Unspawn(GameObject);
    }
    #endregion

    #region Public
    // Normal Attack
    public void StarAni_Nor()
    {
        SetNorData();
        LeanTween.scale(GameObject, PunchScaleNormal, TimePunch).setOnComplete(FRise);
    }

    public void StarAni_Pro()
    {
        SetProData();
        LeanTween.scale(GameObject, PunchScaleNormal, TimePunch).setOnComplete(FRise);
    }

    // Critical attack
    public void StarAni_Cri()
    {
        SetCriData();
        LeanTween.scale(GameObject, PunchScaleCri, TimePunch).setOnComplete(FRise);
    }

    // Critical attack
    public void StarAni_CriAndPro()
    {
        SetCriAndProData();
        LeanTween.scale(GameObject, PunchScaleCri, TimePunch).setOnComplete(FRise);
    }

    // Skill damge
    public void StarAni_Skill()
    {
        SetSkillData();
        LeanTween.scale(GameObject, PunchScaleNormal, TimePunch).setOnComplete(FRise);
    }

    // Skill Critical damge
    public void StarAni_SkillCri()
    {
        SetSkillData();
        LeanTween.scale(GameObject, PunchScaleCri, TimePunch).setOnComplete(FRise);
    }

    // Recover
    public void StarAni_RecoverHp()
    {
        SetRecoverData();
        LeanTween.scale(GameObject, PunchScaleNormal, TimePunch).setOnComplete(FRise);
    }

    /// <summary>
    /// Sets no colours, so whatever gradient the label had from its previous use or its inspector
    /// values stays.
    /// </summary>
    public void StarAni_SkillBuff()
    {
        LeanTween.scale(GameObject, PunchScaleCri, TimePunch).setOnComplete(FRise);
    }

    public void SetValue(string val)
    {
        MyLabel.text = val;
    }

    public void PreLoad()
    {
        // Runs the full punch, rise and fade cycle once with placeholder text, ending in
        // DestroySelf like any other start.
        MyLabel.text = "PreLoad";
        LeanTween.scale(GameObject, PunchScaleNormal, TimePunch).setOnComplete(FRise);
    }
    #endregion
}
