/*
 * Static helpers that spawn pooled floating labels above a hero: damage numbers, Miss, heals, and
 * buff or debuff word-and-sign pairs. Each public method spawns a label through Breed, fetches its
 * FlashLabel, places it relative to the target's position and sets its text. Damage values are
 * then jittered, and one FlashLabel animation is started per label. The helpers run in a fixed
 * order: text before jitter, jitter before any prefix, and a word label before the sign that is
 * placed beside it.
 */
using UnityEngine;
using System;

public class LabelManager : MonoBehaviour
{
    void Start()
    {

    }

    /// <summary>
    /// Spawns from the pool entry named FlashLabel at the origin, with identity rotation and no
    /// parent; every caller moves it afterwards.
    /// </summary>
    static GameObject CreatLabel()
    {
        //分配标签
        GameObject obj = Breed.Instance().Get("FlashLabel").Spawn(Vector3.zero, Quaternion.Euler(Vector3.zero), null, true);
        return obj;
    }

    /// <summary>
    /// Spawns from the CriLabel entry; the critical hurt methods read a CriticalLabelManager from
    /// this object.
    /// </summary>
    static GameObject CreatCriticalLabel()
    {
        //分配标签
        GameObject obj = Breed.Instance().Get("CriLabel").Spawn(Vector3.zero, Quaternion.Euler(Vector3.zero), null, true);
        return obj;
    }

    /// <summary>
    /// Places a normal label 1 unit left of the target and 7.5 units above it.
    /// </summary>
    static void SetLabelPos(FlashLabel label, HeroManager target)
    {
        var pos = target.Transform.position;
        label.transform.position = pos + new Vector3(-1f, 7.5f, 0);
    }

    /// <summary>
    /// Critical numbers sit at x +0.68 instead of -1, to the right of where a normal hit appears.
    /// </summary>
    static void SetCriLabelPos(FlashLabel label, HeroManager target)
    {
        var pos = target.Transform.position;
        label.transform.position = pos + new Vector3(0.68f, 7.5f, 0);
    }

    /// <summary>
    /// The wider the word label's text, the further left it is moved, so longer words stay roughly
    /// centred over the target.
    /// </summary>
    static void SetLabelPos_World(FlashLabel label, HeroManager target)
    {
        var pos = target.Transform.position;
        // Below 58 the offset is -3; strictly between 58 and 70 it is -5.2; above 75 it is -6.
        if (label.MyLabel.width < 58)
        {
            label.transform.position = pos + new Vector3(-3f, 7.5f, 0);
        }
        if (label.MyLabel.width > 58 && label.MyLabel.width < 70)
        {
            label.transform.position = pos + new Vector3(-5.2f, 7.5f, 0);
        }
        if (label.MyLabel.width > 75)
        {
            label.transform.position = pos + new Vector3(-6f, 7.5f, 0);
        }
    }

    /// <summary>
    /// Turns a number into display text.
    /// </summary>
    static void SetLabelValue(FlashLabel label, double val)
    {
        string str;
        // Any magnitude below 1, such as 0 or -0.5, is shown as "1".
        if (Math.Abs(val) < 1)
        {
            str = "1";
        }
        else
        {
            // Other values use double.ToString, so 12.5 appears as "12.5"; AddRandomValue later
            // rounds it.
            str = val.ToString();
        }
        label.SetValue(str);
    }

    static void SetLabelValue_World(FlashLabel label, string val)
    {
        label.SetValue(val);
    }

    /// <summary>
    /// Gets the FlashLabel, positions it and writes the value; the normal position does not depend
    /// on the text.
    /// </summary>
    static FlashLabel SetupLabel(GameObject label, HeroManager target, double val)
    {
        FlashLabel flashlabel = label.GetComponent<FlashLabel>();
        SetLabelPos(flashlabel, target);
        SetLabelValue(flashlabel, val);
        return flashlabel;
    }

