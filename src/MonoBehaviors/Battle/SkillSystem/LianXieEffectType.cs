/// <summary>
/// Effect of a combo (连携) skill, read from LianXieSkillConfig.EffectType.
/// </summary>
public enum LianXieEffectType
{
    Atk,
    Critical,
    CriticalAdd,
    Dodge,
    Hp,
    ArkSpeed,
    Burn,
    Frozen,
    Paralysis,
    Poison,
    SubDamageUp,
    SuckHp,
    HpReturn,
    DefenseAdd,
    MethodAdd,
    HitAdd,
    AbnormalState,
    AttackQiLow,
    PriorityBurning,
    PriorityPoisoning,
    PriorityParalysis,
    Antiknock
}