    /// <summary>
    /// Writes the literal text Miss, which AddRandomValue recognises and leaves unchanged.
    /// </summary>
    static FlashLabel SetLabelMiss(GameObject label, HeroManager target)
    {
        FlashLabel flashlabel = label.GetComponent<FlashLabel>();
        SetLabelPos(flashlabel, target);
        flashlabel.SetValue("Miss");
        return flashlabel;
    }

    /// <summary>
    /// Does the same as SetupLabel but uses the critical offset.
    /// </summary>
    static FlashLabel SetupCriLabel(GameObject label, HeroManager target, double val)
    {
        FlashLabel flashlabel = label.GetComponent<FlashLabel>();
        SetCriLabelPos(flashlabel, target);
        SetLabelValue(flashlabel, val);
        return flashlabel;
    }

    /// <summary>
    /// Adds random jitter of up to plus or minus f times the value. With text 200 and f 0.1 the
    /// bound is 20, and the integer Random.Range(-20, 20) adds -20 to 19 because its maximum is
    /// excluded.
    /// </summary>
    static FlashLabel AddRandomValue(FlashLabel label, double f)
    {
        var str = label.MyLabel.text;
        if (str != "Miss")
        {
            // Parses the text that SetLabelValue wrote, so the value must be set before this runs.
            // Mathf.RoundToInt turns "12.5" into 12.
            int value = Mathf.RoundToInt(float.Parse(str));
            double max = value * f;
            // Convert.ToInt32 rounds half to even, so text 50 with f 0.01 gives 0.5, which rounds
            // to 0, and Range(0, 0) adds nothing.
            int tempint = Convert.ToInt32(max);
            int ff = UnityEngine.Random.Range(-tempint, tempint);
            value += ff;
            label.MyLabel.text = value.ToString();
            return label;
        }
        return label;
    }

    /// <summary>
    /// Puts the "ptbj" marker and two spaces in front of the text. It runs after AddRandomValue,
    /// because float.Parse would throw on the marked text.
    /// </summary>
    static FlashLabel AddCriticalEf(FlashLabel label)
    {
        var str = label.MyLabel.text;
        string temp = "ptbj  " + str;
        label.MyLabel.text = temp;
        return label;
    }

    /// <summary>
    /// Does the same as AddCriticalEf, but with the "jnbj" marker.
    /// </summary>
    static FlashLabel AddSkillCriticalEf(FlashLabel label)
    {
        var str = label.MyLabel.text;
        string temp = "jnbj  " + str;
        label.MyLabel.text = temp;
        return label;
    }

    /// <summary>
    /// Places a sign label to the right of its word label, taking the x offset from the word
    /// label's width: below 70 it is 3.6 and above 75 it is 4.5, both at 7.7 up.
    /// </summary>
    static void SetLabelPos_Sign(FlashLabel label, HeroManager target, FlashLabel ob)
    {
        var pos = target.transform.position;
        if (ob.MyLabel.width < 70)
        {
            label.transform.position = pos + new Vector3(3.6f, 7.7f, 0f);
        }
        if (ob.MyLabel.width > 75)
        {
            label.transform.position = pos + new Vector3(4.5f, 7.7f, 0f);
        }
    }

    /// <summary>
    /// The text is set before positioning, because SetLabelPos_World chooses the offset from the
    /// label's width.
    /// </summary>
    static FlashLabel SetupLabel_World(GameObject label, HeroManager target, string val)
    {
        FlashLabel flashlabel = label.GetComponent<FlashLabel>();
        SetLabelValue_World(flashlabel, val);
        SetLabelPos_World(flashlabel, target);
        return flashlabel;
    }

    /// <summary>
    /// Shows UP beside a word label; the AddB, Sub and SubB variants differ from it only in the
    /// text they write.
    /// </summary>
    static FlashLabel SetupLabel_SignAdd(GameObject label, HeroManager target, FlashLabel ob)
    {
        FlashLabel flashlabel = label.GetComponent<FlashLabel>();
        SetLabelPos_Sign(flashlabel, target, ob);
        SetLabelSignValue(flashlabel, "UP");
        return flashlabel;
    }

    /// <summary>
    /// Uses "uuu" as the sign text instead of UP.
    /// </summary>
    static FlashLabel SetupLabel_SignAddB(GameObject label, HeroManager target, FlashLabel ob)
    {
        FlashLabel flashlabel = label.GetComponent<FlashLabel>();
        SetLabelPos_Sign(flashlabel, target, ob);
        SetLabelSignValue(flashlabel, "uuu");
        return flashlabel;
    }

    static FlashLabel SetupLabel_SignSub(GameObject label, HeroManager target, FlashLabel ob)
    {
        FlashLabel flashlabel = label.GetComponent<FlashLabel>();
        SetLabelPos_Sign(flashlabel, target, ob);
        SetLabelSignValue(flashlabel, "DOWN");
        return flashlabel;
    }

    /// <summary>
    /// Uses "ppp" as the sign text instead of DOWN.
    /// </summary>
    static FlashLabel SetupLabel_SignSubB(GameObject label, HeroManager target, FlashLabel ob)
    {
        FlashLabel flashlabel = label.GetComponent<FlashLabel>();
        SetLabelPos_Sign(flashlabel, target, ob);
        SetLabelSignValue(flashlabel, "ppp");
        return flashlabel;
    }

    static void SetLabelSignValue(FlashLabel label, string val)
    {
        label.SetValue(val);
    }

    /// <summary>
    /// Each of these thin wrappers chooses which FlashLabel animation variant plays.
    /// </summary>
    static void StartAni_Label(FlashLabel label)
    {
        label.StarAni_Nor();
    }

    static void StartAni_LabelPro(FlashLabel label)
    {
        label.StarAni_Pro();
    }

    static void StartAni_LabelReHp(FlashLabel label)
    {
        label.StarAni_RecoverHp();
    }

    static void StartAni_LabelSkill(FlashLabel label)
    {
        label.StarAni_Skill();
    }

    static void StartAni_LabelSkillCri(FlashLabel label)
    {
        label.StarAni_SkillCri();
    }

    static void StartAni_LabelCri(FlashLabel label)
    {
        label.StarAni_Cri();
    }

    static void StartAni_LabelCriAndPro(FlashLabel label)
    {
        label.StarAni_CriAndPro();
    }

    static void StartAni_SkillBuff(FlashLabel label)
    {
        label.StarAni_SkillBuff();
    }

    /// <summary>
    /// Zero damage on a target with a positive shield shows Miss through Hurt_Shield. Zero damage
    /// without a shield falls through and displays 1. Any other value is shown with up to plus or
    /// minus 10% jitter and the normal animation.
    /// </summary>
    public static void Hurt_Normal(HeroManager target, double val)
    {
        // Math.Abs(val) <= 0 is true only when val is zero.
        if (Math.Abs(val) <= 0)
        {
            if (target.RoleData.Shield > 0)
            {
                Hurt_Shield(target);
                return;
            }
        }
        GameObject obj = CreatLabel();
        FlashLabel label = SetupLabel(obj, target, val);
        label = AddRandomValue(label, 0.1);
        StartAni_Label(label);
    }

    /// <summary>
    /// Follows the same flow as Hurt_Normal but ends with the Pro animation.
    /// </summary>
    public static void Hurt_Prov(HeroManager target, double val)
    {
        if (Math.Abs(val) <= 0)
        {
            if (target.RoleData.Shield > 0)
            {
                Hurt_Shield(target);
                return;
            }
        }
        GameObject obj = CreatLabel();
        FlashLabel label = SetupLabel(obj, target, val);
        label = AddRandomValue(label, 0.1);
        StartAni_LabelPro(label);
    }

    /// <summary>
    /// Jitter is only plus or minus 1% here, so any value of 50 or less gives a bound of 0 and is
    /// shown exactly.
    /// </summary>
    public static void Hurt_Skill(HeroManager target, double val)
    {
        if (Math.Abs(val) <= 0)
        {
            if (target.RoleData.Shield > 0)
            {
                Hurt_Shield(target);
                return;
            }
        }
        GameObject obj = CreatLabel();
        FlashLabel label = SetupLabel(obj, target, val);
        label = AddRandomValue(label, 0.01);
        StartAni_LabelSkill(label);
    }

    /// <summary>
    /// A hit absorbed by the shield is shown as Miss with the skill animation, while Hurt_Miss uses
    /// the normal one.
    /// </summary>
    public static void Hurt_Shield(HeroManager target)
    {
        GameObject obj = CreatLabel();
        FlashLabel label = SetLabelMiss(obj, target);
        StartAni_LabelSkill(label);
    }

    /// <summary>
    /// Spawns two objects: the number, shifted right by the critical offset and jittered by plus or
    /// minus 1%, and a CriLabel object whose CriticalLabelManager is handed the target. The
    /// number's animation starts last.
    /// </summary>
    public static void Hurt_CriticalSkill(HeroManager target, double val)
    {
        if (Math.Abs(val) <= 0)
        {
            if (target.RoleData.Shield > 0)
            {
                Hurt_Shield(target);
                return;
            }
        }
        GameObject obj = CreatLabel();
        FlashLabel label = SetupCriLabel(obj, target, val);
        label = AddRandomValue(label, 0.01);

        GameObject obj2 = CreatCriticalLabel();
        CriticalLabelManager llel = obj2.GetComponent<CriticalLabelManager>();
        llel.GoCriticalSkill(target);

        StartAni_LabelSkillCri(label);
    }

    /// <summary>
    /// Pairs the same two objects as Hurt_CriticalSkill, but with plus or minus 10% jitter,
    /// GoCritical and the critical animation.
    /// </summary>
    public static void Hurt_Critical(HeroManager target, double val)
    {
        if (Math.Abs(val) <= 0)
        {
            if (target.RoleData.Shield > 0)
            {
                Hurt_Shield(target);
                return;
            }
        }
        GameObject obj = CreatLabel();
        FlashLabel label = SetupCriLabel(obj, target, val);
        label = AddRandomValue(label, 0.1);

        GameObject obj2 = CreatCriticalLabel();
        CriticalLabelManager llel = obj2.GetComponent<CriticalLabelManager>();
        llel.GoCritical(target);

        StartAni_LabelCri(label);
    }

    /// <summary>
    /// Uses a single label at the normal offset. The ptbj marker is added only after the jitter,
    /// because AddRandomValue parses the text as a number.
    /// </summary>
    public static void Hurt_CritiAndPro(HeroManager target, double val)
    {
        if (Math.Abs(val) <= 0)
        {
            if (target.RoleData.Shield > 0)
            {
                Hurt_Shield(target);
                return;
            }
        }
        GameObject obj = CreatLabel();
        FlashLabel label = SetupLabel(obj, target, val);
        label = AddRandomValue(label, 0.1);
        label = AddCriticalEf(label);
        StartAni_LabelCriAndPro(label);
    }

    /// <summary>
    /// Shows Miss with the normal animation.
    /// </summary>
    public static void Hurt_Miss(HeroManager target)
    {
        GameObject obj = CreatLabel();
        FlashLabel label = SetLabelMiss(obj, target);
        StartAni_Label(label);
    }

    /// <summary>
    /// No jitter is applied to heal numbers.
    /// </summary>
    public static void RecoverHp(HeroManager target, double val)
    {
        GameObject obj = CreatLabel();
        if (val < 1)
        {
            // A value below 1 is replaced by a random integer from 0 to 99, since the integer
            // Range excludes 100; a result of 0 still shows as 1.
            val = UnityEngine.Random.Range(0, 100);
        }

        FlashLabel label = SetupLabel(obj, target, val);
        StartAni_LabelReHp(label);
    }


    /// <summary>
    /// Buffs and debuffs spawn two labels: a word label whose text is a key string, and a sign
    /// label placed from that word label's width. The word label is set up first so that its width
    /// is known when the sign is placed.
    /// </summary>
    public static void Atk_up(HeroManager target)
    {
        GameObject objb = CreatLabel();
        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "uAtk");
        FlashLabel label = SetupLabel_SignAdd(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    /// <summary>
    /// Follows the Atk_up pattern with the DOWN sign. The stat methods below repeat it, each with
    /// its own key string, up variants using the UP sign and down variants using DOWN.
    /// </summary>
    public static void Atk_down(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "dAtk");
        FlashLabel label = SetupLabel_SignSub(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    public static void Hp_up(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "uHp");
        FlashLabel label = SetupLabel_SignAdd(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    public static void Hp_down(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "dHp");
        FlashLabel label = SetupLabel_SignSub(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    public static void Dodge_up(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "uDodge");
        FlashLabel label = SetupLabel_SignAdd(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    public static void Dodge_down(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "dDodge");
        FlashLabel label = SetupLabel_SignSub(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    public static void Atks_up(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "ugongsu");
        FlashLabel label = SetupLabel_SignAdd(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    public static void Atks_down(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "dgongsu");
        FlashLabel label = SetupLabel_SignSub(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    public static void Critical_up(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "uCritical");
        FlashLabel label = SetupLabel_SignAdd(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    public static void Critical_down(HeroManager target)
    {
        GameObject objb = CreatLabel();
        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "dCritical");
        FlashLabel label = SetupLabel_SignSub(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    public static void CriticalAdd_up(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "uCriAdd");
        FlashLabel label = SetupLabel_SignAdd(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    public static void CriticalAdd_down(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "dCriAdd");
        FlashLabel label = SetupLabel_SignSub(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    /// <summary>
    /// The skill cooldown pair uses the B sign variants, "uuu" and "ppp", instead of UP and DOWN.
    /// </summary>
    public static void SkillCd_up(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "uSkillT");
        FlashLabel label = SetupLabel_SignAddB(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    public static void SkillCd_down(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "dSkillT");
        FlashLabel label = SetupLabel_SignSubB(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    /// <summary>
    /// SubDamage shows the uSubD key with an UP sign, while AddDamage shows dSubD with a DOWN sign.
    /// </summary>
    public static void SubDamage(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "uSubD");
        FlashLabel label = SetupLabel_SignAdd(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    public static void AddDamage(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "dSubD");
        FlashLabel label = SetupLabel_SignSub(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
    /// <summary>
    /// Only an up form of the heal-recovery effect is defined here; the methods below also have
    /// only one form each.
    /// </summary>
    public static void AddHpRecover_up(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "urHp");
        FlashLabel label = SetupLabel_SignAdd(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }

    public static void FanShang_up(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "fanshang");
        FlashLabel label = SetupLabel_SignAdd(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }

    public static void XiXue_up(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "uXiXue");
        FlashLabel label = SetupLabel_SignAdd(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }


    /// <summary>
    /// Both WuDi and SkillA pair their word with the UP sign.
    /// </summary>
    public static void WuDi(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "wudi");
        FlashLabel label = SetupLabel_SignAdd(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }

    public static void SkillA(HeroManager target)
    {
        GameObject objb = CreatLabel();

        GameObject obj = CreatLabel();

        FlashLabel label0 = SetupLabel_World(obj, target, "ASkill");
        FlashLabel label = SetupLabel_SignAdd(objb, target, label0);
        StartAni_Label(label);
        StartAni_Label(label0);
    }
}
